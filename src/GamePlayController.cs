/*
 * Holds the gameplay scene's shared references and picks the current level at Awake from the
 * LevelNo preference. Other scripts call its arrow and map point show and hide pairs, which
 * remember only the last index shown, and its two panel methods.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks the level stored in LevelNo and shows its guidance arrows, map points and end panels.
/// </summary>
[Serializable]
public class GamePlayController : MonoBehaviour {
	// Level 1 is the first entry.
	public LevelInfo[] Levels;
	
	public LevelInfo SelectedLevelInfo;
	
	public GameObject[] Arrows;
	
	public GameObject[] MapPoints;
	
	public GameObject LevelCompletePanel;
	
	public GameObject OutOfFuelPanel;
	
	public GameObject TractorTralli;
	
	public GameObject Tralli;
	
	public GameObject BlackOut;
	
	public GameObject truckAssets;
	
	public GameObject SellCityPlace;
	
	public Text ObjectiveText;
	
	public bool isTruckDriveModeEnabled;
	
	public VehiclesController VehiclesController;
	
	private int lastArrowIndex;
	
	private int lastMapPointIndex;
	
	public virtual void Awake() {
		// LevelNo 1 picks Levels[0]; with no stored key GetInt gives 0, so the index is -1 and
		// Awake throws.
		SelectedLevelInfo = Levels[PlayerPrefs.GetInt("LevelNo") - 1];
	}
	
	public virtual void EnableArrowWithIndex( int index ) {
		// Only the latest index is kept: after enabling 3 and then 5, HideLastSelectedArrow hides
		// 5 and leaves 3 shown.
		lastArrowIndex = index;
		Arrows[index].SetActive(true);
	}
	
	public virtual void HideLastSelectedArrow() {
		Arrows[lastArrowIndex].SetActive(false);
	}
	
	public virtual void EnableMapPointWithIndex( int index ) {
		lastMapPointIndex = index;
		MapPoints[index].SetActive(true);
	}
	
	public virtual void HideLastSelectedMapPoint() {
		MapPoints[lastMapPointIndex].SetActive(false);
	}
	
	public virtual void ShowGameComplete() {
		LevelCompletePanel.SetActive(true);
	}
	
	public virtual void OutOfFuel() {
		OutOfFuelPanel.SetActive(true);
	}
}
