/*
 * Loads the scene named in SceneName one second after GoToScene; when requiresNetwork is set, it
 * does so only while the NetworkCheck on _MAIN reports online, and otherwise does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour {

    public string SceneName;
    public bool requiresNetwork;
	
	public void GoToScene()
    {
        if (!requiresNetwork)
        {
            Invoke("LoadNewScene", 1.0f);
        }
        else if (GameObject.Find("_MAIN").GetComponent<NetworkCheck>().isOnline == true)
        {
            Invoke("LoadNewScene", 1.0f);
        }
    }

    void LoadNewScene()
    {
        SceneManager.LoadScene(SceneName);
    }


}
