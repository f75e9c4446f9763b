/*
 * Drains a fuel value on repeating one-second timers and shows it rounded to whole units.
 * StartComsumption takes 0.01 each second and StartHeavyComsumption takes 0.05. Both timers can
 * run together, and each one is cancelled only by its own Stop method. At zero or below, Fuel is
 * clamped to 0 and gController.OutOfFuel is called on every tick while a timer runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FuelConsumption : MonoBehaviour {
	public GamePlayController gController;
	
	public Text FuelText;
	
	public float Fuel;
	
	public FuelConsumption() {
	}
	
	public virtual void Start() {
		FuelText.text = Fuel.ToString("0");
	}
	
	public virtual void StartComsumption() {
		InvokeRepeating("FuelComsumption", 0, 1);
	}
	
	public virtual void StopComsumption() {
		CancelInvoke("FuelComsumption");
	}
	
	public virtual void FuelComsumption() {
		if (!(Fuel <= 0)) {
			// For example, 10 drops to 9.99, which is still shown as "10" because the "0" format
			// rounds.
			Fuel -= 0.01f;
		} else {
			Fuel = 0;
			gController.OutOfFuel();
		}
		
		FuelText.text = Fuel.ToString("0");
	}
	
	public virtual void StartHeavyComsumption() {
		InvokeRepeating("HeavyFuelComsumption", 0, 1);
		Debug.Log("HeavyConsumption " + gameObject.name);
	}
	
	public virtual void StopHeavyComsumption() {
		CancelInvoke("HeavyFuelComsumption");
	}
	
	public virtual void HeavyFuelComsumption() {
		if (!(Fuel <= 0)) {
			Fuel -= 0.05f;
		} else {
			Fuel = 0;
			gController.OutOfFuel();
		}
		
		FuelText.text = Fuel.ToString("0");
	}
	
	public virtual void FixedUpdate() {
	}
	
	public virtual void GetNeedleAngle() {
	}
	
	public virtual void GetFuelPercentage() {
	}
	
	public virtual void Main() {
	}
	
}
