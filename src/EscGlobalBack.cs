// Global Return Script
// Purpose: This script should be present in all Scenes. If user presses Escape Key, he returns to Overview Scene.
// Usage: Should be placed in Scene. Doesn't require a Object as Attached Script Component.

using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using VRStandardAssets.Menu;

public class EscGlobalBack : MonoBehaviour {
	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape replaces whatever scene is open with studio.
			SceneManager.LoadScene("studio");
		}
	}
}
