/*
 * Runs one round of the gameplay scene. Start clears the shared round flags in Constants and
 * copies the level timer. ButtonController handles the pause, home, retry, resume and next buttons
 * by their tags. Update handles Escape and watches the isGameOver and isLevelComplete flags.
 * Pausing and both round endings freeze time by setting Time.timeScale to 0 and swap the HUD
 * objects for a result or pause layer, and gameEnd makes the end-of-round work run once. On
 * mobile, quitting or backgrounding the app closes analytics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayController : MonoBehaviour
{
	/// <summary>
	/// Set by whichever end branch runs first, so ad requests, sounds and unlock updates are not
	/// repeated while the flags stay true.
	/// </summary>
	private bool gameEnd = false;
	public GameObject  timeAndlife,pauseLayer,levelCompleteLayer,gameOverLayer;
	/// <summary>
	/// Counts down from Constants.Timer by the frame time in Update.
	/// </summary>
	private float Timing;
	public GameObject timer;
	public GameObject pause;
	public GameObject CarTitleControl;
	bool chartBoost = true;
	public AudioSource BgSound, btnClick;
	public GameObject btnClickobj;
	public AudioSource gameoversound;
	bool add_Check;

	GameObject rightJoystick;
	GameObject fireButton;
	GameObject rightJoystickBg;
	bool pauseChk  = false;

	// Use this for initialization
	void Start ()
	{
		gameEnd = false;
		// Passing true hides the banner during play; the main menu passes false to show it.
		MoPubAds.hideBanner (true);
		if (PlayerPrefs.GetInt ("SoundValue") == 0) {
			BgSound.Stop ();
		}
		add_Check = true;
		// timeScale is global and survives scene loads, and pause, game over and level complete
		// all leave it at 0.
		Time.timeScale = 1f;
		// Constants keeps its static values across scenes, so the previous round's outcome flags
		// must be cleared here.
		Constants.isGameOver = false;
		Constants.isLevelComplete = false;
		Constants.levelComplete = false;
		Constants.CivilianCar = 0;
		Constants.FireLocationHit = false;
		Timing = Constants.Timer;
		Debug.Log ("Timing...." + Timing);
	}

	public GameObject FireButton, JoyStick, JoyStickBg;

	/// <summary>
	/// The clicked Button's tag selects the action: Pause, Home, Retry, Resume or Next. Any other
	/// tag does nothing.
	/// </summary>
	public void ButtonController (Button button)
	{
		if (button.tag == "Pause") {
			Time.timeScale = 0f;
			NewJoyStick.SetActive (false);
			CarOut.SetActive (false);
			// The fire controls are hidden only when FireLocationHit is set, which is the same
			// condition Resume uses to show them again.
			if (Constants.FireLocationHit) {
				FireButton.SetActive (false);
				NewJoyStick.SetActive (false);
				JoyStick.SetActive (false);
				JoyStickBg.SetActive (false);
			}
			pauseChk = true;
			if (PlayerPrefs.GetInt ("SoundValue") == 1) {
				btnClickobj.SetActive (true);
				btnClick.Play ();

			}

			MoPubAds.requestInterstitalAd (MoPubAds._interstitialOnPauseId);
			pauseLayer.SetActive (true);
			CarTitleControl.SetActive (false);
			timer.SetActive (false);
			pause.SetActive (false);
			timeAndlife.SetActive (false);
		} else if (button.tag == "Home") {

			if (PlayerPrefs.GetInt ("SoundValue") == 1) {
				btnClickobj.SetActive (true);
				btnClick.Play ();

			}
			Constants.heyzap = false;
			Application.LoadLevel ("NewMainMenu");

		} else if (button.tag == "Retry") {

			if (PlayerPrefs.GetInt ("SoundValue") == 1) {
				btnClickobj.SetActive (true);
				btnClick.Play ();
			}

			Time.timeScale = 1f;
			// Reloads the current scene by index, so Start runs again and resets the round from
			// the same Constants.LevelNumber.
			Application.LoadLevel (Application.loadedLevel);		
		} else if (button.tag == "Resume") {
			Time.timeScale = 1f;
			NewJoyStick.SetActive (true);
			// This needs an active object named CarInOutControl in the scene. CarOut is shown
			// again only while that object's carInActive is true.
			if (GameObject.Find ("CarInOutControl").GetComponent<CarInOutControl> ().carInActive) {
				CarOut.SetActive (true);
			}
			NewJoyStick.SetActive (true);
			pauseChk = false;

			if (PlayerPrefs.GetInt ("SoundValue") == 1) {
				btnClickobj.SetActive (true);
				btnClick.Play ();

			}

			pauseLayer.SetActive (false);
			CarTitleControl.SetActive (true);
			timer.SetActive (true);
			pause.SetActive (true);
			timeAndlife.SetActive (true);

			if (Constants.FireLocationHit) {
				FireButton.SetActive (true);
				JoyStick.SetActive (true);
				JoyStickBg.SetActive (true);
			}
		} else if (button.tag == "Next") {
			
			pauseChk = false;

			if (PlayerPrefs.GetInt ("SoundValue") == 1) {
				btnClickobj.SetActive (true);
				btnClick.Play ();

			}

			// Next returns to level selection instead of loading the following level directly.
			Application.LoadLevel ("LevelSelection");
			Debug.Log ("Next");

			
		}
	}


	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape pauses the same way the Pause button does, but without requesting the pause
			// interstitial. It is ignored once levelComplete or isGameOver is set.
			if(!Constants.levelComplete && !Constants.isGameOver){
				Time.timeScale = 0f;
				NewJoyStick.SetActive (false);
				CarOut.SetActive (false);
				if (Constants.FireLocationHit) {
					FireButton.SetActive (false);
					NewJoyStick.SetActive (false);
					JoyStick.SetActive (false);
					JoyStickBg.SetActive (false);
				}
				pauseChk = true;
				if (PlayerPrefs.GetInt ("SoundValue") == 1) {
					btnClickobj.SetActive (true);
					btnClick.Play ();
				}
				pauseLayer.SetActive (true);
				CarTitleControl.SetActive (false);
				timer.SetActive (false);
				pause.SetActive (false);
				timeAndlife.SetActive (false);
			}
		}		
		// With timeScale at 0, deltaTime is 0, so the countdown stands still while paused or after
		// the round ends.
		Timing = Timing - Time.deltaTime;

		// Once gameEnd is set, neither this branch nor the level-complete branch below runs again.
		if (Constants.isGameOver && !gameEnd) {
			gameEnd = true;
			MoPubAds.requestInterstitalAd (MoPubAds._interstitialOnGpEndId);
			NewJoyStick.SetActive (false);
			CarOut.SetActive (false);
			// The chase sound object is looked up by name and may not exist, hence the null check.
			policeChaseSound = GameObject.Find ("PoliceChaseSound");
			if (policeChaseSound != null) {
				policeChaseSound.SetActive (false);
			}
			BgSound.Stop ();
			// With sound off, the game-over audio is stopped explicitly.
			if (PlayerPrefs.GetInt ("SoundValue") == 0) {
				gameoversound.Stop ();
			}
			// Level selection sets this back to false.
			Constants.pausecontroller = true;
			gameOverLayer.SetActive (true);
			timer.SetActive (false);
			pause.SetActive (false);
			CarTitleControl.SetActive (false);
			timeAndlife.SetActive (false);

			// GameObject.Find returns null for controls that are already inactive, so those are
			// skipped.
			rightJoystick = GameObject.Find ("RightJoystick");
			rightJoystickBg = GameObject.Find ("RightJoystickBG");
			fireButton = GameObject.Find ("FireButton");
			if (rightJoystick != null) {
				rightJoystick.SetActive (false);
			}
			if (rightJoystickBg != null) {
				rightJoystickBg.SetActive (false);
			}
			if (fireButton != null) {
				fireButton.SetActive (false);
			}

			if (add_Check) {
				add_Check = false;
			}

			// Game over freezes time at once, while level completion waits one second in WaitTime.
			Time.timeScale = 0f;
		}
		
		// Game over takes precedence: if both flags are set, only the branch above runs.
		if (Constants.isLevelComplete && !Constants.isGameOver && !gameEnd) {
			gameEnd = true;
			MoPubAds.requestInterstitalAd (MoPubAds._interstitialOnGpEndId);
			NewJoyStick.SetActive (false);
			CarOut.SetActive (false);
			BgSound.Stop ();
			policeChaseSound = GameObject.Find ("PoliceChaseSound");
			if (policeChaseSound != null) {
				policeChaseSound.SetActive (false);
			}
			if (chartBoost) {
				chartBoost = false;
			}

			if (PlayerPrefs.GetInt ("SoundValue") == 1) {
				levelCompleteSound.SetActive (true);
			}

			pause.SetActive (false);
			rightJoystick = GameObject.Find ("RightJoystick");
			rightJoystickBg = GameObject.Find ("RightJoystickBG");
			fireButton = GameObject.Find ("FireButton");
			if (rightJoystick != null) {
				rightJoystick.SetActive (false);
			}
			if (rightJoystickBg != null) {
				rightJoystickBg.SetActive (false);
			}
			if (fireButton != null) {
				fireButton.SetActive (false);
			}

			// The unlock count grows only when the finished level is the highest unlocked one. For
			// example, with 4 stored, finishing level 4 stores 5, while replaying level 2 leaves
			// 4.
			if (Constants.LevelNumber == PlayerPrefs.GetInt (Constants.Player_Last_Unlock)) {
				PlayerPrefs.SetInt (Constants.Player_Last_Unlock,
					PlayerPrefs.GetInt (Constants.Player_Last_Unlock) + 1);
				PlayerPrefs.Save ();
			}
			timeAndlife.SetActive (false);

			// WaitForSeconds runs on scaled time, so timeScale must still be nonzero here. The
			// coroutine sets it to 0 only after the delay.
			StartCoroutine (WaitTime (1.0f));

		}
	}

	public GameObject levelCompleteSound;
	public GameObject NewJoyStick,CarOut;
	GameObject policeChaseSound;

	/// <summary>
	/// After the delay, shows the level-complete layer and then stops time.
	/// </summary>
	IEnumerator WaitTime (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		levelCompleteLayer.SetActive (true);
		Time.timeScale = 0f;
	}


	void OnApplicationQuit ()
	{
		if (Application.platform == RuntimePlatform.Android
		    || Application.platform == RuntimePlatform.IPhonePlayer) {
			Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
			AGameUtils.closeAnalytics ();
		}
	}

	/// <summary>
	/// On mobile, going to the background closes analytics. On return, only Android initialises
	/// them again.
	/// </summary>
	void OnApplicationPause (bool pauseStatus)
	{
		if (Application.platform == RuntimePlatform.Android
		    || Application.platform == RuntimePlatform.IPhonePlayer) {

			if (pauseStatus) {
				AGameUtils.closeAnalytics ();
			} else {
				if (Application.platform == RuntimePlatform.Android) {
					AGameUtils.initAnalytics ();
				}
			}
		}
	}

}
