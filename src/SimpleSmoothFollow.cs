using UnityEngine;

/// <summary>
/// Trails the target from behind, damping only yaw and height; the x-z offset is recomputed each
/// frame from the damped yaw, so it is never lagged on its own.
/// </summary>
public class SimpleSmoothFollow : MonoBehaviour {

	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 6.0f;
	// the height we want the camera to be above the target
	public float height = 1.5f;
	/// <summary>
	/// Lerp factor is damping times deltaTime, so at 60 fps a value of 2 closes about 3% of the gap
	/// per frame; above 1/deltaTime it snaps.
	/// </summary>
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	
	// Place the script in the Camera-Control group in the component menu
	[AddComponentMenu( "Camera-Control/Smooth Follow" )]
	
	// Use this for initialization
	void Start() { }
	
	// Update is called once per frame
	void LateUpdate() {
		// Early out if we don't have a target
		if( target == null ) {
			return;
		}
		if ( target ) {
				
			// Calculate the current rotation angles
				
			float wantedRotationAngle = target.eulerAngles.y;
			float wantedHeight = target.position.y + height;

			// Read the camera's own current yaw and height so both converge gradually instead of
			// jumping to the target.
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
		
			// Damp the rotation around the y-axis
			currentRotationAngle = Mathf.LerpAngle( currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime );
		
			// Damp the height
			currentHeight = Mathf.Lerp( currentHeight, wantedHeight, heightDamping * Time.deltaTime );
		
			// Convert the angle into a rotation
			var currentRotation = Quaternion.Euler( 0, currentRotationAngle, 0 );
		
			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			transform.position = target.position;
			// Rotating forward by the damped yaw places the camera distance units behind where the
			// target faced, e.g. 6 units back.
			transform.position -= currentRotation * Vector3.forward * distance;
		
			// Set the height of the camera
			transform.position = new Vector3( transform.position.x, currentHeight, transform.position.z );
		
			// Always look at the target
			transform.LookAt( target );
		}
	}
}
