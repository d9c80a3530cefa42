/*
 * Lets the player pick between two characters, index 0 and 1, whose models and labels are switched
 * together. Start restores the name and the choice from PlayerPrefs. EnterCloseup and LeaveCloseup
 * move the camera between a close-up point and a fixed position, and the switch buttons are shown
 * only in close-up. The choice is written back to PlayerPrefs only when the close-up is left.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class CharacterSelector : MonoBehaviour {

    public GameObject MyCam;
    public GameObject[] Character;
    public UnityEngine.UI.Image[] CharacterLabel;
    public Animator[] Controller;
    public UnityEngine.UI.Text TextSpielername;
    /// <summary>
    /// Index into Character, CharacterLabel and Controller; the switch methods set only 0 or 1, but
    /// Start takes the saved value as it is.
    /// </summary>
    public int curCharacter;
    public GameObject Buttons;
    public Transform CamCloseupPos;

    private Collider MainCollider;

    // Use this for initialization
    void Start () {

        Buttons.SetActive(false);

        MainCollider = GetComponent<Collider>();

        if (PlayerPrefs.HasKey("Playername"))
        {
            TextSpielername.text = PlayerPrefs.GetString("Playername");
        }
        else
        {
            TextSpielername.text = "Spielername";
        }

        if (PlayerPrefs.HasKey("Character"))
        {
            curCharacter = PlayerPrefs.GetInt("Character");
        }
        else
        {
            curCharacter = 0;
        }

        // Any saved value other than 0 shows the second character. The active character gets a
        // fully opaque label and the other a half-transparent one.
        if (curCharacter == 0)
        {
            Character[0].SetActive(true);
            CharacterLabel[0].color = new Color(1f, 1f, 1f, 1f);
            Character[1].SetActive(false);
            CharacterLabel[1].color = new Color(1f, 1f, 1f, 0.5f);
        }
        else
        {
            Character[0].SetActive(false);
            CharacterLabel[0].color = new Color(1f, 1f, 1f, 0.5f);
            Character[1].SetActive(true);
            CharacterLabel[1].color = new Color(1f, 1f, 1f, 1f);
        }

    }

    public void EnterCloseup()
    {
        // Turns off this object's collider for the close-up; LeaveCloseup turns it back on and
        // stops the current walk animation.
        MainCollider.enabled = false;
        Controller[curCharacter].SetBool("walk", true);
        Buttons.SetActive(true);
        MyCam.transform.position = CamCloseupPos.position;
    }

    public void LeaveCloseup()
    {
        MainCollider.enabled = true;
        Controller[curCharacter].SetBool("walk", false);
        Buttons.SetActive(false);
        MyCam.transform.position = new Vector3(20, 4, 15);
        // A switch made in close-up is saved only here, when the close-up ends.
        SetPrefs();
    }

    public void SwitchToMale()
    {
        // The guard makes a press on the already selected character do nothing; the newly shown
        // model starts walking at once.
        if (curCharacter != 0) 
        {
            Character[0].SetActive(true);
            CharacterLabel[0].color = new Color(1f, 1f, 1f, 1f);
            Controller[0].SetBool("walk", true);
            Character[1].SetActive(false);
            CharacterLabel[1].color = new Color(1f,1f, 1f, 0.5f);
            curCharacter = 0;
        }
    }

    public void SwitchToFemale()
    {
        if (curCharacter != 1) 
        {
            Character[0].SetActive(false);
            CharacterLabel[0].color = new Color(1f, 1f, 1f, 0.5f);
            Character[1].SetActive(true);
            CharacterLabel[1].color = new Color(1f, 1f, 1f, 1f);
            Controller[1].SetBool("walk", true);
            curCharacter = 1;
        }
    }

    public void LoadSettingsScene()
    {
        SceneManager.LoadScene("settings");
    }

    public void SetPrefs()
    {
        PlayerPrefs.SetInt("Character", curCharacter);
        print(curCharacter);
    }
}
