/*
 * Turns an on-screen arrow button into a horizontal input value. While pressed, FixedUpdate moves
 * value toward DestinValue and sends it to InputController as SetHorizontalInput. After release it
 * eases value back to zero and mirrors it into the paired arrow through SyncValue. Pressing one
 * arrow sends DisableAll to the other, so only one arrow drives input at a time.
 */
using System;
using UnityEngine;

[Serializable]
public class ArrowControl : MonoBehaviour {
	
	public virtual void Start() {
	}
	
	public virtual void DisableAll() {
		Pressed = false;
		RecentReleased = false;
	}
	
	public virtual void ButtonPressed() {
		Pressed = true;
		RecentReleased = false;
		TheOtherArrow.SendMessage("DisableAll");
	}
	
	public virtual void SyncValue( float v ) {
		value = v;
	}
	
	public virtual void ButtonReleased() {
		RecentReleased = true;
		Pressed = false;
	}
	
	public virtual void FixedUpdate() {
		if (Pressed) {
			// The sign of DestinValue picks the direction: negative lowers value and positive
			// raises it, each by deltaTime and clamped at DestinValue; zero leaves value
			// unchanged.
			if (!(DestinValue >= 0)) {
				value -= Time.deltaTime;
				if (!(value >= DestinValue)) {
					value = DestinValue;
				}
			}
			
			if (!(DestinValue <= 0)) {
				value += Time.deltaTime;
				if (!(value <= DestinValue)) {
					value = DestinValue;
				}
			}
			
			InputController.SendMessage("SetHorizontalInput", value);
		} else if (RecentReleased) {
			// Values that round to within ±0.05 snap to zero and end the release phase; for
			// example, -0.3 rises by deltaTime each step until it rounds to -0.05.
			float rounded = Mathf.Round(value * 100) / 100;
			if (!(rounded <= 0.05f) || !(rounded >= -0.05f)) {
				if (!(rounded <= 0.05f)) {
					value -= Time.deltaTime;
				}
				
				if (!(rounded >= -0.05f)) {
					value += Time.deltaTime;
				}
				
			} else {
				value = 0;
				RecentReleased = false;
			}
			
			TheOtherArrow.SendMessage("SyncValue", value);
			InputController.SendMessage("SetHorizontalInput", value);
		}
		
	}
	
	public virtual void Main() {
	}
	
	public GameObject InputController;
	
	public float value;
	
	public float DestinValue;
	
	public bool Pressed;
	
	public bool RecentReleased;
	
	public GameObject TheOtherArrow;
}
