/*
 * Bobs the object up and down by a small sine offset each frame.
 */
using UnityEngine;

public class Levitate : MonoBehaviour {
	float t;

	void Start () {
	}
	
	void Update () {
		t+=Time.deltaTime;
		transform.position += new Vector3(0,Mathf.Sin(4f*t)*0.0004f,0);	
	}
}
