// The console host: it does the Unity engine's part, starting the game on NewMainMenu and playing it
// from typed commands, one frame after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	const float FrameLength = 1 / 30f;

	public static void Start (string prefsFile)
	{
		Scenes.Register ();
		PlayerPrefs.Open (prefsFile);
		Time.timeScale = 1;
		Engine.quitting = false;
		Application.LoadLevel (0);
		Engine.Frame (FrameLength);
	}

	// Runs one command and one frame; false once the game has ended.
	public static bool Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? "" : words [0]) {
		case "click":
			Engine.Objects.Where (o => o.activeInHierarchy && o.tag == words [1])
				.Select (o => o.GetComponent<Button> ()).First (b => b != null).onClick ();
			break;
		case "key":
			Engine.Press (KeyCode.Escape);
			break;
		case "wait":
			for (float t = 0; t < float.Parse (words [1]); t += FrameLength)
				Engine.Frame (FrameLength);
			break;
		case "touch":
		case "part":
			Engine.Contact (GameObject.Find (words [1]), GameObject.Find (words [2]), words [0] == "touch");
			break;
		case "move":
			GameObject.Find (words [1]).transform.position = new Vector3 (float.Parse (words [2]), float.Parse (words [3]), float.Parse (words [4]));
			break;
		case "pause":
		case "resume":
			Engine.Broadcast ("OnApplicationPause", words [0] == "pause");
			break;
		case "show":
			Show ();
			break;
		case "quit":
			Engine.quitting = true;
			break;
		default:
			Console.WriteLine ("commands: click TAG, key escape, wait SECONDS, touch A B, part A B, move NAME X Y Z, pause, resume, show, quit");
			break;
		}
		if (!Engine.quitting) {
			Engine.Frame (FrameLength);
			// A scene asked for in that frame loads in the next, so that it shows at once too.
			if (Engine.loading)
				Engine.Frame (FrameLength);
		} else {
			Engine.Broadcast ("OnApplicationQuit");
			PlayerPrefs.Save ();
		}
		return !Engine.quitting;
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + Engine.scenes [Application.loadedLevel].name + ", timeScale " + Time.timeScale);
		Console.WriteLine ("PlayerPrefs: " + string.Join (" ", PlayerPrefs.values.Select (v => v.Key + "=" + v.Value)));
		foreach (GameObject o in Engine.Objects.Where (o => o.transform.parent == null))
			Show (o.transform, "");
	}

	static void Show (Transform t, string indent)
	{
		if (!t.gameObject.activeSelf)
			return;
		Vector3 scale = t.localScale;
		AudioSource sound = t.gameObject.audio;
		Console.WriteLine (indent + t.name + " " + t.position + (scale.x == 1 && scale.y == 1 && scale.z == 1 ? "" : " scale " + scale)
			+ (sound != null && sound.isPlaying ? " playing" : ""));
		for (int i = 0; i < t.GetChildCount (); i++)
			Show (t.GetChild (i), indent + "  ");
	}

	static void Main ()
	{
		Start ("PlayerPrefs.txt");
		bool running = true;
		while (running) {
			// The input's end quits as the quit command does.
			string line = Console.ReadLine () ?? "quit";
			try {
				running = Run (line);
			} catch (Exception e) {
				Console.WriteLine ("cannot run '" + line + "': " + e.Message);
			}
		}
	}
}
