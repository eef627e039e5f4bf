/*
 * Counts down a time bar whose x-scale equals totalTime, and flags game over once totalTime falls
 * below 0.01.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeHandler : MonoBehaviour {

	public Text TimerMinutesText;
	
	float Timing;
	float TimerForMinutes;
	float TimerForSeconds;
	
	public GameObject timeBar;
	public float timeBarValue;
	public float totalTime;
	public float totalTime1;
	
	// Use this for initialization
	void Start () {
		totalTime1 = Constants.Timer;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(totalTime > 0)
		{
			// Dividing by Constants.Timer makes a totalTime of 1 run out in that many seconds,
			// e.g. 60.
			totalTime -= Time.deltaTime / totalTime1;
		}
		
		if(totalTime < 0.01)
		{
			Constants.isGameOver = true;
		}
		
		timeBar.transform.localScale = new Vector3(totalTime , timeBar.transform.localScale.y  ,timeBar.transform.localScale.z);
	}
}
