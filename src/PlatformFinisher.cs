using UnityEngine;

/// <summary>
/// Marks the tower's Bumper; StrechManager looks it up and calls nothing on it.
/// </summary>
public class PlatformFinisher : MonoBehaviour {
}
