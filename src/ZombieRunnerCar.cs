/*
 * Exposes mountPoint, where TablaInventory parents the chosen gun on a previewed car.
 */
using UnityEngine;

/// <summary>
/// Sirve para montar cosas en el carro
/// </summary>
public class ZombieRunnerCar : MonoBehaviour {
	
	public Transform mountPoint;
}
