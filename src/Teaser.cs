using UnityEngine;
using VRStandardAssets.Examples;

/// <summary>
/// One clip of the catalogue, created by VideoLoaderPlayer, which sets count to its index.
/// </summary>
public class Teaser : MonoBehaviour {

	[HideInInspector]
	public int count;

	void Start () {
		// Created at run time, so no scene can wire the selector: selecting the teaser moves the
		// catalogue it is parented to onto it.
		GetComponent<Selector>().OnSelected.AddListener(() => transform.parent.GetComponent<VideoLoaderPlayer>().MoveByGaze(count));
	}
}
