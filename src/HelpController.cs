/*
 * Holds five help panels, and Start hides all of them. Each button handler hides only its own
 * panel; RaceButton also calls FirstTimeShowObjectiveHelp first. No method in this class activates
 * a panel.
 */
using System;
using UnityEngine;

[Serializable]
public class HelpController : MonoBehaviour {
	public GameObject RaceHelp;
	
	public GameObject ExcavatorModeSwitchHelp;
	
	public GameObject ExGearBoxHelp;
	
	public GameObject TruckGearBoxHelp;
	
	public GameObject AboutDirtHelp;
	
	public GamePlayController gPController;
	
	public HelpController() {
	}
	
	public virtual void Start() {
		RaceHelp.SetActive(false);
		ExcavatorModeSwitchHelp.SetActive(false);
		ExGearBoxHelp.SetActive(false);
		TruckGearBoxHelp.SetActive(false);
		AboutDirtHelp.SetActive(false);
	}
	
	public virtual void FirstTimeShowObjectiveHelp() {
	}
	
	public virtual void RaceButton() {
		FirstTimeShowObjectiveHelp();
		RaceHelp.SetActive(false);
	}
	
	public virtual void ExcavatorModeSwitchButton() {
		ExcavatorModeSwitchHelp.SetActive(false);
	}
	
	public virtual void ExGearBoxButton() {
		ExGearBoxHelp.SetActive(false);
	}
	
	public virtual void TruckGearBoxButton() {
		TruckGearBoxHelp.SetActive(false);
	}
	
	public virtual void AboutDirtButton() {
		AboutDirtHelp.SetActive(false);
	}
	
	public virtual void Main() {
	}
	
}
