/*
 * Gathers the transforms below this object as path nodes and draws lines between consecutive nodes
 * every frame, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PathWay : MonoBehaviour
{
	public Transform[] nodes;
	public bool isCircular;
	// Use this for initialization
	void Start ()
	{
		Transform[] objArray = GetComponentsInChildren<Transform> ();
		// Index 0 is this object's own transform, so it is dropped.
		nodes = new Transform[objArray.Length - 1];
		
		for (int i = 0; i < nodes.Length; i++) {
			nodes [i] = objArray [i + 1];
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		for (int i = 0; i < nodes.Length - 1; i++) {
			// Subtracting Vector3.down lifts each line one unit above its nodes.
			Debug.DrawLine (nodes [i].position - Vector3.down, nodes [i + 1].position - Vector3.down, Color.magenta);
		}
	}
}
