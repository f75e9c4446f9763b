/*
 * Plays each feature end to end through Host: a test loads a scene, sends command lines through Do
 * and reads objects back by name with Host.Find, which also finds inactive ones. Waits become 0.02
 * s engine steps, so "wait 1.1" is 55 steps, and the asserted values follow from that clock and
 * the one-second clips that Scenes sets. PlayerPrefs, Application.Requests and
 * AudioListener.volume outlive Host.Load's reset, so Load clears the preferences, and request
 * checks either clear the list or read only its last entry.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's scene, clock and PlayerPrefs are static, as in a running game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job run as the player would, on the scenes that the example builds.
/// </summary>
public class JobTests {
	// Starts a scene as on a first run: no stored preferences.
	private static void Load( string scene, int level = 1 ) {
		// Without this, preferences left by an earlier test, such as a stored UserName or Sound,
		// would change what the menu does when it starts.
		PlayerPrefs.DeleteAll();
		Host.Load(scene, level);
	}
	
	private static void Do( params string[] lines ) {
		foreach (string line in lines) {
			Host.Do(line);
		}
		
	}
	
	private static bool Active( string name ) {
		return Host.Find(name).activeSelf;
	}
	
	/// <summary>
	/// Gives null when the object has no T.
	/// </summary>
	private static T Get<T>( string name ) where T : Component {
		return Host.Find(name).GetComponent<T>();
	}
	
	/// <summary>
	/// Bars are read by their x scale, which the tests expect to run from 0 to 1.
	/// </summary>
	private static float BarScale( string name ) {
		return Host.Find(name).transform.localScale.x;
	}
	
	[Fact]
	public void MainMenuStartDoesTheFirstRunSetupAndGreetsAKnownPlayer() {
		Load("MainMenu");
		// After a first start the test expects FirstTime 1 and both ShowHelp and Sound 0, with the
		// music at full volume and the name prompt shown.
		Assert.Equal(new[] { 1, 0, 0 }, new[] { "FirstTime", "ShowHelp", "Sound" }.Select(PlayerPrefs.GetInt));
		Assert.Equal(1, Get<AudioSource>("Music").volume);
		Assert.True(Active("SOn"));
		Assert.False(Active("SOff"));
		Assert.True(Active("EnterNameFullScreen"));
		Assert.False(Active("HelloNameText"));
		PlayerPrefs.SetString("UserName", "Ann");
		// Reloading keeps PlayerPrefs, so the stored name now skips the prompt; the expected
		// greeting has two spaces.
		Do("load MainMenu");
		Assert.False(Active("EnterNameFullScreen"));
		Assert.False(Active("NameField"));
		Assert.Equal("Hello  Ann", Get<Text>("HelloNameText").text);
	}
	
	[Fact]
	public void NameEntrySavesTheNameAndAnEmptyNameBringsThePromptBack() {
		Load("MainMenu");
		// The GameObject has no member named text, so Host.Set falls through to the Text
		// component's field.
		Do("set InputTextFullScreen text Bob", "MainMenuUI FullScreenNameController");
		Assert.False(Active("EnterNameFullScreen"));
		Assert.Equal("Hello  Bob", Get<Text>("HelloNameText").text);
		Assert.Equal("Bob", PlayerPrefs.GetString("UserName"));
		Do("set InputText text Cy", "MainMenuUI NameController");
		Assert.False(Active("NameField"));
		Assert.Equal("Hello  Cy", Get<Text>("HelloNameText").text);
		Assert.Equal("Cy", PlayerPrefs.GetString("UserName"));
		Do("MainMenuUI showFullNameScreen");
		Assert.True(Active("EnterNameFullScreen"));
		Do("MainMenuUI Cross");
		Assert.False(Active("EnterNameFullScreen"));
		Do("set InputTextFullScreen text", "MainMenuUI FullScreenNameController", "load MainMenu");
		Assert.True(Active("EnterNameFullScreen"));
	}
	
	[Fact]
	public void SettingsOpenAndCloseWithTheButtonSound() {
		Load("MainMenu");
		AudioSource click = Get<SoundController>("SoundController").ButtonAudioSource;
		Do("MainMenuUI SettingClick");
		Assert.True(Active("Setting"));
		Assert.True(click.isPlaying);
		// It is stopped by hand so that the second isPlaying check can only come from BackClick.
		click.Stop();
		Do("MainMenuUI BackClick");
		Assert.False(Active("Setting"));
		Assert.True(click.isPlaying);
	}
	
	[Fact]
	public void SoundToggleMutesAndRestoresAcrossStarts() {
		Load("MainMenu");
		// Convert.ChangeType turns "false" into the Toggle's bool; the test then expects the mute
		// to be stored as 1 under both Sound and GameSounds.
		Do("set SoundToggle isOn false", "MainMenuUI SoundToggleClick");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(new[] { 1, 1 }, new[] { "Sound", "GameSounds" }.Select(PlayerPrefs.GetInt));
		Assert.True(Active("SOff"));
		Assert.False(Active("SOn"));
		Do("load MainMenu");
		Assert.Equal(0, Get<AudioSource>("Music").volume);
		Assert.True(Active("SOff"));
		Do("set SoundToggle isOn true", "MainMenuUI SoundToggleClick");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(new[] { 0, 0 }, new[] { "Sound", "GameSounds" }.Select(PlayerPrefs.GetInt));
		Assert.True(Active("SOn"));
		Assert.False(Active("SOff"));
	}
	
	[Fact]
	public void PlayShowsLoadingAsksForAnAdAndLoadsLevelSelection() {
		Load("MainMenu");
		Do("MainMenuUI SettingClick", "MainMenuUI PlayClick");
		Assert.False(Active("Setting"));
		Assert.True(Active("Loading"));
		Assert.Equal(1, Get<AdInitializer>("AdInitializer").StartButtonPressRequests);
		// Load never clears Application.Requests, so only its last entry is checked.
		Assert.Equal("LoadLevel LevelSelection", Application.Requests.Last());
	}
	
	[Fact]
	public void RateUsMoreAppsAndQuitAreAskedOfTheEngine() {
		Load("MainMenu");
		Application.Requests.Clear();
		// Clearing first leaves exactly these three requests, compared in order.
		Do("MainMenuUI RateUS", "MainMenuUI MoreApp", "MainMenuUI Quit");
		Assert.Equal(new[] {
			"OpenURL https://play.google.com/store/apps/details?id=com.example.farmsim.tractor",
			"OpenURL https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en",
			"Quit" }, Application.Requests);
	}
	
	[Fact]
	public void ResetAllMakesTheNextStartRedoTheFirstRunSetup() {
		Load("MainMenu");
		PlayerPrefs.SetInt("ShowHelp", 1);
		Do("load MainMenu");
		Assert.Equal(1, PlayerPrefs.GetInt("ShowHelp"));
		// No object is named GameConstants, so Host.Do makes an instance of that class by
		// reflection and calls ResetAll on it.
		Do("GameConstants ResetAll");
		Assert.Equal(0, PlayerPrefs.GetInt("FirstTime"));
		Do("load MainMenu");
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
		Assert.Equal(0, PlayerPrefs.GetInt("ShowHelp"));
	}
	
	[Fact]
	public void SteeringArrowsRampTheInputAndEaseItBack() {
		Load("GamePlay", 2);
		CarController tractor = Get<CarController>("Tractor");
		ArrowControl left = Get<ArrowControl>("LeftArrow");
		ArrowControl right = Get<ArrowControl>("RightArrow");
		// Half a second is 25 steps; the asserts expect the input to ramp by about one unit a
		// second, stop at -1 and ease back at the same rate after release.
		Do("LeftArrow ButtonPressed", "wait 0.5");
		Assert.Equal(-0.5f, tractor.HorizontalInput, 2);
		Do("wait 1");
		Assert.Equal(-1, tractor.HorizontalInput);
		Do("LeftArrow ButtonReleased", "wait 0.5");
		Assert.Equal(-0.5f, tractor.HorizontalInput, 1);
		Assert.Equal(left.value, right.value);
		Do("wait 1");
		Assert.Equal(0, tractor.HorizontalInput);
		Assert.False(left.RecentReleased);
		// Pressing the right arrow while the left one is held leaves only the right one pressed.
		Do("LeftArrow ButtonPressed", "RightArrow ButtonPressed");
		Assert.False(left.Pressed);
		Assert.True(right.Pressed);
	}
	
	[Theory]
	[InlineData(2, 13, "Sell Your Hay Stock to the City Market")]
	[InlineData(19, 15, "Sell Your Hay Stock to the Hill Market")]
	public void ParkingZoneKeptFullMovesTheVehiclesAndShowsTheMarket( int level, int arrow, string objective ) {
		Load("GamePlay", level);
		// The tractor alone does not start the parking bar; TractorTralli does, and the test
		// expects 0.4 after 2 s, about 0.2 a second.
		Do("enter ParkingZone Tractor", "wait 1");
		Assert.False(Active("ParkingBar"));
		Do("enter ParkingZone TractorTralli", "wait 2");
		Assert.True(Active("ParkingBar"));
		Assert.Equal(0.4f, BarScale("ParkingBarImage"), 1);
		// Leaving for 4 s hides the bar and resets parkingScale to 0, so the bar fills again from
		// empty.
		Do("exit ParkingZone TractorTralli", "wait 4");
		Assert.False(Active("ParkingBar"));
		Assert.Equal(0, Get<AssetsController>("ParkingZone").parkingScale);
		Assert.True(Active("ParkingZone"));
		// 4.9 s is 245 steps, just short of a full bar; 0.3 s more fills it, which hides the zone
		// and bar, shows BlackOut and moves both vehicles.
		Do("enter ParkingZone TractorTralli", "wait 4.9");
		Assert.True(Active("ParkingZone"));
		Do("wait 0.3");
		Assert.False(Active("ParkingZone"));
		Assert.False(Active("ParkingBar"));
		Assert.True(Active("BlackOut"));
		// The stub's Vector3 overrides no equality, so Assert.Equal compares the three fields by
		// value.
		Assert.Equal(Host.Find("TTralliPos").transform.position, Host.Find("TractorTralli").transform.position);
		Assert.Equal(Host.Find("TralliPos").transform.position, Host.Find("Tralli").transform.position);
		Do("wait 0.2");
		Assert.True(Active("TruckAssets"));
		Assert.True(Active("SellCityPlace"));
		Assert.True(Active("Arrow" + arrow));
		// Arrow13 shows for level 2 and Arrow15 for level 19.
		Assert.Equal(level == 2, Active("Arrow13"));
		Assert.Equal(objective, Get<Text>("ObjectiveText").text);
	}
	
	[Fact]
	public void BlackOutHidesItself() {
		Load("GamePlay", 2);
		// Host.Set finds the GameObject's own active property first; hide takes no parameter, so
		// Engine.Call drops the null value.
		Do("set BlackOut active true", "BlackOut hide");
		Assert.False(Active("BlackOut"));
	}
	
	[Theory]
	[InlineData(3, 10, "Now Start Sowing Your Field")]
	[InlineData(11, 20, "Plant Rice Seeds In Both Lands With Drill Machine")]
	public void SeedDrillSowsEachCropOnceAndCompletesOnTheLevelsMinimum( int level, int mapPoint, string objective ) {
		Load("GamePlay", level);
		int min = Get<GamePlayController>("GamePlayController").SelectedLevelInfo.MinCropsToDrill;
		Assert.True(Active("EmptyCrops"));
		Do("stay Drill TAttacher");
		Assert.True(Active("DrillAttachBtn"));
		Assert.True(Active("DrillStatusPanel"));
		Do("exit Drill TAttacher");
		Assert.False(Active("DrillAttachBtn"));
		// Lowering is ignored while the attach animation plays, and a raised drill sows nothing.
		Do("stay Drill TAttacher", "Drill DrillAttachBtnClick", "Drill DrillUpDownClick", "stay Drill Crop1");
		Assert.Equal(Host.Find("DrillAttacher").transform, Host.Find("DrillMachine").transform.parent);
		Assert.False(Active("Crop1Sown"));
		Assert.Equal(objective, Get<Text>("ObjectiveText").text);
		Assert.True(Active("Arrow16"));
		Assert.True(Active("MapPoint" + mapPoint));
		// 1.1 s outlasts the one-second attach clip, so lowering now works; the second stay on
		// Crop1 is not counted again, which leaves the bar at 1/min.
		Do("wait 1.1", "Drill DrillUpDownClick", "stay Drill Crop1", "stay Drill Crop1");
		Assert.True(Active("Crop1Sown"));
		Assert.Equal(1f / min, BarScale("DrillStatusBar"), 3);
		// This sows Crop2 up to one crop short of the minimum, which the next wait shows is not
		// enough to complete.
		for (int i = 2; i < min; i++) {
			Do("stay Drill Crop" + i);
		}
		
		Do("wait 1.1");
		Assert.False(Active("LevelCompletePanel"));
		Do("stay Drill Crop" + min, "wait 1.1");
		Assert.Equal(1, BarScale("DrillStatusBar"));
		Assert.True(Active("LevelCompletePanel"));
		Do("Drill DrillAttachBtnClick");
		// Detaching puts the drill back under Machines and hides its up and down button.
		Assert.Equal(Host.Find("Machines").transform, Host.Find("DrillMachine").transform.parent);
		Assert.False(Active("DrillUpDownBtn"));
	}
	
	[Theory]
	[InlineData(1, 5, "Now Plow Your Field")]
	[InlineData(10, 19, "Congratulations. You Have Acquired Another Land. Now Plow On Both Lands")]
	public void PloughProgressesWithTheDistanceCultivatedInTheField( int level, int mapPoint, string objective ) {
		Load("GamePlay", level);
		HullMachineController hull = Get<HullMachineController>("Plough");
		// From Scenes, min is 10 for level 1 and 20 for level 10, so the ranges below are
		// distances divided by min.
		float min = hull.gController.SelectedLevelInfo.MinHullTime;
		Assert.True(Active("Field"));
		Do("stay Plough TAttacher");
		Assert.True(Active("PloughAttachBtn"));
		Assert.True(Active("PloughStatusPanel"));
		Do("Plough HullAttachBtnClick", "Plough HullUpDownClick", "wait 1.1");
		Assert.False(hull.isHullDown);
		Assert.Equal(objective, Get<Text>("ObjectiveText").text);
		Assert.True(Active("Arrow16"));
		Assert.True(Active("MapPoint" + mapPoint));
		Do("Plough HullUpDownClick", "wait 0.7");
		Assert.False(hull.isHullDown);
		// Lowering is not done within 0.7 s of the click but is done by 1.9 s; driving at 5 moves
		// the tractor 5 units a second.
		Do("wait 0.2", "drive Tractor 5", "wait 1");
		Assert.True(hull.isHullDown);
		Assert.Equal(0, BarScale("PloughStatusBar"));
		Do("enter Cutter Field", "wait 1");
		// One second in the field at 5 is expected to add between 4 and 5 units; reversing for 0.4
		// s takes off 2, and driving outside the field adds nothing.
		Assert.InRange(BarScale("PloughStatusBar"), 4 / min, 5 / min);
		Do("drive Tractor -5", "wait 0.4");
		Assert.InRange(BarScale("PloughStatusBar"), 2 / min, 3 / min);
		Do("exit Cutter Field", "drive Tractor 5", "wait 1");
		Assert.InRange(BarScale("PloughStatusBar"), 2 / min, 3 / min);
		// Five more seconds add about 25 units, past either minimum, and the bar stops at 1.
		Do("enter Cutter Field", "wait 5");
		Assert.Equal(1, BarScale("PloughStatusBar"));
		Assert.True(Active("LevelCompletePanel"));
		// Completion is shown once, though cultivating goes on.
		Do("set LevelCompletePanel active false", "wait 2");
		Assert.False(Active("LevelCompletePanel"));
		Do("Plough HullAttachBtnClick");
		Assert.Equal(Host.Find("Machines").transform, Host.Find("PloughMachine").transform.parent);
		Assert.False(hull.isHullDown);
	}
	
	[Fact]
	public void ImplementsOnOtherLevelsAttachWithoutObjectives() {
		Load("GamePlay", 2);
		// Level 2 has no plough or drill job, so its field and crops are hidden, and the
		// implements attach with no status panel, objective or arrow.
		Assert.False(Active("EmptyCrops"));
		Assert.False(Active("Field"));
		Do("stay Drill TAttacher", "stay Plough TAttacher");
		Assert.True(Active("DrillAttachBtn"));
		Assert.True(Active("PloughAttachBtn"));
		Assert.False(Active("DrillStatusPanel"));
		Assert.False(Active("PloughStatusPanel"));
		Do("Plough HullAttachBtnClick", "Drill DrillAttachBtnClick");
		Assert.Equal("", Get<Text>("ObjectiveText").text);
		Assert.False(Active("Arrow16"));
	}
	
	[Fact]
	public void FuelRunsDownAndRunningOutShowsThePanelUntilStopped() {
		Load("GamePlay", 2);
		FuelConsumption fuel = Get<FuelConsumption>("Fuel");
		Assert.Equal("100", Get<Text>("FuelText").text);
		// The test expects 0.03 lost over 2.5 s of normal use and 0.1 over 1.5 s of heavy use,
		// with nothing lost in the 2 s after stopping.
		Do("Fuel StartComsumption", "wait 2.5", "Fuel StopComsumption");
		Assert.Equal(99.97f, fuel.Fuel, 3);
		Do("Fuel StartHeavyComsumption", "wait 1.5", "Fuel StopHeavyComsumption", "wait 2");
		Assert.Equal(99.87f, fuel.Fuel, 3);
		// Fuel stops at 0 instead of going below it, and the panel stays hidden once it is closed
		// after consumption has stopped.
		Do("set Fuel Fuel 0.05", "Fuel StartHeavyComsumption", "wait 1.5");
		Assert.Equal(0, fuel.Fuel);
		Assert.Equal("0", Get<Text>("FuelText").text);
		Assert.True(Active("OutOfFuelPanel"));
		Do("Fuel StopHeavyComsumption", "set OutOfFuelPanel active false", "wait 2");
		Assert.False(Active("OutOfFuelPanel"));
	}
	
	[Fact]
	public void InGameHelpShowsAtStartAndTogglesAfterItsAnimations() {
		Load("GamePlay", 2);
		GPHelpController help = Get<GPHelpController>("GPHelp");
		Assert.True(Active("HelpMenu"));
		Assert.True(Active("CloseBtn"));
		Assert.False(Active("HelpBtn"));
		Do("GPHelp HelpClick");
		Assert.True(help.isHelpShow);
		// A second click after 1.1 s hides help, but the menu stays up through its one-second hide
		// clip: still shown at 0.5 s, gone 0.6 s later.
		Do("wait 1.1", "GPHelp HelpClick", "wait 0.5");
		Assert.False(help.isHelpShow);
		Assert.True(Active("HelpMenu"));
		Do("wait 0.6");
		Assert.False(Active("HelpMenu"));
		Assert.True(Active("HelpBtn"));
		Assert.False(Active("CloseBtn"));
		Do("GPHelp HelpClick", "wait 1.1");
		Assert.True(help.isHelpShow);
		Assert.True(Active("HelpMenu"));
		Assert.False(Active("HelpBtn"));
	}
	
	[Fact]
	public void HelpPanelsStartHiddenAndEachButtonClosesItsOwn() {
		Load("GamePlay", 2);
		string[] panels = { "RaceHelp", "ExcavatorModeSwitchHelp", "ExGearBoxHelp", "TruckGearBoxHelp", "AboutDirtHelp" };
		// DoesNotContain with Active as the filter checks that no panel starts shown.
		Assert.DoesNotContain(panels, Active);
		foreach (string panel in panels) {
			Do("set " + panel + " active true");
		}
		
		foreach (string panel in panels) {
			// Each button's name swaps Help for Button, as RaceHelp gives RaceButton; after each
			// click exactly the panels after it stay shown.
			Do("HelpController " + panel.Replace("Help", "Button"));
			Assert.Equal(panels.SkipWhile(p => p != panel).Skip(1), panels.Where(Active));
		}
		
	}
}
