using UnityEngine;

/// <summary>
/// Whether the player sits in the car; Resume shows the CarOut button again only then.
/// </summary>
public class CarInOutControl : MonoBehaviour {

	public bool carInActive;
}
