/*
 * Marks unlocked levels on the level grid. It stores 1 as the last unlocked level if no value
 * exists yet, then reads that value. For each child of Level whose position is below it, it hides
 * the child's first child and adds a BoxCollider. It also closes analytics when the app quits or
 * pauses on mobile, and reopens them when Android resumes.
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{

	int UnlockedLevel;
	public GameObject Level;
	// Use this for initialization
	void Start ()
	{
		Constants.levelComplete = false;
		if (!PlayerPrefs.HasKey (Constants.Player_Last_Unlock)) {
			PlayerPrefs.SetInt (Constants.Player_Last_Unlock, 1);
		}
		UnlockedLevel = PlayerPrefs.GetInt (Constants.Player_Last_Unlock);

		for (int i = 0; i < Level.transform.GetChildCount (); i++) {
			// Children are taken in level order. With 3 unlocked, children 0 to 2 have their first
			// child hidden and gain a collider.
			if (i < UnlockedLevel) {
				Level.transform.GetChild (i).GetChild (0).gameObject.SetActive (false);
				Level.transform.GetChild (i).gameObject.AddComponent<BoxCollider> ();
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void OnApplicationQuit ()
	{
		if (Application.platform == RuntimePlatform.Android
			|| Application.platform == RuntimePlatform.IPhonePlayer) {
			Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
			AGameUtils.closeAnalytics ();
		}
	}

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
