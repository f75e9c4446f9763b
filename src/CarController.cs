using System;
using UnityEngine;

/// <summary>
/// A drivable vehicle: keeps the steering input and reports its speed along its forward axis.
/// </summary>
[Serializable]
public class CarController : MonoBehaviour {
	public float HorizontalInput;
	
	public virtual void SetHorizontalInput( float input ) {
		HorizontalInput = input;
	}
	
	// Negative while reversing.
	public virtual float GetForwardSpeed() {
		return Vector3.Dot(rigidbody.velocity, transform.forward);
	}
}
