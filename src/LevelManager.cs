/*
 * Keeps a fixed level order. On NextLevel it loads the level after the current scene, wrapping
 * from level_tower back to level_platform. It also writes a display name for the current scene
 * into a SceneName text, if one exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
	Scene scene;
	string currentSceneName;
	List<string> levels = new List<string>() { "level_platform", "level_rings", "level_seesaw", "level_tower" };

	void Start ()
	{
		scene = SceneManager.GetActiveScene();
		currentSceneName = scene.name;

		if (GameObject.Find ("SceneName")) {
			GameObject.Find ("SceneName").GetComponent<Text> ().text = SceneName (currentSceneName);
		}
	}

	void Update()
	{
		
	}

	public void NextLevel()
	{
		for (int i = 0; i < levels.Count; i++)
		{
			if (currentSceneName == levels[i])
			{
				LoadNextLevel(i);
			}
		}
	}

	void LoadNextLevel(int i)
	{
		i++;
		// Wraps after the last entry. A scene not in levels never reaches this point, so NextLevel
		// then does nothing.
		if (i == levels.Count)
		{
			i = 0;
		}
		SceneManager.LoadScene(levels[i], LoadSceneMode.Single);
	}

	string SceneName(string name)
	{
		switch (name)
		{
		case "level_platform":
			return "Platforms";

		case "level_rings":
			return "Rings";

		case "level_seesaw":
			return "Seesaw";

		case "level_tower":
			return "Tower";

		default:
			return string.Empty;
		}

	}

}
