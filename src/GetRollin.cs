/*
 * Turns head roll into a balance control. Each frame while woke is set, it measures the camera's
 * tilt around its own view axis, slides this UI marker sideways, prints the angle, and passes it
 * to whichever walker the camera parent carries.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetRollin : MonoBehaviour {

	public Text number;
	public Transform Camera;
	public Transform CameraParent;
	public bool woke;
	RectTransform rt;
	SeesawWalker SeesawWalker;
	BeamWalker BeamWalker;
	bool seesaw = true;

	void Awake()
	{
		SeesawWalker = CameraParent.gameObject.GetComponent<SeesawWalker>();
		if (SeesawWalker == null) {
			BeamWalker = CameraParent.gameObject.GetComponent<BeamWalker>();
			seesaw = false;
		}
	}

	void Start () {
		rt = gameObject.GetComponent<RectTransform>();
	}

	void Update ()
	{
		if (woke)
		{
			Quaternion camRotation = Camera.rotation;
			Quaternion rotateShortest = Quaternion.Inverse(Quaternion.FromToRotation(Vector3.forward, camRotation * Vector3.forward));
			Quaternion horizontLook = (rotateShortest * camRotation);
			// just for z rotation

			float roll = horizontLook.eulerAngles.z;
			// Maps angles into -180..180, so 350 becomes -10. The marker then moves roll/60 per
			// frame, so a roll of 15 shifts it 0.25 left until the ±0.93 clamp.
			if (roll > 180)
			{
				roll = roll - 360;
			}
			rt.localPosition = new Vector3(Mathf.Clamp(rt.localPosition.x - (roll/60), -0.93f, 0.93f), rt.localPosition.y, rt.localPosition.z) ;
			number.text = roll.ToString ("0.00");

			if (seesaw) {
				SeesawWalker.roll = roll;
			} else {
				BeamWalker.roll = roll;
			}
		}
	}
}
