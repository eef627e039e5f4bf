/*
 * Acts as a trigger zone that starts the robbery stage of a level. When an object tagged Criminal
 * or Car enters on any level except 10, it looks up scene objects by name and plays their sounds
 * if the saved SoundValue is 1. It then hides the static loot objects, shows the Dynamic group,
 * and moves the destination marker onto the object named Destination. Level 10 instead shows the
 * objective and destination from Update once Constants.CivilianCar reaches 3. A Car leaving the
 * zone hides Level2Assets.
 */
using UnityEngine;

public class SignalBoundry : MonoBehaviour {

	// Use this for initialization

	public GameObject Level2Assets;

	GameObject jewllery;
	GameObject briefCase;
	GameObject Static;
	public GameObject destination;
	public GameObject Dynamic;
	GameObject PlayerDestination;
	public GameObject progressbar;
	public GameObject diamond;

	GameObject ManScream;
	GameObject GirlScream;	
	AudioSource ManScreamSound;
	AudioSource GirlScreamSound;
	GameObject Jewellery;
	AudioSource JewellerySound;
	public GameObject objective;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// This is checked every frame, so the objective and destination are activated again each
		// frame for as long as both conditions hold.
		if(Constants.CivilianCar == 3 && Constants.LevelNumber == 10)
		{
			objective.SetActive(true);
			destination.SetActive(true);
		}

	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Car"){
			Level2Assets.SetActive(false);
			Debug.Log("CriminalExit");
		}
	}

	void OnTriggerEnter(Collider other) 
	{

		if(other.gameObject.tag == "Criminal" || other.gameObject.tag == "Car")
		{
			// Level 10 shows the objective and destination only through the civilian-car count.
			if (Constants.LevelNumber != 10)
			{
				objective.SetActive(true);
				Debug.Log ("levelNumber_In_Gameplay" + Constants.LevelNumber);
				// GameObject.Find returns only active objects, so on a repeat entry the objects
				// already hidden below come back null and the null checks skip them.
				jewllery = GameObject.Find ("Jewllery");	
				briefCase = GameObject.Find ("brifcas");	
				Static = GameObject.Find ("Static");	
				diamond = GameObject.Find("daimond");

			
				ManScream = GameObject.Find ("ManScream");
			
				GirlScream = GameObject.Find ("GirlScream");		


				Jewellery = GameObject.Find ("Jewellery");
				if(ManScream != null)
				{
					ManScreamSound = ManScream.audio;
					if(PlayerPrefs.GetInt("SoundValue") == 1){
						ManScreamSound.Play ();
					}
				}

				if(Jewellery != null)
				{
					JewellerySound = Jewellery.audio;
					if(PlayerPrefs.GetInt("SoundValue") == 1){
						JewellerySound.Play ();
					}
				}

				if(GirlScream != null)
				{
					GirlScreamSound = GirlScream.audio;
					if(PlayerPrefs.GetInt("SoundValue") == 1){
						GirlScreamSound.Play ();
					}

				}

				if(jewllery != null)
				{
					jewllery.SetActive(false);
				}
				if(briefCase != null)
				{
					briefCase.SetActive(false);
				}
				if(Static != null)
				{
					Static.SetActive(false);
				}
				if(Dynamic != null)
				{
					Dynamic.SetActive(true);
				}
				if(diamond != null)
				{
					diamond.SetActive(false);
				}
				
				Debug.Log ("InJewerll");

				destination.SetActive(true);
				PlayerDestination = GameObject.Find("Destination");
				destination.transform.position = PlayerDestination.transform.position;

				if (Constants.LevelNumber != 1)
				{
					progressbar.SetActive(true);
					progressbar.animation.Play("ShowProgress");
				}
			}
		}
	}
}
