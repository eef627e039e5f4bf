using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the example's game as a new process would, writing what it says to Output, and plays it
/// with the example's commands.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter Output = new StringWriter ();

	protected GameTest ()
	{
		Constants.LevelNumber = 0;
		Constants.CivilianCar = 0;
		Constants.Timer = 500;
		Constants.levelComplete = false;
		Application.platform = RuntimePlatform.Android;
		System.Console.SetOut (Output);
		Game.Start (null);
	}

	protected static bool Run (params string[] commands)
	{
		bool running = true;
		foreach (string command in commands)
			running = Game.Run (command);
		return running;
	}

	// Plays a level from the selection screen, with the saved progress at unlocked.
	protected static void PlayLevel (int level, int unlocked)
	{
		PlayerPrefs.SetInt (Constants.Player_Last_Unlock, unlocked);
		Run ("click Play", "click " + level, "click 12");
	}

	protected static bool Active (string name)
	{
		return GameObject.Find (name) != null;
	}

	protected static T Get<T> (string name) where T : Component
	{
		return GameObject.Find (name).GetComponent<T> ();
	}

	protected static int Progress {
		get { return PlayerPrefs.GetInt (Constants.Player_Last_Unlock); }
	}
}
