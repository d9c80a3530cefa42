using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour {
	public Transform target;
	/// <summary>
	/// The sequence lasts 2 seconds, so the relative X move spans both steps. With 4 yoyo loops it
	/// ends back at the start.
	/// </summary>
	void Start () {
		//create a new tween sequence
		Sequence s = DOTween.Sequence();

		//This will move the cube up normally
		s.Append(target.DOMoveY(2, 1f));

		//this will rotate the cube while it moves up
		s.Join(target.DORotate(new Vector3(0, 135, 0), 1f));

		//this will scale the cube down on the Y axis
		s.Append(target.DOScaleY(0.2f, 1f));

		//this moves it 4 units along X from its position, over the whole sequence
		s.Insert(0, target.DOMoveX(4, s.Duration()).SetRelative());

		//most tween types have loops and set loops. LoopType.Yoyo in this case is ping-ponging between start and end value
		s.SetLoops(4, LoopType.Yoyo);
	}
}
