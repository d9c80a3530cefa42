/*
 * Handles gaze events and menu actions for a UI button. Hovering swaps the button's normal colour
 * for hoverColor and leaving restores it, and the action methods reset the progress bar of the
 * Selector on the same GameObject. Start caches the Button, its colours, a Countdown on the parent
 * and that Selector, so the handlers rely on Start having run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonSelector : MonoBehaviour
{

    private Countdown countdown;
    public Color hoverColor;
    private Button button;

    private Color defaultColor;
    private ColorBlock cb;

    private VRStandardAssets.Examples.Selector selector;


    void Start()
    {

        button = this.gameObject.GetComponent<Button>();

        // ColorBlock is a struct, so cb is a copy; the handlers edit it and assign it back to
        // button.colors for the change to show.
        cb = button.colors;
        defaultColor = cb.normalColor;

        countdown = this.transform.parent.gameObject.GetComponent<Countdown>();
        selector = this.gameObject.GetComponent<VRStandardAssets.Examples.Selector>();

    }

    private void Update(){
    }

    public void HandleOver(){
        cb.normalColor = hoverColor;
        button.colors = cb;
    }

    public void HandleOut(){
        cb.normalColor = defaultColor;
        button.colors = cb;
        selector.ResetBar();
    }

    public void GoToMainMenu(){
        SceneManager.LoadScene("studio");
        PlayerPrefs.SetString("JustDied", "false");
        selector.ResetBar();
    }

    public void NextLevel(){
        selector.ResetBar();
    }

    public void PreviousLevel(){
        selector.ResetBar();
    }

    public void SkipCountDown(){
       // The parent may have no Countdown, in which case only the bar is reset.
       if (countdown){
            countdown.EndTimer();
       } 
        selector.ResetBar(); 
    }

    public void RestartLevel(){
        PlayerPrefs.SetString("Restarted", "true");
        Application.LoadLevel(Application.loadedLevel);
    }

    public void ResetBar(){
        selector.ResetBar();
    }

}
