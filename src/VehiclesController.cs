using System;
using UnityEngine;

/// <summary>
/// Holds the scene's vehicles and which of them is driven.
/// </summary>
[Serializable]
public class VehiclesController : MonoBehaviour {
	public CarController[] Vehicles;
	
	public int SelectedVehicle;
	
	public virtual CarController getSelectedCar() {
		return Vehicles[SelectedVehicle];
	}
}
