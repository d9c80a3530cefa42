/*
 * Drives the tower climb. Pressing space or calling MoveUp swings both hand transforms upward with
 * tweens, animations and a sound, while inMotion gates new steps. Steps are allowed only while
 * this object is less than 0.5 above the camera parent. Above height 9.5, the StrechManager is
 * asked to climb on top instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Hand : MonoBehaviour {

	Animation anim;
	Animation animR;
	Animation animL;

	[SerializeField]
	Transform m_CameraParent;

	StrechManager StrechManager;
	bool inMotion;
	AudioSource source;
	AudioFX afx;
	Transform handRight;
	Transform handLeft;

	void Awake()
	{
		StrechManager = GameObject.Find("StrechManager").GetComponent<StrechManager>();
		source = GameObject.Find("cam").GetComponent<AudioSource>();
		afx = GameObject.Find("cam").GetComponent<AudioFX>();
		handRight = GameObject.Find("handRight").GetComponent<Transform>();
		handLeft = GameObject.Find("handLeft").GetComponent<Transform>();
		animL = handLeft.gameObject.GetComponent<Animation>();
		animR = handRight.gameObject.GetComponent<Animation>();
	}

	IEnumerator Start ()
	{
		anim = GetComponent<Animation> ();
		anim.Play (anim.clip.name);

		yield return new WaitForSeconds(anim.clip.length);

	}

	void Update()
	{
		if (Input.GetKeyDown("space"))
		{
			MoveUp();
		}
	}
		
	public void MoveUp()
	{
		// inMotion blocks new steps until WaitTillDoneMoving clears it 1.4 s later, when the step ends.
		if (!inMotion && CanMove())
		{
			if (transform.position.y > 9.5f)
			{
				StrechManager.ClimbOnTop();
			}
			else
			{
				animR.Play(animR.clip.name);
				animL.Play(animL.clip.name);
				afx.PlayClip("HandStep");

				DoMoving(handRight);
				DoMoving(handLeft);

				StartCoroutine(WaitTillDoneMoving());
			}
		}
	}

	public bool CanMove()
	{
		if (transform.position.y < m_CameraParent.position.y + 0.5f)
		{
			return true;
		}
		return false;
	}

	void DoMoving(Transform t)
	{
		inMotion = true;
		// The sign of localScale.z mirrors the sideways and tilt values, so one method serves both
		// the left and the right hand.
		float sign = Mathf.Sign(t.localScale.z);
		Vector3 tPos = t.position;
		// Each step lifts the hand 0.3 up and 0.1 sideways in 0.3 s, then moves it to 0.4 above
		// its start over 1 s, so one step spans 1.3 s.
		Vector3 pos1 = tPos + new Vector3(0.1f * sign, 0.3f, 0);
		Vector3 pos2 = tPos + new Vector3(0, 0.4f, 0);

		Sequence mySequence = DOTween.Sequence();

		mySequence
			.Append(t.DOMove(pos1, 0.3f, false))
			.Join(t.DORotate(new Vector3(10 * sign, -90, 4), 0.4f, RotateMode.Fast))
			.Append(t.DOMove(pos2, 1f, false))
			.Join(t.DORotate(new Vector3(-35 * sign, -90, 4), 0.4f, RotateMode.Fast));

	}
	IEnumerator WaitTillDoneMoving()
	{
		yield return new WaitForSeconds(1.4f);
		inMotion = false;
	}

}
