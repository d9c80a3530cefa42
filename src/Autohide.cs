/*
 * Deactivates this object once the GameObject named "cam" comes within 2 units of it.
 */
using UnityEngine;

public class Autohide : MonoBehaviour {

	Transform cam;

	void Start () {
		cam = GameObject.Find("cam").GetComponent<Transform>();
	}
	
	void Update () {
		if(distTo(cam) < 2){
			gameObject.SetActive(false);
		}
	}
	float distTo(Transform t){
		return Vector3.Distance(transform.position,t.position);
	}
}
