/*
 * Steers this object along a PathWay's nodes. While follow is true, Update turns the object toward
 * objectToMoveTowards and steps it forward, and checkAndChangeNextNode moves the target to the
 * next node once the object is within 2 units. setNewPath swaps in a path, restarts at node 0 and
 * stops following. setCustomStartNode starts following from the node whose name matches the given
 * object.
 */
using UnityEngine;

public class Way_Points : MonoBehaviour {
	

	public Transform objectToMoveTowards;
	public PathWay path;
	public float speed ;
	public float turnSpeed;
	public int currentNodeIndex = 0;
	Transform currentNodeTransform;
	public bool isCustomStart;
	bool follow = true;
 	
	// Use this for initialization
	void start () {
		
		follow = false;
		Debug.Log("TrainWayPointFollow starts");
		if(isCustomStart){
			setCustomStartNode(objectToMoveTowards.gameObject);
		}
		else
			currentNodeTransform = path.nodes[currentNodeIndex];
	}
	
	// Update is called once per frame
	void Update () {

		// Plays a run clip chosen by the object's name each frame, since the clip names differ per
		// model.
		if(gameObject.name.Equals("LION")|| gameObject.name.Equals("BEAR") || gameObject.name.Equals("HIPPOPOTAMUS"))
		{
			gameObject.animation.Play("run");
		}

		if(gameObject.name.Equals("Deer new2"))
		{
			gameObject.animation.Play("RunLoop");
		}
		if(gameObject.name.Equals("Wolf"))
		{
			gameObject.animation.Play("Run");
		}
		
		if (follow) {
			float turnStep = Mathf.Clamp01(turnSpeed * Time.deltaTime);
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(objectToMoveTowards.position - transform.position), turnStep);
			// Clamp01 caps the step at 1 unit per frame, e.g. speed 30 at a 0.02 s frame gives 0.6
			// and speed 100 gives 1.
			float moveStep = Mathf.Clamp01(speed * Time.deltaTime);
			transform.position += transform.forward * moveStep;
			Debug.DrawLine(transform.position, objectToMoveTowards.position, Color.cyan);
			checkAndChangeNextNode();
		}
	}
	
	void checkAndChangeNextNode ()
	{
		// A node counts as reached within 2 units; a speed step larger than that could skip past
		// it. The last node stays the target at the end of a path that is not circular.
		if (currentNodeIndex < path.nodes.Length - 1 && (transform.position - path.nodes[currentNodeIndex].position).magnitude < 2.0f) {
			currentNodeIndex++;
			objectToMoveTowards = path.nodes[currentNodeIndex];
			
		}
		
		if (path.isCircular) {
			// The wrap happens in the same call that advances to the last index, so with 4 nodes
			// the object heads from node 2 back to node 0.
			if (path.nodes.Length -1 == currentNodeIndex) {
				currentNodeIndex = 0;
				objectToMoveTowards = path.nodes[currentNodeIndex];
				currentNodeTransform = path.nodes[currentNodeIndex];
			}
		}
		
		
		
	}
	public void setNewPath(PathWay path_)
	{
		Debug.Log("setting New Path for"+gameObject.name);
		path = path_;
		currentNodeIndex = 0;
		objectToMoveTowards = path.nodes[currentNodeIndex];
		currentNodeTransform = path.nodes[currentNodeIndex];
		follow = false;
	}
	
	public void setCustomStartNode(GameObject customStartNode)
	{
		Debug.Log("setting new path with custom node");
		for (int i = 0; i < path.nodes.Length; i++) {
			
			// If no node name matches, the index and target are kept but following still starts.
			if(customStartNode.name==path.nodes[i].name)
			{
				Debug.Log("---->customNodeIndex:"+i);
				currentNodeIndex = i;
				objectToMoveTowards = path.nodes[i];
				currentNodeTransform = objectToMoveTowards;
				
				break;
			}
		}
		follow = true;
	}
}
