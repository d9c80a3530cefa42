/*
 * Moves a player body between hand rings hung on a row of cylinders. JumpToRings decides which
 * hand goes to a chosen cylinder and tracks each hand's cylinder index, and MoveRing animates that
 * hand with a DOTween sequence. While LimbsManager's mode is "rings", Update pulls the Rigidbody
 * toward a point below and beside the rings.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using VRStandardAssets.Examples;

public class RingJumper : MonoBehaviour
{
    public Transform RightRing;
    public Transform LeftRing;
	[HideInInspector]
	public bool hanging;

	private LimbsManager lm;
    public List<Transform> Cyllinders = new List<Transform>();

    private int rCylNum;
    private int lCylNum;

    float direction = 1;

	private Rigidbody rb;
	private AudioFX afx;

	void Start()
	{
        lm = GetComponent<LimbsManager>();
		rb = GetComponent<Rigidbody>();
		afx = GetComponent<AudioFX>();
	}

	void Update(){
        if (lm.mode == "rings"){
            TranslateCamera();
        }
	}

    void TranslateCamera()
    {
        float avgRings = (RightRing.position.z + LeftRing.position.z)/2;
        float hangingHeight = (RightRing.position.y + LeftRing.position.y)/2 - 0.8f;
        float camPosX = (RightRing.position.x) - 0.5f;
        Vector3 CamWantedPos = new Vector3(camPosX, hangingHeight, avgRings);

        // Acceleration grows with distance and ignores mass: being 0.2 below the target gives 6
        // upward.
        rb.AddForce((CamWantedPos - transform.position)*30, ForceMode.Acceleration);
    }
 
    public void JumpToRings(Transform cyl)
    {
        int num = Cyllinders.IndexOf(cyl);

        if (lm.mode != "rings"){
            lm.OnlyRings();
            Transform r_t; 
            Transform l_t; 

            // First grab: cylinder 2 puts the right ring on 2 and the left on 1, while index 0 or
            // 4 puts the left ring on the chosen cylinder and the right on the next one.
            if (num != 0 && num != 4){
                r_t = cyl;
                l_t = Cyllinders[num-1];

                rCylNum = num;
                lCylNum = num-1;
            }
            else{
                l_t = cyl;
                r_t = Cyllinders[num+1];

                rCylNum = num + 1;
                lCylNum = num;
            }

            RightRing.DORotate(new Vector3(180, 90, 180), 0.1f);
            LeftRing.DORotate(new Vector3(180, 90, 180), 0.1f);

            RightRing.DOJump(r_t.position, 0.3f, 1, 0.1f);
            LeftRing.DOJump(l_t.position, 0.3f, 1, 0.1f);

            afx.PlayClip("GrabForRing");
            lm.SetMode("rings");
            return;
        }
        else if (num > rCylNum){
            MoveRing(RightRing, cyl);
            rCylNum = num;
            direction = 1;
        }else if (num < lCylNum){
            MoveRing(LeftRing, cyl);
            lCylNum = num;
            direction = -1;
        }
        else if (num < rCylNum && num > lCylNum){
            if (direction > 0){
                MoveRing(LeftRing, cyl);
                lCylNum = num;
            }else{
                MoveRing(RightRing, cyl);          
                rCylNum = num;
            }
        }
    }

	void MoveRing(Transform Hand, Transform destination)
	{
        Vector3 initPos = Hand.position;
        Vector3 sideOffset = new Vector3(-0.28f, -0.01f, 0.07f);

        Vector3 closeUp = initPos + sideOffset;

        Vector3 destPos = destination.position + new Vector3(0, -0.1f, 0) + sideOffset;

        Vector3 hangingPos = destPos - sideOffset + new Vector3(0, 0, 0.05f);

        // Side-step out, travel to 0.1 below the target, then shift back in and 0.05 along z, for
        // 0.4 s in total; JumpToRings updates its indices before the sequence finishes.
        Sequence s = DOTween.Sequence();
        s.Append(Hand.DOMove(closeUp, 0.1f, false));
        s.Append(Hand.DOMove(destPos, .2f));
		s.Append(Hand.DOMove(hangingPos, 0.1f));
        afx.PlayClip("GrabForRing");
	}

    public void LimitSelectors(){
        foreach(Transform t in Cyllinders){
            // Shorter reach on every cylinder's Selector; UnLimitSelectors restores 3.
            t.gameObject.GetComponent<Selector>().ReachRadius = 1.8f;
        }
    }

    public void UnLimitSelectors(){
        foreach(Transform t in Cyllinders){
            t.gameObject.GetComponent<Selector>().ReachRadius = 3f;
        }
    }
}
