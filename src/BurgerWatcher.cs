/*
 * Each frame, once the camera comes within 1 unit, it adds time to the timer, spawns the next
 * burger and destroys this one.
 */
using UnityEngine;

public class BurgerWatcher : MonoBehaviour {
	
	public BurgerSpawner BurgerSpawner;
	public BurgerTimer BurgerTimer;
	private Transform cam;
	float eatDist = 1f;

	void Start () {
		cam = GameObject.Find("cam").GetComponent<Transform>();
	}
	
	void Update () {
		float dist = Vector3.Distance(cam.position,this.transform.position);
		if(dist < eatDist){Eaten();}
	}

	void Eaten(){
		BurgerTimer.BurgerEaten();
		BurgerSpawner.SpawnBurger();
		Destroy(this.gameObject);
	}
	
}
