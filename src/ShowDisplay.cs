/*
 * Keeps one panel of Display visible at a time by hiding every panel before activating the chosen
 * one. Both methods check the isOnline flag of NetworkCheck on the _MAIN object and fall back to
 * panel 0 when it is false.
 */
using UnityEngine;
using System;

public class ShowDisplay : MonoBehaviour
{

    public GameObject[] Display;
    public int DisplayID;
    
    public void ShowDisplayByID(int id)
    {
        DateTime currTime = System.DateTime.Now;

        // Every call hides all panels first, so when calls nest, only the panel activated last
        // stays visible.
        for (int i = 0; i < Display.Length; i++)
        {
            Display[i].SetActive(false);
        }
        // Panel 0 is date dependent: after each cutoff date it redirects to a later panel (2, then
        // 5), and the redirected panel alone stays shown.
        if (id == 0)
        {
            if (currTime > new DateTime(2017, 8, 20))
            {
                ShowDisplayByID(2);

                if (currTime > new DateTime(2017, 9, 25))
                    ShowDisplayByID(5);

                return;
            }
        }

        if(id == 1)
        {
            if(GameObject.Find("_MAIN").GetComponent<NetworkCheck>().isOnline == true)
            {
                // Panel 1 itself is never activated here; when online, the panel at DisplayID is
                // shown instead.
                Display[DisplayID].SetActive(true);
            } else
            {
                ShowDisplayByID(0);
            }
            
        } else
        {
            Display[id].SetActive(true);
        }
    }

    public void ShowDisplayScreen()
    {
        for (int i = 0; i < Display.Length; i++)
        {
            Display[i].SetActive(false);
        }

        if(DisplayID == 2)
        {
            if(GameObject.Find("_MAIN").GetComponent<NetworkCheck>().isOnline == true)
            {
                Display[DisplayID].SetActive(true);
            } else
            {
                // This offline fallback shows panel 0 directly, without going through the date
                // redirect in ShowDisplayByID.
                Display[0].SetActive(true);
            }
            
        } else
        {
            Display[DisplayID].SetActive(true);
        }
    }
}
