/*
 * Holds static values that persist across scene loads: the chosen level number, the round timer,
 * sound and ad flags, and round outcome flags that GamePlayController resets at start and reads
 * each frame.
 */
using UnityEngine;

public class Constants : MonoBehaviour {

	public static int LevelCount;
	public static int LevelNumber;
	public static int Level = 1;
	public static int currentUnlockedLevel = 1, CivilianCar;
	/// <summary>
	/// Level selection overwrites this with 120 minus twice the level number before gameplay
	/// starts.
	/// </summary>
	public static float Timer = 500f;
	/// <summary>
	/// PlayerPrefs key under which the highest unlocked level number is stored.
	/// </summary>
	public static string Player_Last_Unlock = "Player_Last_Unlock";
	public static bool sound = true, heyzap = true, LeadboltInter = true;
	public static bool pausecontroller = false, levelComplete = false, Fire = false, isGameOver = false, isLevelComplete = false, FireLocationHit = false, PoliceCarHit = false;
	public static bool JoyStickMovement = false;


	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}   
}
