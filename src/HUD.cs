using UnityEngine;

public class HUD : MonoBehaviour {

	public Transform Camera;
	float distance = 0.1f;
	void Start () {
		
	}

	// Update is called once per frame
	void LateUpdate () {
		// Runs in LateUpdate so it follows the camera's final pose for the frame, 0.1 units in
		// front of it.
		transform.position = Camera.position + Camera.forward * distance;
		transform.rotation = Camera.rotation;
	}
}
