/*
 * Moves this body onto a chosen bar with a DOTween jump and switches the limbs to bar mode. On the
 * first landing, while onBar is false, both hands then jump to either side of the bar. Later jumps
 * move only the body.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using VRStandardAssets.Examples;

public class BarJumper : MonoBehaviour {

	public Transform RightHand;
	public Transform LeftHand;
	public float jumpTime = 0.1f;
	private LimbsManager lm;
	private AudioFX afx;
	public bool onBar;
	public List<Transform> Bars = new List<Transform>();
	private Transform target;

	void Start () {
		lm = GetComponent<LimbsManager>();
		afx = GetComponent<AudioFX>();
	}
	
	void Update () {
	
	}

	public void JumpOn(Transform t){
		lm.SetMode("bars");
		GetComponent<BeamWalker>().FinishWalking();
		target = t;
		Vector3 offset = new Vector3(0, -0.6f, -0.5f);

		if(onBar){ transform.DOJump(t.position+offset, 0.3f, 1, jumpTime);}
		else{
			transform.DOJump(t.position+offset, 0.3f, 1, jumpTime).OnComplete(JumpHands);
		}

		UnLimitSelectors();

		// Every bar's reach is reset to 3 first, so after this line only the current bar keeps the
		// narrow 0.1 reach.
		t.gameObject.GetComponent<Selector>().ReachRadius = 0.1f;
		afx.PlayClip("Jump");
	}

	void JumpHands(){
		Vector3 rightHandOffset = new Vector3(0.3f, 0.09f, 0f);
		Vector3 leftHandOffset = new Vector3(-0.3f, 0.09f, 0f);
		RightHand.DOJump(target.position + rightHandOffset, 0.3f, 1, jumpTime);
		LeftHand.DOJump(target.position + leftHandOffset, 0.3f, 1, jumpTime);
		// Set only after the hands land, and nothing here resets it.
		onBar = true;
	}

	public void UnLimitSelectors(){
		foreach(Transform t in Bars){
			t.gameObject.GetComponent<Selector>().ReachRadius = 3;
		}
	}
}
