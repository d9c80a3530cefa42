/*
 * Hides the spawn markers and creates one burger at start. Each SpawnBurger call places a new
 * burger at a random marker other than the last one used.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BurgerSpawner : MonoBehaviour {

	public List<Transform> SpawnPositions = new List<Transform>();
	public GameObject Burger;
	private int lastSpawnedIndex;

	void Start () {
		foreach(Transform t in SpawnPositions){
			t.gameObject.SetActive(false);
		}
		SpawnBurger();
	}
	
	void Update () {
	
	}

	public void SpawnBurger(){
		Instantiate(Burger,RandomSpawnPos(),Quaternion.identity);
	}

	Vector3 RandomSpawnPos(){
		System.Random r = new System.Random();
		int i = r.Next(SpawnPositions.Count);
		// lastSpawnedIndex starts at 0, so the first burger also avoids marker 0. With a single
		// marker the loop is skipped.
		while(i == lastSpawnedIndex && SpawnPositions.Count > 1){
			i = r.Next(SpawnPositions.Count);
		}
		lastSpawnedIndex = i;
		return SpawnPositions[i].position;
	}
	
}
