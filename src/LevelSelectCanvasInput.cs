/*
 * Handles the level selection screen. Start applies the sound setting and builds lockedLevels from
 * the stored last-unlocked level, where 0 means selectable and -1 locked. LevelsSelectionHandler
 * reads a number from the clicked button's tag. For a selectable level 1 to 10, it records
 * Constants.LevelNumber, shows only that level's objective and sets Constants.Timer. Tag 11
 * returns to the main menu. Tag 12, whose entry stays -1 unless twelve levels are unlocked, loads
 * the gameplay scene for the recorded level, so a level must be chosen first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectCanvasInput : MonoBehaviour
{
	/// <summary>
	/// Level number parsed from the most recently clicked button's tag.
	/// </summary>
	private int levelCounter;
	/// <summary>
	/// The entry at index i belongs to the button tagged i+1. Entries 11 and 12 belong to the menu
	/// and play buttons, which share this lookup.
	/// </summary>
	private int[] lockedLevels;
	private int currentUnlockLevel;
	public GameObject loading;
	public AudioSource click, bgSound;
	public GameObject listner;
	public GameObject btnClick;
	public GameObject levelSelectionBgSoundObj;
	public GameObject Objective1;
	public GameObject Objective2;
	public GameObject Objective3;
	public GameObject Objective4;
	public GameObject Objective5;
	public GameObject Objective6;
	public GameObject Objective7;
	public GameObject Objective8;
	public GameObject Objective9;
	public GameObject Objective10;
	public GameObject next;

	public AudioSource levelSelectionBgSound;

	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetInt ("SoundValue") == 0) {
			listner.SetActive (false);
		} else if (PlayerPrefs.GetInt ("SoundValue") == 1) {
			listner.SetActive (true);
			levelSelectionBgSoundObj.SetActive (true);
			levelSelectionBgSound.Play ();
		}

		// Starts with only level 1 selectable before the stored unlock count opens more.
		lockedLevels = new int[] { 0, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };

		currentUnlockLevel = PlayerPrefs.GetInt (Constants.Player_Last_Unlock);
		Debug.Log ("PlayerLast Unlocked" + PlayerPrefs.GetInt (Constants.Player_Last_Unlock));
		// With 3 stored, entries 0 to 2 become 0, so levels 1 to 3 are selectable.
		for (int i = 0; i < currentUnlockLevel; i++) {
			lockedLevels [i] = 0;
			Debug.Log ("Loop"+lockedLevels[i]);
		}
		
		Constants.pausecontroller = false;

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Escape returns straight to the main menu.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel ("NewMainMenu");
		}
	}
	
	public void LevelsSelectionHandler (Button levelButton)
	{
		// The next object is shown on every press, including presses of locked levels.
		next.SetActive (true);
		// Convert.ToInt32 throws a FormatException for a non-numeric tag, so every button wired
		// here needs a number from 1 to 12 as its tag.
		levelCounter = Convert.ToInt32 (levelButton.tag);
		int index_Value = lockedLevels [levelCounter - 1];
		Debug.Log ("Index Value = " + index_Value);
		// Tag 11 is excluded here, so it always reaches the menu branch even if its entry becomes
		// 0.
		if (index_Value == 0 && (levelButton.tag != "11" )) {
			if (PlayerPrefs.GetInt ("SoundValue") == 1) {
				bgSound.Stop ();
				btnClick.SetActive (true);
				click.Play ();

			}
			// Only the choice is recorded here; the scene is loaded later by the tag-12 button.
			Constants.LevelNumber = levelCounter;
			// Each branch hides the other nine objectives and then shows the one matching the
			// level number.
			if (levelCounter == 1) {
				Objective2.SetActive (false);
				Objective3.SetActive (false);
				Objective4.SetActive (false);
				Objective5.SetActive (false);
				Objective6.SetActive (false);
				Objective7.SetActive (false);
				Objective8.SetActive (false);
				Objective9.SetActive (false);
				Objective10.SetActive (false);
				Objective1.SetActive (true);
			} else if (levelCounter == 2) {
				Objective1.SetActive (false);
				Objective3.SetActive (false);
				Objective4.SetActive (false);
				Objective5.SetActive (false);
				Objective6.SetActive (false);
				Objective7.SetActive (false);
				Objective8.SetActive (false);
				Objective9.SetActive (false);
				Objective10.SetActive (false);
				Objective2.SetActive (true);
			} else if (levelCounter == 3) {
				Objective1.SetActive (false);
				Objective2.SetActive (false);
				Objective4.SetActive (false);
				Objective5.SetActive (false);
				Objective6.SetActive (false);
				Objective7.SetActive (false);
				Objective8.SetActive (false);
				Objective9.SetActive (false);
				Objective10.SetActive (false);
				Objective3.SetActive (true);
			} else if (levelCounter == 4) {
				Objective1.SetActive (false);
				Objective2.SetActive (false);
				Objective3.SetActive (false);
				Objective5.SetActive (false);
				Objective6.SetActive (false);
				Objective7.SetActive (false);
				Objective8.SetActive (false);
				Objective9.SetActive (false);
				Objective10.SetActive (false);
				Objective4.SetActive (true);
			} else if (levelCounter == 5) {
				Objective1.SetActive (false);
				Objective2.SetActive (false);
				Objective3.SetActive (false);
				Objective4.SetActive (false);
				Objective6.SetActive (false);
				Objective7.SetActive (false);
				Objective8.SetActive (false);
				Objective9.SetActive (false);
				Objective10.SetActive (false);
				Objective5.SetActive (true);
			} else if (levelCounter == 6) {
				Objective1.SetActive (false);
				Objective2.SetActive (false);
				Objective3.SetActive (false);
				Objective4.SetActive (false);
				Objective5.SetActive (false);
				Objective7.SetActive (false);
				Objective8.SetActive (false);
				Objective9.SetActive (false);
				Objective10.SetActive (false);
				Objective6.SetActive (true);
			} else if (levelCounter == 7) {
				Objective1.SetActive (false);
				Objective2.SetActive (false);
				Objective3.SetActive (false);
				Objective4.SetActive (false);
				Objective5.SetActive (false);
				Objective6.SetActive (false);
				Objective8.SetActive (false);
				Objective9.SetActive (false);
				Objective10.SetActive (false);
				Objective7.SetActive (true);
			} else if (levelCounter == 8) {
				Objective1.SetActive (false);
				Objective2.SetActive (false);
				Objective3.SetActive (false);
				Objective4.SetActive (false);
				Objective5.SetActive (false);
				Objective6.SetActive (false);
				Objective7.SetActive (false);
				Objective9.SetActive (false);
				Objective10.SetActive (false);
				Objective8.SetActive (true);
			} else if (levelCounter == 9) {
				Objective1.SetActive (false);
				Objective2.SetActive (false);
				Objective3.SetActive (false);
				Objective4.SetActive (false);
				Objective5.SetActive (false);
				Objective6.SetActive (false);
				Objective7.SetActive (false);
				Objective8.SetActive (false);
				Objective10.SetActive (false);
				Objective9.SetActive (true);
			} else if (levelCounter == 10) {
				Objective1.SetActive (false);
				Objective2.SetActive (false);
				Objective3.SetActive (false);
				Objective4.SetActive (false);
				Objective5.SetActive (false);
				Objective6.SetActive (false);
				Objective7.SetActive (false);
				Objective8.SetActive (false);
				Objective9.SetActive (false);
				Objective10.SetActive (true);
			}

			Debug.Log ("levelNumber" + Constants.LevelNumber);
			// Later levels get less time: level 1 gets 118 and level 10 gets 100.
			Constants.Timer = 120 - (levelCounter * 2);
		} else if (levelButton.tag == "11") {

			if (PlayerPrefs.GetInt ("SoundValue") == 1) {
				bgSound.Stop ();
				btnClick.SetActive (true);
				click.Play ();

			}

			Constants.heyzap = false;

			Application.LoadLevel ("NewMainMenu");
		} else if (levelButton.tag == "12") {
			// Loading happens only for a chosen level up to the stored last-unlocked level.
			// Otherwise the press does nothing.
			if (Constants.LevelNumber > 0 && Constants.LevelNumber <= PlayerPrefs.GetInt (Constants.Player_Last_Unlock)) {
				// All objectives and the next object are hidden, leaving only the loading object
				// shown before the scene load starts.
				Objective1.SetActive (false);
				Objective2.SetActive (false);
				Objective3.SetActive (false);
				Objective4.SetActive (false);
				Objective5.SetActive (false);
				Objective6.SetActive (false);
				Objective7.SetActive (false);
				Objective8.SetActive (false);
				Objective9.SetActive (false);
				Objective10.SetActive (false);
				next.SetActive (false);
				loading.SetActive (true);
				Application.LoadLevel ("GamePlay");
			}
		}
	}
}
