/*
 * Switches which limb objects are active for the current movement mode and sets the Rigidbody's
 * physics to match. SetMode activates one limb set through the Only methods, each of which first
 * calls DisableAll, so the sets never overlap. It also releases the selector limits held by the
 * movers of the other modes. Awake fetches the jumper and walker components from this object, and
 * the modes other than "none" call into them.
 */
using System.Collections.Generic;
using UnityEngine;

public class LimbsManager : MonoBehaviour {

	public GameObject SeesawHands;

	public List<GameObject> Hands = new List<GameObject>();
	public List<GameObject> Rings = new List<GameObject>();
	public List<GameObject> Feet = new List<GameObject>();

	[HideInInspector]
	public string mode = "none";

	BarJumper BarJumper;
	RingJumper RingJumper;
	TrainingPlatformJumper TrainingPlatformJumper;
	BeamWalker BeamWalker;

	GameObject BalanceBar;

	Rigidbody rb;

	void Awake()
	{
		BarJumper = GetComponent<BarJumper>();
		RingJumper = GetComponent<RingJumper>();
		TrainingPlatformJumper = GetComponent<TrainingPlatformJumper>();
		BeamWalker = GetComponent<BeamWalker>();
		rb = GetComponent<Rigidbody>();
	}

	void Start () 
	{
		SetMode("none");

	}
		
	void Update()
	{

	}

	void SyncRotationWithCamera()
	{
		
	}

	public void SetMode(string m)
	{
		mode = m;

		// "rings" is the only mode that turns physics on and calls LimitSelectors on RingJumper.
		// An unknown string is stored in mode but changes nothing else.
		switch (mode)
		{
			
		case "bars":
			OnlyHands();
			DisableRb();

			RingJumper.UnLimitSelectors();
			TrainingPlatformJumper.UnLimitAll();
			BeamWalker.UnLimitSelector();

			break;
		
		case "rings":
			OnlyRings();
			RingJumper.LimitSelectors();
			EnableRb();

			BeamWalker.UnLimitSelector();
			TrainingPlatformJumper.UnLimitAll();
			BarJumper.onBar = false;
			BarJumper.UnLimitSelectors();

			break;

		case "platforms":
			OnlyFeet();
			DisableRb();

			BeamWalker.UnLimitSelector();
			RingJumper.UnLimitSelectors();
			BarJumper.onBar = false;
			BarJumper.UnLimitSelectors();

			break;

		case "beam":
			OnlyHandsAndFeet();
			DisableRb();

			TrainingPlatformJumper.UnLimitAll();
			RingJumper.UnLimitSelectors();
			BarJumper.onBar = false;
			BarJumper.UnLimitSelectors();
			break;

		case "none":
			DisableRb();
			DisableAll();
			break;
		default:
			break;

		}
	}
		
	public void OnlyHands()
	{
		DisableAll();
		foreach (GameObject g in Hands) {
			g.SetActive(true);
		}
	}

	public void OnlyRings()
	{
		DisableAll();
		foreach (GameObject g in Rings) {
			g.SetActive(true);
		}
	}

	public void OnlyFeet()
	{
		DisableAll();
		foreach (GameObject g in Feet) {
			g.SetActive(true);
		}
	}
	public void OnlyHandsAndFeet()
	{
		DisableAll();

		// Beam mode uses the feet plus the single SeesawHands object, not the Hands list.
		foreach (GameObject g in Feet) {
			g.SetActive(true);
		}

		SeesawHands.SetActive(true);
	}



	public void DisableAll()
	{
		foreach (GameObject g in Hands) {
			g.SetActive(false);
		}
		foreach (GameObject g in Rings) {
			g.SetActive(false);
		}
		foreach (GameObject g in Feet)
		{
			g.SetActive(false);
		}

		SeesawHands.SetActive(false);
	}
	public void DisableRb()
	{
		rb.isKinematic = true;
	}
	public void EnableRb()
	{
		rb.isKinematic = false;
	}
}
