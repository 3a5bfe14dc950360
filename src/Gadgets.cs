/// <summary>
/// Los gadgets que se venden; cada valor es su índice en el catálogo de #Inventory.
/// </summary>
public enum Gadgets {
	EXPLODE,
	SHIELD
}
