/*
 * Climbing targets that a hand ring can be sent to. While the player looks at one, Over and Out
 * swap its material, and Selected tweens the right or left ring onto it, when isReachable allows.
 * FirstCyllinderSelected starts the climb: it sends the left ring to this cylinder and the right
 * ring to the object named SecondCylinder, then jumps the camera rig to the bars and marks the
 * StrengthManager as hanging.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Cyllinder : MonoBehaviour {

	[SerializeField]
	Transform m_CameraParent;

	[SerializeField]
	Transform m_RightRing;

	[SerializeField]
	Transform m_LeftRing;

	[SerializeField]
	Material m_NormalMaterial;

	[SerializeField]
	Material m_OverMaterial;

	Vector3 prevPos;
	Renderer rend;
	AudioSource source;
	AudioFX afx;

	void Start()
	{
		rend = gameObject.GetComponent<Renderer>();
		source = GameObject.Find("cam").GetComponent<AudioSource>();
		afx = GameObject.Find("cam").GetComponent<AudioFX>();
	}

	void Update() {
		
	}

	public void Over()
	{
		if (isReachable())
		{
			rend.material = m_OverMaterial;
		}
	}

	public void Selected()
	{
		if (isReachable())
		{
			//if your're closer to right cyllinder
			if (transform.position.z > m_RightRing.position.z && m_RightRing)
			{
				MoveHand(m_RightRing);
				afx.PlayClip("GrabForRing");
			}
			else if (transform.position.z < m_RightRing.position.z)
			{
				//if your're closer to left
				if (transform.position.z > m_LeftRing.position.z && m_LeftRing)
				{
					MoveHand(m_LeftRing);
					afx.PlayClip("GrabForRing");
				}
			}
		}
	}

	public void Out()
	{
		rend.material = m_NormalMaterial;
	}



	void TranslateCamera()
	{
		float z = (m_RightRing.position.z + m_LeftRing.position.z) / 2;
		float y = (m_RightRing.position.y + m_LeftRing.position.y) / 2 - 0.5f;
		Vector3 targetPos = new Vector3(m_CameraParent.position.x, y, z);

		if (m_CameraParent.position != targetPos)
		{
			m_CameraParent.position = targetPos;
		}

		if (ZDistanceBtwnHands() > 1.0f)
		{
		}
	}

	float ZDistanceBtwnHands()
	{
		return m_LeftRing.position.z - m_RightRing.position.z;
	}

	public bool isReachable()
	{
		// Example: with the left ring at z 10, a cylinder at z 12.5 passes (2.5 < 3.5) but one at
		// z 14 fails. Anything behind the left ring passes the first test, and a cylinder within
		// 0.2 of either ring is rejected.
		if ((Mathf.Abs(transform.position.z - m_LeftRing.position.z) < 3.5 //if your'e able to reach
			|| transform.position.z < m_LeftRing.position.z) //OR if you're on (light) or above than a ring
			&& !withinDistance(transform.position, m_LeftRing.position, 0.2f) //only if you are more or less on cyllinder surface
			&& !withinDistance(transform.position, m_RightRing.position, 0.2f))
		{
			return true;
		}
		return false;
	}
		
	void MoveHand(Transform Hand)
	{
		prevPos = m_RightRing.position;

		Vector3 difference = new Vector3(0.28f, -0.01f, 0.07f); //distance from which hand reaches forward before moving up
		Vector3 closeUp = Hand.position + difference;
		Vector3 target = transform.position + new Vector3(0, -0.1f, 0) + difference; //ninimum in between clicked cyllinder
		Vector3 hangingPos = target - difference + new Vector3(0, 0, 0.05f); //shifted to return

		// Timeline: 0.4 s to the offset point near the hand while tilting, then 0.3 s to the
		// offset point at the cylinder. Last comes 0.2 s to 0.1 below and 0.05 past the cylinder
		// while a 0.4 s rotation straightens the hand, so the sequence ends about 1.1 s in.
		Sequence mySequence = DOTween.Sequence();

		mySequence
			.Append(Hand.DOMove(closeUp, 0.4f, false))
			.Join(Hand.DORotate(new Vector3(30, 90, 0), 0.4f, RotateMode.Fast))
			.Append(Hand.DOMove(target, 0.3f, false))
			.Append(Hand.DOMove(hangingPos, 0.2f, false))
			.Join(Hand.DORotate(new Vector3(0, 90, 0), 0.4f, RotateMode.Fast));

	}
	private bool withinDistance(Vector3 a, Vector3 b, float dist)
	{
		return Mathf.Abs(Vector3.Distance(a,b)) <= dist;
	}


	public void FirstCyllinderSelected()
	{
		MoveHand(m_LeftRing);
		GameObject.Find("SecondCylinder").GetComponent<Cyllinder>().MoveHand(m_RightRing);
		StartCoroutine(MoveCameraToBars());
		afx.PlayClip("Jump");
	}


	IEnumerator MoveCameraToBars()
	{
		Vector3 newPos = new Vector3(0.154f, 4.0f, 10.5f);
		yield return new WaitForSeconds(0.3f);
		m_CameraParent.DOJump(newPos, 0.5f, 1, 0.4f, false);
		// hanging is set as soon as the jump tween starts, not when it lands.
		GameObject.Find("StrengthManager").GetComponent<StrengthManager>().hanging = true;
	}

}
