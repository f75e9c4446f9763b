/*
 * Builds each scene in code. Make creates a named GameObject, which the stub constructor adds to
 * Engine.Objects, then sets its tag, active state and parent. Add puts one component on a new
 * object of its own. MainMenu and GamePlay wire the scripts' public fields right after
 * AddComponent, and Host.Load only calls Engine.Run, and with it Awake and Start, after the
 * builder returns. GamePlay gives all 19 levels the same field and crop objects and gives jobs to
 * six of them; most panels, arrows and map points start inactive.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the editor would have wired them. Art is left out: each
/// model or sprite is an empty placeholder object.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The new object is already in Engine.Objects when this returns; the tag defaults to Untagged,
	/// so CompareTag and FindGameObjectWithTag match only objects that are given a tag here.
	/// </summary>
	private static GameObject Make( string name, GameObject parent = null, bool active = true, string tag = "Untagged" ) {
		GameObject gameObject = new GameObject(name);
		gameObject.tag = tag;
		// Active state is stored per object: the stub's loop and GameObject.Find read activeSelf
		// only, so an inactive child stays out of play under an active parent, and an active child
		// of an inactive parent still runs.
		gameObject.SetActive(active);
		if (parent) {
			gameObject.transform.parent = parent.transform;
		}
		
		return gameObject;
	}
	
	/// <summary>
	/// Each call makes a separate, always active object named name that holds its Transform and one
	/// T, and returns that component.
	/// </summary>
	private static T Add<T>( string name, GameObject parent = null, string tag = "Untagged" ) where T : Component {
		return Make(name, parent, true, tag).AddComponent<T>();
	}
	
	// Every clip lasts one second; the last one given is the default clip.
	private static GameObject Animated( string name, GameObject parent, params string[] clips ) {
		// Assigning clip inside the loop is what leaves the last name as the default; AddClip
		// registers each clip under its own name, which Animation.Play looks up.
		Animation animation = Add<Animation>(name, parent);
		foreach (string clip in clips) {
			animation.clip = new AnimationClip { name = clip, length = 1 };
			animation.AddClip(animation.clip, clip);
		}
		
		return animation.gameObject;
	}
	
	public static void MainMenu() {
		// Each menu part sits on its own object, so the tests can reach it by name; these fields
		// are read only after the first Engine.Run step calls Awake.
		MainMenuUI menu = Add<MainMenuUI>("MainMenuUI");
		menu.GameSounds = Add<SoundController>("SoundController");
		menu.GameSounds.ButtonClip = new AudioClip { name = "ButtonClick" };
		menu.Setting = Make("Setting");
		menu.soundToggle = Add<Toggle>("SoundToggle", menu.Setting);
		menu.SOn = Make("SOn", menu.Setting);
		menu.SOff = Make("SOff", menu.Setting);
		// The Music object carries both the AudioListener and a looping AudioSource, whose volume
		// the tests read by that object's name.
		menu.aListener = Add<AudioListener>("Music");
		menu.aListener.gameObject.AddComponent<AudioSource>().loop = true;
		menu.NameField = Make("NameField");
		menu.InputText = Add<Text>("InputText", menu.NameField);
		menu.HelloNameText = Add<Text>("HelloNameText");
		menu.EnterNameFullScreen = Make("EnterNameFullScreen");
		menu.InputTextFullScreen = Add<Text>("InputTextFullScreen", menu.EnterNameFullScreen);
		menu.loading = Make("Loading");
		// AdInitializer is linked to the menu by no field; it is only placed in the scene under
		// this name.
		Add<AdInitializer>("AdInitializer");
	}
	
	public static void GamePlay() {
		GamePlayController g = Add<GamePlayController>("GamePlayController");
		// One Field object serves every level, so Cultivate's check against the selected level's
		// Field always compares with this collider.
		GameObject field = Add<Collider>("Field").gameObject;
		GameObject crops = Make("EmptyCrops");
		// Crop1 to Crop5 are tagged DrillCrop and sit under EmptyCrops; each has an inactive child
		// such as Crop3Sown.
		for (int i = 1; i <= 5; i++) {
			GameObject crop = Add<Collider>("Crop" + i, crops, "DrillCrop").gameObject;
			Make("Crop" + i + "Sown", crop, false);
		}
		
		// Entry i holds level i + 1, matching GamePlayController.Awake, which reads Levels[LevelNo
		// - 1]; level 2, for example, is Levels[1].
		g.Levels = new LevelInfo[19];
		for (int i = 0; i < g.Levels.Length; i++) {
			g.Levels[i] = new LevelInfo { Field = field, EmptyCrops = crops };
		}
		
		// Plough levels 1 and 10, drill levels 3 and 11, transport levels 2 and 19.
		g.Levels[0].doesHull = g.Levels[9].doesHull = true;
		// The plough tests rely on these minimums, 10 for level 1 and 20 for level 10, and the
		// drill tests on 3 and 5 crops for levels 3 and 11.
		g.Levels[0].MinHullTime = 10;
		g.Levels[9].MinHullTime = 20;
		g.Levels[2].doesDrill = g.Levels[10].doesDrill = true;
		g.Levels[2].MinCropsToDrill = 3;
		g.Levels[10].MinCropsToDrill = 5;
		g.Levels[1].assetsTransport = g.Levels[18].assetsTransport = true;
		// This makes Arrow0 to Arrow16 and MapPoint0 to MapPoint20, all hidden, so indexes passed
		// to GamePlayController must stay below 17 and 21.
		g.Arrows = Enumerable.Range(0, 17).Select(i => Make("Arrow" + i, null, false)).ToArray();
		g.MapPoints = Enumerable.Range(0, 21).Select(i => Make("MapPoint" + i, null, false)).ToArray();
		g.LevelCompletePanel = Make("LevelCompletePanel", null, false);
		g.OutOfFuelPanel = Make("OutOfFuelPanel", null, false);
		g.ObjectiveText = Add<Text>("ObjectiveText");
		g.BlackOut = Make("BlackOut", null, false);
		g.BlackOut.AddComponent<BlackOutControll>();
		g.truckAssets = Make("TruckAssets", null, false);
		g.SellCityPlace = Make("SellCityPlace", null, false);
		
		// With the identity rotation forward is +z, so the host's "drive Tractor 5" moves this
		// body 0.1 along z each 0.02 s step.
		GameObject tractor = Add<Rigidbody>("Tractor").gameObject;
		// TAttacher, a tagged child collider of the tractor, is what the tests send into the Drill
		// and Plough triggers.
		Add<Collider>("TAttacher", tractor, "TAttacher");
		g.VehiclesController = Add<VehiclesController>("VehiclesController");
		// There is one vehicle only, so SelectedVehicle must stay 0.
		g.VehiclesController.Vehicles = new[] { tractor.AddComponent<CarController>() };
		// TractorTralli is a root object, not a child of the tractor; the parking tests expect it
		// moved to TTralliPos.
		g.TractorTralli = Add<Collider>("TractorTralli", null, "TractorTralli").gameObject;
		g.Tralli = Make("Tralli");
		
		AssetsController zone = Add<AssetsController>("ParkingZone");
		zone.gameObject.AddComponent<Collider>();
		zone.gController = g;
		zone.parking = Make("ParkingBar");
		zone.stopImageObj = Make("ParkingBarImage", zone.parking);
		zone.TTralliPos = Make("TTralliPos").transform;
		// The parking test expects TractorTralli and Tralli to land exactly on these two points
		// once the zone fills.
		zone.TTralliPos.position = new Vector3(40, 0, 10);
		zone.TralliPos = Make("TralliPos").transform;
		zone.TralliPos.position = new Vector3(40, 0, 20);
		
		// Machines is the shared parent that both implements go back under when they are detached.
		GameObject machines = Make("Machines");
		DrillMachineController drill = Add<DrillMachineController>("Drill");
		drill.gameObject.AddComponent<Collider>();
		drill.gController = g;
		drill.Machines = machines;
		drill.DrillMachine = Add<Rigidbody>("DrillMachine", machines).gameObject;
		// The attacher is a child of the tractor with one-second up and down clips, DrillDownAnim
		// as the default, and DrillConnector sits under it.
		drill.DrillAttacher = Animated("DrillAttacher", tractor, "DrillUpAnim", "DrillDownAnim");
		drill.DrillConnector = Make("DrillConnector", drill.DrillAttacher);
		drill.close = Make("DrillClose");
		drill.open = Make("DrillOpen");
		drill.drillAttachBtn = Make("DrillAttachBtn");
		drill.drillUpDownBtn = Make("DrillUpDownBtn");
		drill.statusControll = Make("DrillStatusPanel");
		drill.statusBar = Add<Image>("DrillStatusBar", drill.statusControll).gameObject;
		
		HullMachineController hull = Add<HullMachineController>("Plough");
		hull.gameObject.AddComponent<Collider>();
		hull.gController = g;
		hull.Machines = machines;
		hull.HullMachine = Add<Rigidbody>("PloughMachine", machines).gameObject;
		hull.HullAttacher = Animated("HullAttacher", tractor, "HullUpAnim", "HullDownAnim");
		hull.HullConnector = Make("HullConnector", hull.HullAttacher);
		hull.close = Make("PloughClose");
		hull.open = Make("PloughOpen");
		hull.hullAttachBtn = Make("PloughAttachBtn");
		hull.hullUpDownBtn = Make("PloughUpDownBtn");
		hull.statusBarControll = Make("PloughStatusPanel");
		hull.statusBar = Make("PloughStatusBar", hull.statusBarControll);
		// The cutter is a child of the plough implement with its own collider, so the host's
		// "enter Cutter Field" reaches Cultivate.
		Cultivate cutter = Add<Cultivate>("Cutter", hull.HullMachine, "Cultivator");
		cutter.gameObject.AddComponent<Collider>();
		cutter.HullController = hull;
		
		FuelConsumption fuel = Add<FuelConsumption>("Fuel");
		fuel.gController = g;
		fuel.FuelText = Add<Text>("FuelText", fuel.gameObject);
		// A full tank starts at 100, and the tests expect FuelText to show "100" once play starts.
		fuel.Fuel = 100;
		
		ArrowControl left = Add<ArrowControl>("LeftArrow");
		ArrowControl right = Add<ArrowControl>("RightArrow");
		// Left steers toward -1 and right toward +1; each arrow holds the other, and both act on
		// the tractor object.
		left.DestinValue = -1;
		right.DestinValue = 1;
		left.TheOtherArrow = right.gameObject;
		right.TheOtherArrow = left.gameObject;
		left.InputController = right.InputController = tractor;
		
		HelpController help = Add<HelpController>("HelpController");
		help.gPController = g;
		help.RaceHelp = Make("RaceHelp");
		help.ExcavatorModeSwitchHelp = Make("ExcavatorModeSwitchHelp");
		help.ExGearBoxHelp = Make("ExGearBoxHelp");
		help.TruckGearBoxHelp = Make("TruckGearBoxHelp");
		help.AboutDirtHelp = Make("AboutDirtHelp");
		GPHelpController gpHelp = Add<GPHelpController>("GPHelp");
		// HelpMenu is a root object with one-second show and hide clips, DialogAnimHide as the
		// default.
		gpHelp.HelpMenu = Animated("HelpMenu", null, "DialogAnimShow", "DialogAnimHide");
		gpHelp.HelpBtn = Make("HelpBtn");
		gpHelp.CloseBtn = Make("CloseBtn");
	}
}
