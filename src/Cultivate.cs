using System;
using UnityEngine;

/// <summary>
/// On the plough's cutter: cultivating while the cutter is lowered inside the level's field.
/// </summary>
[Serializable]
public class Cultivate : MonoBehaviour {
	public HullMachineController HullController;
	
	private bool isInField;
	
	public bool isCultivating {
		get { return isInField && HullController.isHullDown; }
	}
	
	public virtual void OnTriggerEnter( Collider other ) {
		if (other.gameObject == HullController.gController.SelectedLevelInfo.Field) {
			isInField = true;
		}
		
	}
	
	public virtual void OnTriggerExit( Collider other ) {
		if (other.gameObject == HullController.gController.SelectedLevelInfo.Field) {
			isInField = false;
		}
		
	}
}
