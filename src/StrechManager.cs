/*
 * Runs a climbing level. Once started is set, pitching the head fast enough makes the player jump
 * up the wall, and afterwards they slide down faster and faster until the next jump. A strength
 * bar refills when hands and feet are close together and drains when stretched. An empty bar or
 * too fast a slide calls Die, which fades out, drops the player and reloads the level, while
 * rising above 10.5 ends climbing through ClimbOnTop.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class StrechManager : MonoBehaviour {

    public Transform m_CameraParent;
    public GameObject Camera;

    public Transform LeftHand;
    public Transform RightHand;
    public Transform LeftFoot;
    public Transform RightFoot;
    public GameObject ProgressBarParent;
    public UnityEngine.UI.Image Progress;

    [HideInInspector]
    public bool climbing;
    public bool ontop;

    private Transform Limbs;
    private Transform CameraTransform;
    private Transform handRightFinisher;
    private GameObject FinishLimbs;
    private GameObject FinishScreen;

    public float DecrementSpeed = 2.0f;
    public float IncrementSpeed = 1.0f;

    private VRStandardAssets.Utils.VRCameraFade Fade;
    private bool dead = false;

    private UnityEngine.UI.Image StaerkeImage;

    private AudioSource source;
    private AudioFX afx;

    private PlatformFinisher pf;

    /// <summary>
    /// Objects are looked up by name here, before Start deactivates FinishLimbs, because
    /// GameObject.Find only returns active objects.
    /// </summary>
    void Awake()
    {
        Limbs = GameObject.Find("limbs").GetComponent<Transform>();
        FinishLimbs = GameObject.Find("FinishLimbs");
        CameraTransform = Camera.GetComponent<Transform>();
        handRightFinisher = GameObject.Find("handRightFinisher").GetComponent<Transform>();
        FinishScreen = GameObject.Find("FinishScreen");
        source = GameObject.Find("cam").GetComponent<AudioSource>();
        afx = GameObject.Find("cam").GetComponent<AudioFX>();
        pf = GameObject.Find("Bumper").GetComponent<PlatformFinisher>();
    }

    // Use this for initialization
    void Start()
    {
        Fade = this.Camera.GetComponent<VRStandardAssets.Utils.VRCameraFade>();
        StaerkeImage = ProgressBarParent.GetComponent<UnityEngine.UI.Image>();

        ProgressBarParent.GetComponent<CanvasRenderer>().SetAlpha(0.1f);
        Progress.GetComponent<CanvasRenderer>().SetAlpha(0.0f);

        FinishLimbs.SetActive(false);
        climbing = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (climbing)
        {
            if (started)
            {
                WatchHeadRotation();
            }
            if (onwall)
            {
                SlideDown();
            }

            if (m_CameraParent.position.y > 10.5f)
            {
                ClimbOnTop();
            }

            // A normal result from Streched leaves the bar unchanged.
            if (Streched() == "recovery")
            {
                IncrementBar();
            }
            else if (Streched() == "streched")
            {
                DecrementBar();
            }

            // The bar is shown while it is not full and fades out once it refills.
            if (Progress.fillAmount < 1f)
            {
                ShowBar();
            }
            else
            {
                HideBar();
            }

        }
        if (ontop)
        {


        }
    }

    private void IncrementBar()
    {
        if (Progress.fillAmount < 1f)
        {
            // Default rates fill 0.3 per second and drain 0.6 per second, so a full bar empties in
            // about 1.7 seconds of stretching.
            Progress.fillAmount += (0.3f * IncrementSpeed * Time.deltaTime);
        }
    }

    private void DecrementBar()
    {
        if (Progress.fillAmount > 0f)
        {
            Progress.fillAmount -= (0.3f * DecrementSpeed * Time.deltaTime);
        }

        // The dead flag keeps Die from running again, since Update keeps calling this while the
        // bar stays empty.
        if (Progress.fillAmount <= 0f && dead == false)
        {
            Die();
        }
    }

    private void ShowBar()
    {
        Progress.CrossFadeAlpha(1f, 0.1f, false);
        StaerkeImage.CrossFadeAlpha(1f, 0.1f, false);
    }

    private void HideBar()
    {
        Progress.CrossFadeAlpha(0f, 0.1f, false);
        StaerkeImage.CrossFadeAlpha(0.1f, 0.1f, false);
    }

    private void Die()
    {
        // The rig drops to ground height over the same 0.7 seconds as the fade, JustDied is saved
        // as true, and then the coroutine reloads the current level.
        dead = true;

        Fade.FadeOut(0.7f, true);
        afx.PlayClip("FallOffTower");
        afx.PlayClipDelayed("FallingDown", 0.4f);

        Vector3 pos = new Vector3(m_CameraParent.position.x, 0, m_CameraParent.position.z);
        m_CameraParent.DOMove(pos, 0.7f, false);
        PlayerPrefs.SetString("JustDied", "true");

        StartCoroutine(ReloadLevel());
    }

    IEnumerator ReloadLevel()
    {
        yield return new WaitForSeconds(0.7f);
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Compares the higher hand with the lower foot: a spread above 2 counts as stretched, below
    /// 1.6 as recovery, and anything between as normal. For example, a hand at 3.5 and a foot at
    /// 1.7 give 1.8, which is normal.
    /// </summary>
    string Streched()
    {
        float high = Mathf.Max(RightHand.transform.position.y, LeftHand.transform.position.y);
        float low = Mathf.Min(RightFoot.transform.position.y, LeftFoot.transform.position.y);
        float diff = high - low;

        if (diff > 2.0f)
        {
            return "streched";
        }
        else if (diff < 1.6)
        {
            return "recovery";
        }
        else
        {
            return "normal";
        }
    }

    /// <summary>
    /// Places the rig three quarters of the way from the lowest foot to the highest hand, so a foot
    /// at 1 and a hand at 3 give 2.5.
    /// </summary>
    void ClimbUp()
    {
        Vector3 pos = new Vector3(0, m_CameraParent.position.y, 0);
        float high = Mathf.Max(LeftHand.transform.position.y, RightHand.transform.position.y);
        float low = Mathf.Min(LeftFoot.transform.position.y, RightFoot.transform.position.y);
        pos.y = 0.75f * (high - low) + low;

        m_CameraParent.position = new Vector3(m_CameraParent.position.x, pos.y, m_CameraParent.position.z);
    }

    void JumpUp(float dist)
    {
        // Jumps the rig and the limbs up by the same distance, sets onwall so that SlideDown runs,
        // and resets slideSpeed so the slide starts from rest.
        Vector3 newPos = m_CameraParent.position + (new Vector3(0f, dist, 0f));

        m_CameraParent.DOJump(newPos, 0.7f, 1, 0.3f, false);
        Limbs.DOJump(Limbs.position + new Vector3(0, dist, 0), 0.7f, 1, 0.3f, false);
        afx.PlayClip("Jump");
        onwall = true;
        slideSpeed = 0;

    }

    /// <summary>
    /// Nod detection state: sumY and sumT collect pitch change and time over one window, and prevY
    /// holds the last pitch.
    /// </summary>
    float sumT = 0;
    float sumY = 0;
    float prevY;
    float startY;
    float finishY;

    private float slideSpeed;

    bool onwall = false;

    [HideInInspector]
    public bool started;

    /// <summary>
    /// Adds up frame-to-frame pitch changes over windows of 0.3 seconds. If the sum exceeds 200,
    /// the rig jumps sumY / 300, so a sum of 240 gives 0.8. Reset then starts a new window.
    /// </summary>
    void WatchHeadRotation()
    {
        float nodThreshold = 200;

        if (sumT < 0.3f)
        {
            sumY += Camera.transform.localEulerAngles.x - prevY;
            sumT += Time.deltaTime;
            prevY = Camera.transform.localEulerAngles.x;
        }
        else
        {
            finishY = Camera.transform.localEulerAngles.x;

            if (sumY > nodThreshold)
            {
                float dist = sumY / 300;
                JumpUp(dist);
            }

            Reset();
            startY = Camera.transform.localEulerAngles.x;
        }
    }

    void Reset()
    {
        sumY = 0;
        sumT = 0;
        startY = 0;
        finishY = 0;
    }

    void SlideDown()
    {
        // Below 1.93 the slide stops. slideSpeed grows 0.000005 per frame, so about 800 frames
        // without a jump push it past 0.004 and call Die.
        if (m_CameraParent.position.y > 1.93f)
        {
            m_CameraParent.position -= new Vector3(0, slideSpeed, 0);

            Limbs.position -= new Vector3(0, slideSpeed, 0);

            slideSpeed += 0.000005f;
            if (slideSpeed > 0.004f && dead == false)
            {
                Die();
            }
        }
    }

    /// <summary>
    /// True only when the foot is more than 1.2 below the rig and more than 0.2 below the lower
    /// hand.
    /// </summary>
    bool FootCanMove(GameObject Foot)
    {
        float low = Mathf.Min(RightHand.transform.position.y, LeftHand.transform.position.y) - 0.2f;
        if (Foot.transform.position.y < m_CameraParent.position.y - 1.2f)
        {
            if (Foot.transform.position.y < low)
            {
                return true;
            }
        }
        return false;

    }

    bool HandCanMove(GameObject Hand)
    {
        if (Hand.transform.position.y < m_CameraParent.position.y + 0.5f)
        {

            return true;
        }
        return false;
    }

    public void ClimbOnTop()
    {

        // Lands the rig on top at height 11.6, one unit further along z. Clearing climbing stops
        // Update from reaching this again, and the old limbs are hidden 0.1 seconds after
        // FinishLimbs is attached to the rig.
        Vector3 newPos = new Vector3(m_CameraParent.position.x, 11.6f, m_CameraParent.position.z + 1);

        m_CameraParent.DOJump(newPos, 0.7f, 1, 1f, false);
        afx.PlayClip("MoveUp");

        climbing = false;
        FinishLimbs.SetActive(true);
        FinishLimbs.transform.SetParent(m_CameraParent);

        StartCoroutine(DisableLimbs());

    }

    IEnumerator DisableLimbs()
    {
        yield return new WaitForSeconds(0.1f);
        Limbs.gameObject.SetActive(false);
    }

    public void HandOnTheBumper(Transform Bumper)
    {
        // Attaches the finishing hand to the rig and turns off its collider and the bumper's, so
        // this plays once. It then rotates the hand and jumps it to 0.2 short of the bumper on z,
        // with the button sound 0.2 seconds later.
        handRightFinisher.SetParent(m_CameraParent);
        handRightFinisher.gameObject.GetComponent<Collider>().enabled = false;
        Sequence RightHandSequence = DOTween.Sequence();
        RightHandSequence.Append(handRightFinisher.DORotate(new Vector3(15f, 0, 0), 0.1f));
        RightHandSequence.Join(handRightFinisher.DOJump(Bumper.position - new Vector3(0, 0, 0.2f), 0.7f, 1, 0.2f, false));
        afx.PlayClipDelayed("RedButton", 0.2f);
        Bumper.gameObject.GetComponent<Collider>().enabled = false;
    }


}
