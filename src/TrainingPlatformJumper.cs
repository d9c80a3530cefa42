/*
 * Moves the player onto a chosen platform by tweening the body and both feet there with DOTween,
 * and sets how close each platform must be to get reach. JumpAhead switches the LimbsManager to
 * platform mode, ends beam walking, and then jumps. Before the jump it resets every listed
 * platform's reach radius. The side the platform lies on picks the foot yaw and which foot takes
 * which offset.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using VRStandardAssets.Examples;
using VRStandardAssets.Utils;
using System.Collections.Generic;

public class TrainingPlatformJumper : MonoBehaviour {

    private bool onThePlatform;
    private bool jumping;
    /// <summary>
    /// Selectors whose ReachRadius UnLimitAll resets to 5 before each jump.
    /// </summary>
    public List<VRStandardAssets.Examples.Selector> platforms=new List<Selector>();
    public Transform RightFoot;
    public Transform LeftFoot;
    public float SlidingDownSpeed = 2f;//The speed of sliding during the jump 2f gives a nice, relaxing jump
    private float totalSlide;
    private VRCameraFade Fade;
    private AudioSource source;
    private AudioFX afx;
    private LimbsManager lm;
    // Use this for initialization
    void Start()
    {
        // JumpAhead uses lm and afx, so Start must run before any jump.
        lm = GetComponent<LimbsManager>();
        afx = GetComponent<AudioFX>();

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void JumpAhead(Transform Platform)
    {
        lm.SetMode("platforms");
        GetComponent<BeamWalker>().FinishWalking();
        // This must come before the target platform is shrunk below. Otherwise, when that platform
        // is in the list, its 0.01 radius would be overwritten with 5.
        UnLimitAll();
        Platform.gameObject.GetComponent<Selector>().ReachRadius = 0.01f;

        Vector3 target = new Vector3(0, 1.6f, 0);
        Vector3 rightFootLow = new Vector3(0, -0.1f, 0.3f);
        // Each side has a low and a high foot offset: a platform whose rotation.x is positive takes
        // the low right and high left pair, any other the high right and low left pair.
        Vector3 rightFootHigh = new Vector3(0, 0.12f, 0.3f);
        Vector3 leftFootLow = new Vector3(0, -0.05f, -0.2f);
        Vector3 leftFootHigh = new Vector3(0, 0.1f, -0.2f);

        // The body lands 1.6 units above the platform's pivot in a single 0.15 second hop of power
        // 0.1. The landing sound starts 0.2 seconds later, just after this tween ends.
        transform.DOJump(Platform.position + target, 0.1f, 1, 0.15f, false);
        afx.PlayClipDelayed("LandOnPlatform", 0.2f);

        // The foot yaw is -90 when the platform's x is at or left of the player's x, and 90
        // otherwise. For example, a platform at x=3 with the player at x=1 gives 90.
        float SignCorrect = -90;

        if (Platform.position.x > this.transform.position.x)
        {
            SignCorrect *= -1;
        }

        
        if(SignCorrect<0)
        {
            // Platform.rotation is a Quaternion, so this tests the sign of its x component, not an
            // Euler angle.
            if (Platform.rotation.x > 0)
            {
                RightFoot.DOJump(Platform.position + rightFootLow, 0.7f, 1, 0.4f);
                LeftFoot.DOJump(Platform.position + leftFootHigh, 0.7f, 1, 0.4f);
                RightFoot.DORotate(new Vector3(0, SignCorrect, -20), 0.2f);
                LeftFoot.DORotate(new Vector3(0, SignCorrect, -20), 0.2f);
            }
            else
            {
                RightFoot.DOJump(Platform.position + rightFootHigh, 0.7f, 1, 0.4f);
                LeftFoot.DOJump(Platform.position + leftFootLow, 0.7f, 1, 0.4f);
                RightFoot.DORotate(new Vector3(0, SignCorrect, 20), 0.2f);
                LeftFoot.DORotate(new Vector3(0, SignCorrect, 20), 0.2f);
            }
        }
        else
        {
            // On this side the feet swap offsets: the left foot takes the right-foot offsets and
            // the right foot takes the left ones.
            if (Platform.rotation.x > 0)
            {
                LeftFoot.DOJump(Platform.position + rightFootLow, 0.7f, 1, 0.4f);
                RightFoot.DOJump(Platform.position + leftFootHigh, 0.7f, 1, 0.4f);
                RightFoot.DORotate(new Vector3(0, SignCorrect, 20), 0.2f);
                LeftFoot.DORotate(new Vector3(0, SignCorrect, 20), 0.2f);
            }
            else
            {
                LeftFoot.DOJump(Platform.position + rightFootHigh, 0.7f, 1, 0.4f);
                RightFoot.DOJump(Platform.position + leftFootLow, 0.7f, 1, 0.4f);
                RightFoot.DORotate(new Vector3(0, SignCorrect, -20), 0.2f);
                LeftFoot.DORotate(new Vector3(0, SignCorrect, -20), 0.2f);
            }
        }
       
        // totalSlide is cleared for each new jump.
        totalSlide = 0;

    }

    public void UnLimitAll()
    {
        foreach(Selector s in platforms)
        {
            s.ReachRadius = 5;
        }
    }
}
