using System;
using UnityEngine;

/// <summary>
/// What one level asks for: a field to plough, crops to sow, or hay to carry to market.
/// </summary>
[Serializable]
public class LevelInfo {
	public bool doesHull;
	
	public GameObject Field;
	
	public float MinHullTime;
	
	public bool doesDrill;
	
	public GameObject EmptyCrops;
	
	public int MinCropsToDrill;
	
	public bool assetsTransport;
}
