/*
 * Drives the main menu. Start initialises analytics, creates and shows the top banner, requests
 * the start interstitial and applies the SoundValue preference, storing 1 on first run. Escape
 * swaps the menu buttons for an exit confirmation. MenuButtonHandler acts on the clicked button's
 * tag: it opens store pages, goes to level selection, quits, cancels the exit layer or toggles
 * sound. The SoundValue written here is the setting the other scenes read to enable or mute their
 * listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{

	public GameObject exitLayer, SoundOn, SoundOff, listner;
	public AudioSource btnClick;
	public GameObject click;
	public GameObject MainMenuSoundObj;
	public AudioSource MainMenuSound;
	public GameObject Rateus;
	public GameObject MoreApps;
	public GameObject Play;

	// Use this for initialization
	void Start ()
	{
		
		AGameUtils.initAnalytics ();
		MoPubAds.createBanner(MoPubAds._bannerAdUnitId,MoPubAdPosition.TopLeft);
		MoPubAds.requestInterstitalAd(MoPubAds._interstitialOnStartId);

		MoPubAds.hideBanner (false);

		if (!Constants.LeadboltInter) {
			Debug.Log ("leadbolt" + Constants.LeadboltInter);
		}

		// The default must be stored before the reads below, because GetInt returns 0 for a
		// missing key, which means muted.
		if (!PlayerPrefs.HasKey ("SoundValue")) {
			PlayerPrefs.SetInt ("SoundValue", 1);
		}

		if (PlayerPrefs.GetInt ("SoundValue") == 1) {
			MainMenuSoundObj.SetActive (true);
			MainMenuSound.Play ();
			SoundOn.SetActive (true);
		} else {
			SoundOff.SetActive (true);
			MainMenuSoundObj.SetActive (false);

		}

		// When muted, the listener is disabled and the music object is left active but stopped.
		if (PlayerPrefs.GetInt ("SoundValue") == 0) {
			listner.SetActive (false);
			MainMenuSoundObj.SetActive (true);
			MainMenuSound.Stop ();
		} else if (PlayerPrefs.GetInt ("SoundValue") == 1) {
			listner.SetActive (true);

		}

	}

	// Update is called once per frame
	void Update ()
	{
		// The exit layer replaces the menu buttons until Yes or No is pressed.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			exitLayer.SetActive (true);
			Rateus.SetActive (false);
			MoreApps.SetActive (false);
			Play.SetActive (false);
			SoundOn.SetActive (false);
			SoundOff.SetActive (false);
			MoPubAds.requestInterstitalAd(MoPubAds._interstitialOnExitId);

		}
	}

	/// <summary>
	/// Any tag not matched below is ignored.
	/// </summary>
	public void MenuButtonHandler (Button menuButton)
	{
		if (menuButton.tag == "MoreApps") {
			if (PlayerPrefs.GetInt ("SoundValue") == 1) {
				click.SetActive (true);
				btnClick.Play ();

			}
			
			// Opens a store search page outside the game.
			Application.OpenURL ("https://play.google.com/store/search?q=Example+Studio&hl=en");

			Debug.Log ("MoreApp Click");
		} else if (menuButton.tag == "RateUs") {
			if (PlayerPrefs.GetInt ("SoundValue") == 1) {
				click.SetActive (true);
				btnClick.Play ();

			}
			
			Application.OpenURL ("market://details?id=com.example.game");

			Debug.Log ("RateUs Click");
		} else if (menuButton.tag == "Play") {
			if (PlayerPrefs.GetInt ("SoundValue") == 1) {
				click.SetActive (true);
				btnClick.Play ();

			}
			
			Application.LoadLevel("LevelSelection");
		} else if (menuButton.tag == "Yes"){
			if (PlayerPrefs.GetInt ("SoundValue") == 1) {
				click.SetActive (true);
				btnClick.Play ();

			}
			
			Application.Quit ();
		}else if (menuButton.tag == "No"){
			if (PlayerPrefs.GetInt ("SoundValue") == 1) {
				click.SetActive (true);
				btnClick.Play ();

			}
			exitLayer.SetActive (false);
			Rateus.SetActive (true);
			MoreApps.SetActive (true);
			Play.SetActive (true);

			if (PlayerPrefs.GetInt ("SoundValue") == 1) {

				SoundOn.SetActive (true);

			}

			if (PlayerPrefs.GetInt ("SoundValue") == 0) {

				SoundOff.SetActive (true);

			}
		}
		else if (menuButton.tag == "Sound"){
			click.SetActive (true);
			btnClick.Play ();

			PlayerPrefs.SetInt ("SoundValue", 0);
			listner.SetActive (false);
			MainMenuSoundObj.SetActive (false);
			SoundOn.SetActive (false);
			SoundOff.SetActive (true);

		}else if (menuButton.tag == "SoundOff"){
			click.SetActive (true);
			btnClick.Play ();
			listner.SetActive (true);
			MainMenuSoundObj.SetActive (true);

			MainMenuSound.Play ();
			SoundOff.SetActive (false);
			SoundOn.SetActive (true);
			PlayerPrefs.SetInt ("SoundValue", 1);

		}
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
	/// On mobile, backgrounding closes analytics. On resume, only Android initialises them again.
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
