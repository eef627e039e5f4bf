// The three scenes, built in code as the Unity editor would hold them: the objects, tags, hierarchy
// and field values that the scripts read, and no art.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register ()
	{
		// The array order sets the scene indices that LoadLevel uses: 0 is the menu that
		// Game.Start loads, 1 is LevelSelection and 2 is GamePlay.
		Engine.scenes = new (string, Action)[] { ("NewMainMenu", NewMainMenu), ("LevelSelection", LevelSelection), ("GamePlay", GamePlay) };
	}

	/// <summary>
	/// Builds an object at (x, 0, z) under the given parent, with the given active flag. Its
	/// constructor already registers it with the engine. The parent only groups the object in the
	/// hierarchy; the position is in world units.
	/// </summary>
	static GameObject Add (string name, GameObject parent = null, bool active = true, float x = 0, float z = 0)
	{
		GameObject o = new GameObject (name);
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.position = new Vector3 (x, 0, z);
		o.SetActive (active);
		return o;
	}

	/// <summary>
	/// The `click` command finds the first active object with the typed tag. So the tag, not the
	/// name, is what a player types. A button under an inactive layer cannot be clicked. Tags
	/// repeated across layers, such as Retry and Home, resolve to the first active one in creation
	/// order.
	/// </summary>
	static GameObject AddButton (string name, string tag, GameObject parent, Action<Button> handler, bool active = true)
	{
		GameObject o = Add (name, parent, active);
		o.tag = tag;
		Button button = o.AddComponent<Button> ();
		// The lambda captures the new button, so the shared handler learns which button was
		// pressed.
		button.onClick = () => handler (button);
		return o;
	}

	static AudioSource AddSound (string name, GameObject parent = null, bool active = true)
	{
		// The source is created silent; it plays only when a script or the scene calls Play.
		return Add (name, parent, active).AddComponent<AudioSource> ();
	}

	static void NewMainMenu ()
	{
		MainMenuScript menu = Add ("MainMenu").AddComponent<MainMenuScript> ();
		// The exit layer starts hidden, so its Yes and No buttons cannot be clicked until a script
		// shows it.
		menu.exitLayer = Add ("ExitLayer", null, false);
		AddButton ("Yes", "Yes", menu.exitLayer, menu.MenuButtonHandler);
		AddButton ("No", "No", menu.exitLayer, menu.MenuButtonHandler);
		// SoundOn is named SoundOn but tagged Sound, so a player clicks it with "click Sound".
		menu.SoundOn = AddButton ("SoundOn", "Sound", null, menu.MenuButtonHandler, false);
		menu.SoundOff = AddButton ("SoundOff", "SoundOff", null, menu.MenuButtonHandler, false);
		menu.listner = Add ("AudioListener");
		menu.btnClick = AddSound ("ClickSound", null, false);
		menu.click = menu.btnClick.gameObject;
		menu.MainMenuSound = AddSound ("MenuMusic", null, false);
		menu.MainMenuSoundObj = menu.MainMenuSound.gameObject;
		menu.Rateus = AddButton ("RateUs", "RateUs", null, menu.MenuButtonHandler);
		menu.MoreApps = AddButton ("MoreApps", "MoreApps", null, menu.MenuButtonHandler);
		menu.Play = AddButton ("Play", "Play", null, menu.MenuButtonHandler);
	}

	static void LevelSelection ()
	{
		GameObject canvas = Add ("Canvas");
		LevelSelectCanvasInput input = canvas.AddComponent<LevelSelectCanvasInput> ();
		input.loading = Add ("Loading", null, false);
		input.click = AddSound ("ClickSound", null, false);
		input.btnClick = input.click.gameObject;
		input.bgSound = input.levelSelectionBgSound = AddSound ("BgSound", null, false);
		input.levelSelectionBgSoundObj = input.bgSound.gameObject;
		input.listner = Add ("AudioListener");
		// Fields Objective1 to Objective10 are set by name through reflection. GetField gives null
		// for a name the class lacks, and SetValue on that null throws.
		for (int i = 1; i <= 10; i++)
			typeof (LevelSelectCanvasInput).GetField ("Objective" + i).SetValue (input, Add ("Objective" + i, null, false));
		// The Next and Back buttons carry the numeric tags 12 and 11, next to level buttons tagged
		// 1 to 10.
		input.next = AddButton ("Next", "12", null, input.LevelsSelectionHandler, false);
		AddButton ("Back", "11", null, input.LevelsSelectionHandler);
		// The chained assignment stores the Levels object both in LevelController.Level and in the
		// local used below.
		GameObject levels = canvas.AddComponent<LevelController> ().Level = Add ("Levels");
		for (int i = 1; i <= 10; i++)
			Add ("Lock", AddButton ("Level" + i, "" + i, levels, input.LevelsSelectionHandler));
	}

	// A circular path of eight nodes round a centre.
	static PathWay AddPath (string name, float x, float z, float radius)
	{
		// Eight nodes spaced 45° apart start at +z and go clockwise. With centre (0, 0) and radius
		// 20, node 0 is at (0, 0, 20), node 2 at (20, 0, 0) and node 4 at (0, 0, -20).
		PathWay path = Add (name).AddComponent<PathWay> ();
		path.isCircular = true;
		// The nodes are added as children in index order, so GetChild(i) returns node i.
		for (int i = 0; i < 8; i++)
			Add ("Node" + i, path.gameObject, true, x + radius * (float)Math.Sin (i * Math.PI / 4), z + radius * (float)Math.Cos (i * Math.PI / 4));
		return path;
	}

	// A car driven along the path from the given node, with a solid collider.
	static GameObject AddCar (string name, PathWay path, int node, bool active = true)
	{
		GameObject car = Add (name, null, active);
		car.AddComponent<BoxCollider> ();
		Way_Points driver = car.AddComponent<Way_Points> ();
		driver.path = path;
		driver.currentNodeIndex = node;
		// The car is put on its start node and aims at that same node first.
		driver.objectToMoveTowards = path.transform.GetChild (node);
		driver.speed = 6;
		driver.turnSpeed = 3;
		car.transform.position = driver.objectToMoveTowards.position;
		return car;
	}

	static GameObject AddCivilianCar (string name, PathWay path, int node, bool active = true)
	{
		GameObject car = AddCar (name, path, node, active);
		car.AddComponent<CarsCollisionDetection> ();
		GameObject wheel = Add ("Wheel", car);
		// The Wheel child is the transform that its own WheelsRpm turns.
		wheel.AddComponent<WheelsRpm> ().wheel = wheel.transform;
		return car;
	}

	static GameObject AddLayer (string name, GamePlayController hud, params string[] buttons)
	{
		// Each layer starts hidden. Every button in it is named and tagged with the same word and
		// goes to the HUD's ButtonController.
		GameObject layer = Add (name, null, false);
		foreach (string tag in buttons)
			AddButton (tag, tag, layer, hud.ButtonController);
		return layer;
	}

	static void GamePlay ()
	{
		GameAndLevelController game = Add ("GameAndLevelController").AddComponent<GameAndLevelController> ();
		game.Levels = new GameObject[10];
		for (int i = 1; i <= 10; i++) {
			// Levels[i - 1] holds level i, and all ten start hidden. Level i places PlayerStart at
			// (10·i, 0, 5) and PoliceCar at (10·i, 0, -5).
			GameObject level = game.Levels [i - 1] = Add ("Level" + i, null, false);
			Add ("PlayerStart", level, true, 10 * i, 5);
			Add ("PoliceCar", level, true, 10 * i, -5);
			// The arrest animation stands in the even levels.
			if (i % 2 == 0)
				Add ("Arrest", Add ("PoliceAnimation", level), false);
		}
		game.listner = Add ("AudioListener");
		PathWay traffic = AddPath ("PathWay", 0, 0, 20);
		// Only the first civilian car, on node 0, starts active. Car1 to Car3 on nodes 2, 4 and 6
		// start hidden.
		AddCivilianCar ("CivilianCar", traffic, 0);
		game.Car1 = AddCivilianCar ("Car1", traffic, 2, false);
		game.Car2 = AddCivilianCar ("Car2", traffic, 4, false);
		game.Car3 = AddCivilianCar ("Car3", traffic, 6, false);
		// The criminal and the police car get colliders because Engine.Contact reads the collider
		// of both objects it is given.
		GameObject criminal = Add ("Criminal", null, true, 0, 40);
		criminal.tag = "Criminal";
		criminal.AddComponent<BoxCollider> ();
		Add ("Civilian_Father");
		Add ("DestinationPoint", null, true, 60, 60);
		GameObject police = Add ("Police_Audi_Car");
		police.tag = "Car";
		police.AddComponent<BoxCollider> ();
		Add ("Main Camera").AddComponent<SimpleSmoothFollow> ().target = police.transform;

		GamePlayController hud = Add ("GamePlayController").AddComponent<GamePlayController> ();
		hud.timeAndlife = Add ("TimeAndLife");
		TimeHandler timeHandler = Add ("TimeBar", hud.timeAndlife).AddComponent<TimeHandler> ();
		timeHandler.timeBar = Add ("Bar", timeHandler.gameObject);
		// TimeHandler's totalTime starts at 1 here.
		timeHandler.totalTime = 1;
		hud.timer = Add ("Timer");
		hud.pause = AddButton ("Pause", "Pause", null, hud.ButtonController);
		hud.CarTitleControl = Add ("CarTitleControl");
		hud.NewJoyStick = Add ("NewJoyStick");
		hud.CarOut = Add ("CarOut");
		// The fire button and the right joystick show only once the fire location is hit.
		hud.FireButton = Add ("FireButton", null, false);
		hud.JoyStick = Add ("JoyStick", null, false);
		hud.JoyStickBg = Add ("JoyStickBg", null, false);
		hud.pauseLayer = AddLayer ("PauseLayer", hud, "Resume", "Home", "Retry");
		hud.levelCompleteLayer = AddLayer ("LevelCompleteLayer", hud, "Next", "Retry", "Home");
		hud.gameOverLayer = AddLayer ("GameOverLayer", hud, "Retry", "Home");
		// The game-over sound is a child of the game-over layer, so it is active only while that
		// layer is shown.
		hud.gameoversound = AddSound ("GameOverSound", hud.gameOverLayer);
		hud.BgSound = AddSound ("BgSound");
		hud.BgSound.Play ();
		hud.btnClick = AddSound ("ClickSound", null, false);
		hud.btnClickobj = hud.btnClick.gameObject;
		AudioSource levelComplete = AddSound ("LevelCompleteSound", null, false);
		hud.levelCompleteSound = levelComplete.gameObject;
		AddSound ("PoliceChaseSound").Play ();
		Add ("CarInOutControl").AddComponent<CarInOutControl> ().carInActive = true;
		Add ("Hud Camera").AddComponent<HudCameraScript> ();

		TargetDetection detection = police.AddComponent<TargetDetection> ();
		detection.levelCompleteLayer = hud.levelCompleteLayer;
		detection.pauseButton = hud.pause;
		detection.timer = hud.timer;
		detection.CarTitleControl = hud.CarTitleControl;
		detection.BgSound = hud.BgSound;
		detection.levelCompleteObj = hud.levelCompleteSound;
		detection.levelcompleteSound = levelComplete;
		detection.PanimationSound = AddSound ("ArrestSound", null, false);
		detection.PanimationSoundObj = detection.PanimationSound.gameObject;
		// TargetCar drives its own radius-30 circle round (0, 100), starting at node 0, which is
		// (0, 0, 130). Its trigger collider makes every contact with it a trigger, not a
		// collision.
		GameObject target = AddCar ("TargetCar", AddPath ("TargetPath", 0, 100, 30), 0);
		target.tag = "Target";
		target.collider.isTrigger = true;
		target.AddComponent<Rigidbody> ();

		GameObject robbery = Add ("Robbery", null, true, 50, 50);
		// The robbery zone is a trigger at (50, 0, 50).
		robbery.AddComponent<BoxCollider> ().isTrigger = true;
		SignalBoundry signal = robbery.AddComponent<SignalBoundry> ();
		signal.Level2Assets = Add ("Level2Assets");
		// The props sit under Level2Assets, so hiding that one object hides them all.
		foreach (string prop in new[] { "Jewllery", "brifcas", "Static" })
			Add (prop, signal.Level2Assets);
		signal.diamond = Add ("daimond", signal.Level2Assets);
		signal.Dynamic = Add ("Dynamic", null, false);
		foreach (string scream in new[] { "ManScream", "GirlScream", "Jewellery" })
			AddSound (scream, robbery);
		signal.objective = Add ("Objective", null, false);
		signal.destination = Add ("DestinationMarker", null, false);
		signal.progressbar = Add ("ProgressBar", null, false);
		signal.progressbar.AddComponent<Animation> ();
		// Destination at (80, 0, 120) is a separate object from DestinationPoint at (60, 0, 60).
		Add ("Destination", null, true, 80, 120);
	}
}
