using UnityEngine;
using VRStandardAssets.Examples;

/// <summary>
/// Holds the head roll of a walk along the beam. The jumpers end the walk before they jump.
/// </summary>
public class BeamWalker : MonoBehaviour {

	public Selector Beam;
	[HideInInspector]
	public float roll;

	public void FinishWalking(){
		roll = 0;
	}

	// Levels without a beam leave Beam unset.
	public void UnLimitSelector(){
		if(Beam){
			Beam.ReachRadius = 3;
		}
	}
}
