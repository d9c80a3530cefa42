using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour {
	public Transform cubeA;
	public Transform cubeB;
	/// <summary>
	/// Relative targets make both cubes yoyo forever between their start and start plus (-2, 2, 0).
	/// </summary>
	void Start () {
		// Start by calling initialization
		DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

		// Simple one line animations
		cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

		// You can also set many different parameters for tweens
		DOTween.To( ()=> cubeB.position, x=> cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
	}
}
