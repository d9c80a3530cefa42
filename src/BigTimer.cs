/*
 * Each frame, shows the timer value of the scene object named GameTimer in this object's Text, to
 * two decimals.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BigTimer : MonoBehaviour
{
    GameTimer gt;
    Text text;
    bool running = true;

    private void Start()
    {
        gt = GameObject.Find("GameTimer").GetComponent<GameTimer>();
        text = GetComponent<Text>();

    }

    private void Update()
    {
        if(running)
        {
            UpdateTimer();
        }
    }

    void UpdateTimer()
    {
        // The "00.00" format pads to two whole digits, so 5.3 shows as 05.30.
        text.text = gt.timer.ToString("00.00");
    }
}
