/*
 * Compares a fixed public test date with the first of three private block dates in Start and
 * prints one of two messages.
 */
using UnityEngine;
using System;

public class CheckDate : MonoBehaviour {

    public DateTime TestDate = new DateTime(2017, 5, 16);

    private DateTime blockDateOne = new DateTime(2017, 5, 15);
    private DateTime blockDateTwo = new DateTime(2017, 5, 20);
    private DateTime blockDateThree = new DateTime(2017, 5, 25);


    // Use this for initialization
    void Start () {

        if (TestDate < blockDateOne)
        {
            print("Hello");
        }
        else
        {
            print("beep");
        }
    }
}
