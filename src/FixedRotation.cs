using UnityEngine;

public class FixedRotation : MonoBehaviour {
	public Transform source;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Copies only the source yaw, offset by 180 degrees; pitch and roll are always zero.
		transform.localEulerAngles = new Vector3(0,source.localEulerAngles.y-180,0);
	}
}
