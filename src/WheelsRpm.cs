using UnityEngine;

/// <summary>
/// Spins the assigned wheel a fixed 100 degrees about x per frame, so spin speed depends on frame
/// rate.
/// </summary>
public class WheelsRpm : MonoBehaviour {
	public Transform wheel; // Selected wheel.

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	

		if (wheel != null)  {

			wheel.Rotate (100, 0, 0); // Spins the selected wheel
		}
	
	}
}
