/*
 * Sets up the gameplay scene for the level in Constants.LevelNumber. It applies the saved sound
 * setting to the audio listener, activates the matching level object, and moves the player and the
 * police car to that level's start markers. On level 10 it also turns on three extra cars every
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameAndLevelController : MonoBehaviour
{
	public GameObject[] Levels;
	private GameObject PlayerStarting;
	private GameObject PoliceCar;
	private GameObject Starting;
	public GameObject listner;
	private GameObject Player, DestinationPoint, policeAudiCar;
	public GameObject Car1, Car2, Car3;
	// Use this for initialization
	void Start ()
	{
		// SoundValue 0 means muted and 1 means on; any other value leaves the listener as it was
		// placed in the scene.
		if (PlayerPrefs.GetInt ("SoundValue") == 0) {
			listner.SetActive (false);
		} else if (PlayerPrefs.GetInt ("SoundValue") == 1) {
			listner.SetActive (true);
		}
		Player = GameObject.Find ("Civilian_Father");
		DestinationPoint = GameObject.Find ("DestinationPoint");
		policeAudiCar = GameObject.Find ("Police_Audi_Car");
		CreateLevel (Constants.LevelNumber);
	}

	public void CreateLevel (int levelNumber)
	{
		
		// Levels is indexed from zero while level numbers start at 1, so level 3 uses Levels[2].
		GameObject levelObject = Levels [levelNumber - 1];
		levelObject.SetActive (true);
		Constants.LevelNumber = levelNumber;

		// The markers are looked up only after the level object is activated, because
		// GameObject.Find skips inactive objects.
		PlayerStarting = GameObject.Find ("PlayerStart");
		PoliceCar = GameObject.Find ("PoliceCar");
		Player.transform.position = PlayerStarting.transform.position;
		policeAudiCar.transform.position = PoliceCar.transform.position;
	}

	// Update is called once per frame
	void Update ()
	{
		if (Constants.LevelNumber == 10) {
			Car1.SetActive (true);
			Car2.SetActive (true);
			Car3.SetActive (true);	
		}
	}

	IEnumerator WaitTime (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
	}
	
	IEnumerator WaitTime1 (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
	}
}
