/*
 * Turns its object every frame to match the main camera's rotation, using a chosen camera-relative
 * axis as up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


// This script keeps the text facing the camera.


public class Billboard : MonoBehaviour
{
    private Camera referenceCamera;
    public bool reverseFace;

    public Axis axis = Axis.up;
    public enum Axis { up, down, left, right, forward, back };

    /// <summary>
    /// Maps the enum to a unit vector; up, and any value not matched by a case, falls through to
    /// Vector3.up.
    /// </summary>
    public Vector3 GetAxis(Axis refAxis)
    {
        switch (refAxis)
        {
            case Axis.down:
                return Vector3.down;
            case Axis.forward:
                return Vector3.forward;
            case Axis.back:
                return Vector3.back;
            case Axis.left:
                return Vector3.left;
            case Axis.right:
                return Vector3.right;
        }
        return Vector3.up;
    }

    void Awake()
    {
        // Falls back to Camera.main, the first enabled camera tagged MainCamera.
        if (!referenceCamera)
            referenceCamera = Camera.main;
    }

    void Update()
    {
        // This makes the text face the camera.
        Vector3 targetPos = transform.position + referenceCamera.transform.rotation * (reverseFace ? Vector3.forward : Vector3.back);
        // LookAt aims at a point one unit along the camera's back direction, or its forward
        // direction when reverseFace is set. The object's forward therefore runs against or with
        // the camera's view direction, whatever the camera's position.
        Vector3 targetOrientation = referenceCamera.transform.rotation * GetAxis(axis);
        transform.LookAt(targetPos, targetOrientation);
    }
}
