/*
 * xUnit tests that play the GamePlay scene through the same typed commands as the console host,
 * then check which objects are active, where they stand, the time scale, saved progress and the
 * console output. Each `wait N` runs frames of 1/30 s while the elapsed time is below N, and every
 * Run command adds one more frame, so the waits are slightly longer than their numbers. The level
 * number, the objects named by the scene builder and the tags typed in `click` commands tie these
 * tests to Scenes.cs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
	static Vector3 Position (string name)
	{
		return GameObject.Find (name).transform.position;
	}

	static void Near (Vector3 expected, Vector3 actual)
	{
		Assert.True ((expected - actual).magnitude < 0.1f, "expected " + expected + ", was " + actual);
	}

	static float Bar {
		get { return GameObject.Find ("Bar").transform.localScale.x; }
	}

	[Theory]
	[InlineData (1)]
	[InlineData (10)]
	public void TheChosenLevelIsBuiltWithThePlayersAtItsSpawnPoints (int level)
	{
		PlayLevel (level, level);
		for (int other = 1; other <= 10; other++)
			Assert.Equal (other == level, Active ("Level" + other));
		// The civilian father stands at the chosen level's PlayerStart and the police car at its
		// PoliceCar. For level 10 that is (100, 0, -5).
		Near (Position ("PlayerStart"), Position ("Civilian_Father"));
		Near (Position ("PoliceCar"), Position ("Police_Audi_Car"));
		Near (new Vector3 (10 * level, 0, -5), Position ("Police_Audi_Car"));
		// Car1, Car2 and Car3 start inactive and are switched on only in level 10.
		Assert.Equal (level == 10, Active ("Car1") && Active ("Car2") && Active ("Car3"));
	}

	[Fact]
	public void PauseResumeAndEscapeFreezeAndRestoreThePlay ()
	{
		PlayLevel (1, 1);
		Run ("click Pause");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Active ("PauseLayer"));
		Assert.False (Active ("TimeAndLife") || Active ("Timer") || Active ("Pause") || Active ("CarOut"));
		Assert.Contains ("Ads: interstitial pause asked", Output.ToString ());
		Run ("click Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Active ("PauseLayer"));
		Assert.True (Active ("TimeAndLife") && Active ("Timer") && Active ("Pause") && Active ("CarOut"));
		Run ("key escape");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Active ("PauseLayer"));
		// Both pauses, by button and by escape, open the layer, but only one line of the output
		// mentions a pause interstitial.
		Assert.Single (Output.ToString ().Split ('\n'), l => l.Contains ("pause asked"));
	}

	[Fact]
	public void RetryReloadsTheLevelHomeOpensTheMenuAndNextTheSelection ()
	{
		PlayLevel (1, 1);
		Run ("click Pause", "click Retry");
		// Retry reloads scene index 2, GamePlay, which is the third entry of Scenes.Register, with
		// time running again.
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (1, Time.timeScale);
		Assert.True (Active ("Level1") && !Active ("PauseLayer"));
		// After a completed level, Retry and then escape opens the pause layer again, so the
		// reload clears the completed state.
		Run ("touch Police_Audi_Car TargetCar", "click Retry", "key escape");
		Assert.True (Active ("PauseLayer"));
		Run ("click Resume", "touch Police_Audi_Car TargetCar", "click Next");
		// From the completion layer, Next goes to scene 1, LevelSelection. There, "click 2" is
		// level button 2 and "click 12" is its Next button.
		Assert.Equal (1, Application.loadedLevel);
		Run ("click 2", "click 12", "click Pause", "click Home");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void TheTimeBarRunsDownOverTheLimitAndEndsTheGame ()
	{
		PlayLevel (1, 1);
		Run ("wait 59");
		// On level 1 the bar is about half full after 59 s, so the limit is about twice that. By
		// the next 60 s it has run out.
		Assert.InRange (Bar, 0.48f, 0.52f);
		Run ("wait 60");
		Assert.True (Active ("GameOverLayer"));
		Assert.Equal (0, Time.timeScale);
		Assert.False (Get<AudioSource> ("BgSound").isPlaying);
		Assert.False (Active ("PoliceChaseSound") || Active ("TimeAndLife"));
		Assert.Contains ("Ads: interstitial gameplay-end asked", Output.ToString ());
		// Once the game is over, escape no longer opens the pause layer.
		Run ("key escape");
		Assert.False (Active ("PauseLayer"));
	}

	[Fact]
	public void TheLevelsLimitSetsTheBarsPaceAndTheBarStopsWhileTimeIsFrozen ()
	{
		PlayLevel (10, 10);
		Run ("wait 50");
		// Level 10's bar is half spent after 50 s, a faster pace than level 1's.
		Assert.InRange (Bar, 0.48f, 0.52f);
		float left = Bar;
		// With timeScale 0, Engine.Frame sets deltaTime to 0, so ten seconds of frames leave the
		// bar exactly where it was.
		Time.timeScale = 0;
		Run ("wait 10");
		Assert.Equal (left, Bar);
	}

	[Fact]
	public void CatchingTheTargetCompletesTheLevelAndSavesTheNextUnlocked ()
	{
		// A fresh temporary file gives a start with no saved progress. Game.Start reads it and
		// loads the main menu before PlayLevel runs.
		string file = Path.GetTempFileName ();
		Game.Start (file);
		PlayLevel (1, 1);
		Run ("touch Police_Audi_Car TargetCar");
		Assert.True (Active ("LevelCompleteLayer"));
		Assert.True (Get<Rigidbody> ("TargetCar").isKinematic);
		Assert.True (Get<AudioSource> ("LevelCompleteSound").isPlaying);
		Assert.False (Get<AudioSource> ("BgSound").isPlaying);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (2, Progress);
		// Open clears the in-memory values and rereads the file, so this check passes only if
		// completing the level already wrote the prefs to disk. The host's own Save runs only on
		// quit.
		PlayerPrefs.Open (file);
		Assert.Equal (2, Progress);
		Run ("click Next");
		// After Next, the LevelSelection scene holds the level buttons. The first child of button
		// "Level2" is its Lock, and that Lock is now hidden.
		Assert.False (GameObject.Find ("Level2").transform.GetChild (0).gameObject.activeSelf);
		File.Delete (file);
	}

	[Fact]
	public void ProgressGoesUpOnlyForTheNewestLevel ()
	{
		PlayLevel (1, 1);
		Run ("touch Police_Audi_Car TargetCar", "click Retry", "touch Police_Audi_Car TargetCar");
		Assert.Equal (2, Progress);
		Run ("click Retry");
		// Progress is already 2, so completing level 1 yet again, here by setting the flag
		// directly, leaves it at 2.
		Constants.isLevelComplete = true;
		Run ("wait 1.1");
		Assert.Equal (2, Progress);
		Assert.True (Active ("LevelCompleteLayer"));
	}

	[Fact]
	public void TheGamePlayControllersLevelCompleteUnlocksTheNextAndShowsTheLayerAfterASecond ()
	{
		PlayLevel (1, 1);
		Constants.isLevelComplete = true;
		// Half a second after completion the sound is on but the layer is not yet shown. After 1.1
		// s in all, the layer is shown.
		Run ("wait 0.5");
		Assert.Equal (2, Progress);
		Assert.False (Active ("LevelCompleteLayer"));
		Assert.True (Active ("LevelCompleteSound"));
		Run ("wait 0.6");
		Assert.True (Active ("LevelCompleteLayer"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void GameOverWinsOverLevelCompleteInTheSameFrame ()
	{
		PlayLevel (1, 1);
		Constants.isLevelComplete = true;
		Constants.isGameOver = true;
		// With both flags set in one frame, only the game-over path runs, and progress is not
		// raised.
		Run ("wait 2");
		Assert.True (Active ("GameOverLayer"));
		Assert.False (Active ("LevelCompleteLayer"));
		Assert.Equal (1, Progress);
	}

	[Fact]
	public void TheArrestPlaysEightSecondsBeforeTheLayerAndEscapeIsThenIgnored ()
	{
		// Level 2 is even, so it holds the PoliceAnimation with its Arrest child.
		PlayLevel (2, 2);
		Run ("touch Police_Audi_Car TargetCar");
		Assert.True (Active ("Arrest") && Active ("ArrestSound"));
		Assert.False (Active ("LevelCompleteLayer") || Active ("Pause") || Active ("Timer"));
		Assert.Equal (3, Progress);
		Run ("key escape");
		Assert.False (Active ("PauseLayer"));
		// The layer is still hidden at about 7.8 s and shown by about 8.1 s. That brackets an
		// eight-second arrest.
		Run ("wait 7.8");
		Assert.False (Active ("LevelCompleteLayer"));
		Run ("wait 0.3");
		Assert.True (Active ("LevelCompleteLayer"));
		Assert.False (Active ("Arrest") || Active ("ArrestSound"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void TheRobberyShowsTheObjectiveAndDestinationAndSwapsTheProps ()
	{
		PlayLevel (2, 2);
		Run ("touch Criminal Robbery");
		Assert.True (Active ("Objective") && Active ("Dynamic") && Active ("ProgressBar"));
		Near (Position ("Destination"), Position ("DestinationMarker"));
		Assert.False (Active ("Jewllery") || Active ("brifcas") || Active ("Static") || Active ("daimond"));
		Assert.True (Get<AudioSource> ("ManScream").isPlaying && Get<AudioSource> ("GirlScream").isPlaying && Get<AudioSource> ("Jewellery").isPlaying);
		Assert.Equal ("ShowProgress", Get<Animation> ("ProgressBar").playing);
		// The criminal leaving the robbery keeps the props. Only the police car leaving hides
		// Level2Assets.
		Run ("part Criminal Robbery");
		Assert.True (Active ("Level2Assets"));
		Run ("part Police_Audi_Car Robbery");
		Assert.False (Active ("Level2Assets"));
	}

	[Fact]
	public void OnLevelOneThePoliceCarEntersTheRobberyWithoutTheProgressBar ()
	{
		PlayLevel (1, 1);
		Run ("touch Police_Audi_Car Robbery");
		Assert.True (Active ("Objective") && Active ("DestinationMarker"));
		Assert.False (Active ("ProgressBar"));
	}

	[Fact]
	public void OnLevelTenThreeCivilianCarsHitShowTheObjective ()
	{
		PlayLevel (10, 10);
		// Entering the robbery and hitting two of the three civilian cars is not enough. The third
		// hit shows the objective.
		Run ("touch Police_Audi_Car Robbery", "touch Police_Audi_Car Car1", "touch Police_Audi_Car Car2");
		Assert.False (Active ("Objective") || Active ("DestinationMarker"));
		Run ("touch Police_Audi_Car Car3");
		Assert.True (Active ("Objective") && Active ("DestinationMarker"));
		Run ("click Pause", "click Retry");
		Assert.False (Active ("Objective"));
	}

	[Fact]
	public void ACarHitByTheCriminalCostsALifeAndStopsAndTheLastLifeEndsTheGame ()
	{
		PlayLevel (1, 1);
		// Each hit costs one of three lives, so the third hit ends the game.
		Run ("touch Criminal CivilianCar");
		Assert.Contains ("Vibrate", Output.ToString ());
		Assert.Equal (2, Get<HudCameraScript> ("Hud Camera").lives);
		Assert.False (Get<Way_Points> ("CivilianCar").enabled);
		Assert.Null (Get<WheelsRpm> ("Wheel"));
		Vector3 stopped = Position ("CivilianCar");
		Run ("wait 1");
		// Vector3 equality here is exact, so even a tiny drift would fail this check.
		Assert.Equal (stopped, Position ("CivilianCar"));
		Assert.False (Active ("GameOverLayer"));
		Run ("touch Criminal CivilianCar", "touch Criminal CivilianCar");
		Assert.True (Active ("GameOverLayer"));
	}

	[Fact]
	public void ACarHitByThePoliceCarStopsAndCountsACivilianCar ()
	{
		PlayLevel (1, 1);
		Run ("touch Police_Audi_Car CivilianCar");
		Assert.Equal (1, Constants.CivilianCar);
		Assert.False (Get<CarsCollisionDetection> ("CivilianCar").enabled);
		Assert.False (Get<Way_Points> ("CivilianCar").enabled);
		Assert.Null (Get<WheelsRpm> ("Wheel"));
		Assert.Equal (3, Get<HudCameraScript> ("Hud Camera").lives);
	}

	[Fact]
	public void CarsFollowTheirCircularPathAndWrapToTheFirstNode ()
	{
		PlayLevel (1, 1);
		Way_Points car = Get<Way_Points> ("CivilianCar");
		var seen = new System.Collections.Generic.List<int> ();
		// Three hundred waits of 0.1 s give 30 s of driving. Only changes of the target node are
		// recorded.
		for (int i = 0; i < 300; i++) {
			Run ("wait 0.1");
			if (seen.Count == 0 || seen.Last () != car.currentNodeIndex)
				seen.Add (car.currentNodeIndex);
		}
		Assert.Equal (new[] { 1, 2, 3, 4, 5, 6, 0, 1 }, seen.Take (8));
		// The traffic path has radius 20 round the origin, so a distance of 14 to 22 keeps the car
		// near that circle.
		Assert.InRange (Position ("CivilianCar").magnitude, 14, 22);
		// TargetCar starts at node 0 of its path, which is (0, 0, 130) from centre (0, 100) and
		// radius 30. This check shows it has moved off that node.
		Assert.NotEqual (Position ("TargetCar"), new Vector3 (0, 0, 130));
	}

	[Fact]
	public void ANewPathStopsTheCarUntilItsCustomStartNodeIsSet ()
	{
		PlayLevel (1, 1);
		Way_Points car = Get<Way_Points> ("CivilianCar");
		PathWay path = Get<PathWay> ("TargetPath");
		// The new path leaves the car standing still until a start node is given.
		car.setNewPath (path);
		Vector3 stopped = Position ("CivilianCar");
		Run ("wait 1");
		Assert.Equal (stopped, Position ("CivilianCar"));
		car.setCustomStartNode (GameObject.Find ("Node3"));
		Assert.Equal (3, car.currentNodeIndex);
		Assert.Same (path.nodes [3], car.objectToMoveTowards);
		Run ("wait 1");
		Assert.True ((Position ("CivilianCar") - path.nodes [3].position).magnitude < (stopped - path.nodes [3].position).magnitude);
	}

	[Fact]
	public void AtTheEndOfAnOpenPathTheCarKeepsTheLastNodeAsItsTarget ()
	{
		PlayLevel (1, 1);
		Way_Points car = Get<Way_Points> ("CivilianCar");
		PathWay path = Get<PathWay> ("TargetPath");
		path.isCircular = false;
		car.setNewPath (path);
		car.setCustomStartNode (GameObject.Find ("Node7"));
		// Node 7 of TargetPath lies at (30·sin 315°, 0, 100 + 30·cos 315°), which is about (-21.2,
		// 0, 121.2). The car is placed on the last node of the open path.
		Run ("move CivilianCar -21.2 0 121.2", "wait 1");
		Assert.Equal (7, car.currentNodeIndex);
		Assert.Same (path.nodes [7], car.objectToMoveTowards);
	}

	[Fact]
	public void TheCameraFollowsFromBehindWithDampedYawAndHeight ()
	{
		PlayLevel (1, 1);
		// A yaw of 90° points the car along +x, so "behind" is toward smaller x.
		GameObject.Find ("Police_Audi_Car").transform.rotation = Quaternion.Euler (0, 90, 0);
		Run ("move Police_Audi_Car 50 2 50");
		Vector3 camera = Position ("Main Camera");
		// Right after the move the camera has not yet caught up in either height or position.
		Assert.True (camera.y < 3.4f && camera.x > 44.1f);
		Run ("wait 5");
		// After 5 s the damping has settled the camera 6 units behind the car, at x 44, and at
		// height 3.5.
		Near (new Vector3 (44, 3.5f, 50), Position ("Main Camera"));
	}

	[Fact]
	public void WheelsSpin ()
	{
		PlayLevel (1, 1);
		Quaternion before = GameObject.Find ("Wheel").transform.rotation;
		Run ("wait 0.1");
		// This compares the struct field by field, so any turn of the wheel counts.
		Assert.NotEqual (before, GameObject.Find ("Wheel").transform.rotation);
	}
}
