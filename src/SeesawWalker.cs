using UnityEngine;

/// <summary>
/// Holds the head roll that GetRollin measures on the seesaw.
/// </summary>
public class SeesawWalker : MonoBehaviour {

	[HideInInspector]
	public float roll;
}
