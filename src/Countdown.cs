/*
 * Runs a start-of-level countdown. On start it hides the progress bar and burger timer and
 * disables the listed Selectors. Each frame it lowers time, shows the whole seconds left on
 * Counter while shrinking the text, and calls EndTimer at zero. EndTimer undoes the start state,
 * starts whichever game timers the scene has, and hides the overlay and this object, so the
 * countdown runs once per scene load.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using VRStandardAssets.Menu;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using VRStandardAssets.Examples;

public class Countdown : MonoBehaviour {

	public GameObject CountdownOverlay;
	public GameObject VRCameraUI;
	public GameObject Counter;

	public float time = 5.0f;

	RectTransform rectt;
	Text text;

	float currentFloor;
	bool stopped = false;

	public List<Selector> InteractiveItemsInThisScene = new List<Selector>();
	GameObject Progressbar;
	GameObject GameTimer;
	GameObject BurgerTimer;

	Scene scene;

	void Start()
	{
		scene = SceneManager.GetActiveScene();

		rectt = Counter.GetComponent<RectTransform>();
		text = Counter.GetComponent<Text>();
		text.text = time.ToString();
		//shifts initial displayed number to be equal to int of initial time
		time += 1;
		currentFloor = time - 1;

		Progressbar = GameObject.Find("Progressbar");
		if (Progressbar != null)
		{
			Progressbar.SetActive(false);
		}

		DisableInteractiveItems();

		GameTimer = GameObject.Find("GameTimer");
		BurgerTimer = GameObject.Find("GameTimeCountdown");

		if (BurgerTimer != null)
		{
			BurgerTimer.SetActive(false);
		}
	}

	void Update()
	{
		if (!stopped)
		{
			//countdown timer
			time -= Time.deltaTime;

			if (Mathf.Floor(time) < currentFloor)
			{
				if (Mathf.Floor(time) == 0)
				{
					EndTimer();
				}
				else
				{
					currentFloor = Mathf.Floor(time);
					text.text = currentFloor.ToString();
					// Each new number restarts at scale 0.01, and the line below shrinks it by a
					// third of that per second.
					rectt.localScale = new Vector3(0.01f, 0.01f, 0.01f);
				}
			}

			rectt.localScale -= new Vector3(0.01f, 0.01f, 0.01f) * Time.deltaTime / 3;

		}
	}

	public void EndTimer()
	{
		stopped = true;

		VRCameraUI.SetActive(true);
		if (Progressbar != null)
		{
			Progressbar.SetActive(true);

		}

		EnableInteractiveItems();

		//when scene is evaluation
		if (GameTimer)
		{
			GameTimer.GetComponent<GameTimer>().StartTimer();
		}

		if (BurgerTimer != null)
		{
			BurgerTimer.SetActive(true);
			BurgerTimer.GetComponent<BurgerTimer>().running = true;
		}

		PlayerPrefs.SetString("JustDied", "false");

		CountdownOverlay.SetActive(false);
		this.gameObject.SetActive(false);
		if (scene.name == "level_tower") {
			GameObject.Find ("StrechManager").GetComponent<StrechManager>().started = true;
		}
	}

	void DisableInteractiveItems()
	{
		foreach (Selector selector in InteractiveItemsInThisScene)
		{
			selector.enabled = false;
		}
	}

	void EnableInteractiveItems()
	{
		foreach (Selector selector in InteractiveItemsInThisScene)
		{
			selector.enabled = true;
			selector.WakeUp();
		}
	}
}
