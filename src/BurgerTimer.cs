/*
 * Counts down a whole-second display while running, adds time for each eaten burger, and reloads
 * the current level 0.7 seconds after the floor reaches zero. Below 10 seconds the counter snaps
 * to scale 0.01 on each new second, then shrinks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BurgerTimer : MonoBehaviour {
	public GameObject Counter;
	[HideInInspector]
	public float timer;
	public float initalTime = 16;
	public float initalBurgerIncrement = 3;
	[HideInInspector]
	public bool running;
	private RectTransform rectt;
	private Text text;
	private float currentFloor;
	private AudioFX afx;

	void Start () {
		timer = initalTime;
		rectt = Counter.GetComponent<RectTransform>();
		text = Counter.GetComponent<Text>();
		text.text = timer.ToString();
		currentFloor = timer;
		afx = GameObject.Find("cam").GetComponent<AudioFX>();
	}
	
	void Update () {
		if(running == true){
			DisplayTime();
		}
	}

	public void DisplayTime(){
		timer -= Time.deltaTime;
		// The text changes only when the floored value drops below the last one shown, so going
		// from 15.02 to 14.99 shows 14.
		if(Mathf.Floor(timer) < currentFloor){
			if(Mathf.Floor(timer) == 0){
				EndTimer();
			}
			else{
				currentFloor = Mathf.Floor(timer);
				text.text = currentFloor.ToString();
				if(timer < 10){
					rectt.localScale = new Vector3(0.01f, 0.01f, 0.01f);
					afx.PlayClip("TimerLow");
				}
			}
		}
		if(timer < 10){
			rectt.localScale -= new Vector3(0.01f, 0.01f, 0.01f) * Time.deltaTime / 3;
		}
		// Plays the warning once, on the frame where subtracting one more deltaTime would take the
		// timer from above 10 to 10 or less.
		if((timer > 10) && (timer - Time.deltaTime <= 10)){
			afx.PlayClip("TimerLow");
		}
	}
	public void StartTimer(){
		running = true;
	}
	public void StopTimer(){
		running = false;
	}
	public void ResetTimer(){
		timer = 0;
		running = false;
	}

	public void BurgerEaten(){
		afx.PlayClip("BurgerEaten");
		timer += initalBurgerIncrement;
		currentFloor = Mathf.Floor(timer);
		text.text = currentFloor.ToString();
	}

	public void EndTimer(){
		Die();
	}

	void Die(){
		StartCoroutine(ReloadLevel());
	}

	IEnumerator ReloadLevel(){
		yield return new WaitForSeconds(0.7f);
		Application.LoadLevel(Application.loadedLevel);
	}
}
