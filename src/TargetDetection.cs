/*
 * Ends a level when this object's trigger meets a collider tagged Target. It sets
 * Constants.levelComplete, stops the background music and makes the TargetCar rigidbody kinematic
 * so physics no longer moves it. If an object named PoliceAnimation exists, WaitTime shows that
 * object's first child, hides the HUD, waits, then shows the level-complete layer. Otherwise the
 * HUD is hidden and the layer is shown at once.
 */
using UnityEngine;
using System.Collections;

public class TargetDetection : MonoBehaviour {

	GameObject policeAnimation;
	GameObject policeAnimation_child;

	public GameObject levelCompleteLayer;
	public GameObject pauseButton;
	public GameObject timer;
	public GameObject CarTitleControl;
	Rigidbody targetBody;
	GameObject targetcar;

	public AudioSource BgSound;

	public GameObject levelCompleteObj;
	public AudioSource levelcompleteSound;
	public GameObject PanimationSoundObj;
	public AudioSource PanimationSound;

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Target")
		{
			Constants.levelComplete = true;
			BgSound.Stop();
			targetcar = GameObject.Find("TargetCar");
			targetBody = targetcar.rigidbody;
			targetBody.isKinematic = true;

			if ( GameObject.Find("PoliceAnimation"))
			{
				policeAnimation =  GameObject.Find("PoliceAnimation");
				policeAnimation_child = policeAnimation.transform.GetChild(0).gameObject;

				StartCoroutine (WaitTime (8f));
			}

			// Simple detection
			else
			{
				pauseButton.SetActive(false);
				timer.SetActive(false);
				CarTitleControl.SetActive(false);
			
				if(PlayerPrefs.GetInt("SoundValue") == 1){
					levelCompleteObj.SetActive(true);
					levelcompleteSound.Play();
				}
			
				levelCompleteLayer.SetActive(true);
				Time.timeScale = 0;
				Debug.Log("TargetHit");			
			}

			// This runs right away in both branches, before the coroutine finishes. It raises the
			// saved unlock count only when the player finishes the newest unlocked level, e.g.
			// level 4 with 4 stored becomes 5.
			if(Constants.LevelNumber == PlayerPrefs.GetInt(Constants.Player_Last_Unlock)){
				PlayerPrefs.SetInt(Constants.Player_Last_Unlock,PlayerPrefs.GetInt(Constants.Player_Last_Unlock) + 1);
				PlayerPrefs.Save();
			}
		}
	}

	IEnumerator WaitTime(float waitTime)
	{	
		if(policeAnimation_child != null){
			policeAnimation_child.SetActive(true);
		}

	
		if(PlayerPrefs.GetInt("SoundValue") == 1){
			PanimationSoundObj.SetActive(true);
			PanimationSound.Play();
		}

		pauseButton.SetActive(false);
		timer.SetActive(false);
		CarTitleControl.SetActive(false);

		Debug.Log("Before Co");
		yield return new WaitForSeconds (waitTime);
		PanimationSoundObj.SetActive(false);
		levelCompleteLayer.SetActive(true);
		Debug.Log("After Co");
		
		if(policeAnimation_child != null){
			policeAnimation_child.SetActive(false);
		}

		if(PlayerPrefs.GetInt("SoundValue") == 1){
			levelCompleteObj.SetActive(true);
			levelcompleteSound.Play();
		}

		// Pausing comes after the wait because WaitForSeconds counts scaled time and would not end
		// at a time scale of 0.
		Time.timeScale = 0;
	}
	
}
