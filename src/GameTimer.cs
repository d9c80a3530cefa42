using UnityEngine;

/// <summary>
/// Adds scaled frame time only while running. StopTimer keeps the total, and ResetTimer zeroes it
/// and stops.
/// </summary>
public class GameTimer : MonoBehaviour {

	[HideInInspector]
	public float timer;

	bool running = false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if(running) {
			timer += Time.deltaTime;
		}
		
	}

	public void StartTimer()
	{
		running = true;
	}

	public void StopTimer()
	{
		running = false;
	}

	public void ResetTimer()
	{
		timer = 0;
		running = false;

	}
}
