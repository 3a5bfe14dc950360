/*
 * One row in the inventory table. It works like the shop row but only recolours the name, and its
 * count text is filled in by TablaInventory.
 */
using UnityEngine;

//IT: Controlador del item de la tabla para Inventarios
public class TableItemInventory : MonoBehaviour {
	
	public Scroller highlightPlane;

	public Material transparentMaterial;
	public Material highlightMaterial;
	
	public TextMesh textoNombre;
	public TextMesh textoCount;
	
	public TablaInventory tablaInventory;

	
	private bool purchased;

	void Start ()
	{
		
	}
	
	void Update ()
	{
	
	}
	
	public void SetSelected()
	{
		MeshRenderer meshRend = highlightPlane.GetComponent<MeshRenderer>();
		meshRend.material = highlightMaterial;
		
		meshRend = textoNombre.gameObject.GetComponent<MeshRenderer>();
		meshRend.material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
	}
	
	public void SetUnselected()
	{
		MeshRenderer meshRend = highlightPlane.GetComponent<MeshRenderer>();
		meshRend.material = transparentMaterial;
		
		meshRend = textoNombre.gameObject.GetComponent<MeshRenderer>();
		meshRend.material.SetColor("_Color", new Color(0.2929f, 0.371f, 0.2929f, 1));
	}
	
	/// <summary>
	/// Order matters: the table clears every row first, then this row highlights itself.
	/// </summary>
	public void OnPress() {		
		tablaInventory.SetSelected(this);
		
		SetSelected();
	}
}
