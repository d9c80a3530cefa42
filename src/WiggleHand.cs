/*
 * Plays the "wall-pass" animation slowly and reverses its direction at random intervals by
 * flipping the sign of its speed.
 */
using UnityEngine;
using System.Collections;

public class WiggleHand : MonoBehaviour {

    private Animation anim;
    private float timer;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animation>();
        anim["wall-pass"].speed = 0.2f;
        anim.Play();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // A new random threshold is drawn every frame, so the flip interval varies around 0.5 to
        // 1.9 seconds.
        if (timer > Random.Range(.5f, 1.9f))
        {
            anim["wall-pass"].speed *= -1;
            anim.Play();
            timer = 0;
        }
    }

    IEnumerator WaitAndSwitch()
    {
        yield return new WaitForSeconds(0.2f);
        anim["wall-pass"].speed *= -1;
    }
}
