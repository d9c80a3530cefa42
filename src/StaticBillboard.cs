/*
 * Each frame, turns the object so that its back faces the main camera.
 */
using UnityEngine;

public class StaticBillboard : MonoBehaviour {
    public Transform Target;

    void Start() {
        Target = Camera.main.transform;
    }
    void Update() {
        transform.LookAt(Target.position, Vector3.up);
        transform.RotateAround(transform.position, transform.up, 180f);
    }
}
