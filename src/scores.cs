using UnityEngine;

/// <summary>
/// Keeps the player's time of each level in PlayerPrefs, under "Time" and the level number.
/// </summary>
public class scores : MonoBehaviour {

	public void SaveTimeToDB(int level){
		// A scene without a GameTimer, such as the studio, stores 0.
		GameObject gt = GameObject.Find("GameTimer");
		PlayerPrefs.SetFloat("Time" + level, gt ? gt.GetComponent<GameTimer>().timer : 0);
	}
}
