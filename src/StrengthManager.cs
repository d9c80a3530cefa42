/*
 * Runs a hanging level. While hanging, physics pulls the camera rig toward a point below the two
 * rings. Holding the rings close together in z refills a strength bar and spreading them drains
 * it. An empty bar calls Die, which fades out, drops the rig and reloads the level. JumpToFinish
 * ends hanging and animates the rig and the rings onto the finish.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class StrengthManager : MonoBehaviour {

    public Transform m_CameraParent;
    public GameObject Camera;

    public Transform RightRing;
    public Transform LeftRing;

    public GameObject ProgressBarParent;
    public UnityEngine.UI.Image Progress;

    private Vector3 prevPos;
    private Rigidbody rb;

    public bool hanging;
    public float roll;

    public float DecrementSpeed = 2.0f;
    public float IncrementSpeed = 1.0f;

    private VRStandardAssets.Utils.VRCameraFade Fade;

    private UnityEngine.UI.Image StaerkeImage;

    private AudioSource source;
    private AudioFX afx;

    private bool dead = false;

    // Use this for initialization
    void Start() {
        Fade = this.Camera.GetComponent<VRStandardAssets.Utils.VRCameraFade>();
        StaerkeImage = ProgressBarParent.GetComponent<UnityEngine.UI.Image>();

        ProgressBarParent.GetComponent<CanvasRenderer>().SetAlpha(0.1f);
        Progress.GetComponent<CanvasRenderer>().SetAlpha(0.0f);
        rb = m_CameraParent.gameObject.GetComponent<Rigidbody>();

        source = GameObject.Find("cam").GetComponent<AudioSource>();
        afx = GameObject.Find("cam").GetComponent<AudioFX>();
    }

    // Update is called once per frame
    void Update() {

        if (hanging)
        {
            TranslateCamera();
        }

        // Rings less than 1 apart refill the bar, 2 or more drain it, and from 1 up to 2 the bar
        // holds.
        if (ZDistanceBtwnHands() < 1.0f)
        {
            IncrementBar();
        }
        else if (ZDistanceBtwnHands() >= 2.0f)
        {
            DecrementBar();
        }

        if (Progress.fillAmount < 1f)
        {
            ShowBar();
        }
        else
        {
            HideBar();
        }
    }

    private void IncrementBar()
    {
        if (Progress.fillAmount < 1f)
        {
            // With the defaults the bar fills at 0.3 and drains at 0.6 per second.
            Progress.fillAmount += (0.3f * IncrementSpeed * Time.deltaTime);
        }
    }

    private void DecrementBar()
    {
        if (Progress.fillAmount > 0f)
        {
            Progress.fillAmount -= (0.3f * DecrementSpeed * Time.deltaTime);
        }

        // The dead flag keeps Die from starting twice while the bar stays empty.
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
        dead = true;
        // The fade, the drop to ground height and the reload delay all take 0.7 seconds, so the
        // reload comes as the fade ends.
        Fade.FadeOut(0.7f, true);
        Vector3 pos = new Vector3(m_CameraParent.position.x, 0, m_CameraParent.position.z);
        m_CameraParent.DOMove(pos, 0.7f, false);
        afx.PlayClip("FallOffRing");
        afx.PlayClipDelayed("Splash", 0.1f);

        StartCoroutine(ReloadLevel());
    }

    IEnumerator ReloadLevel()
    {
        yield return new WaitForSeconds(0.7f);
        Application.LoadLevel(Application.loadedLevel);
    }

    float ZDistanceBtwnHands()
    {
        return Mathf.Abs(LeftRing.position.z - RightRing.position.z);
    }

    void TranslateCamera()
    {

        // The target has a fixed x of 0.154, with y half a unit below the rings' mean height, so
        // rings at y 3 and 3.2 give 2.6. The acceleration is 30 times the offset, so it grows with
        // distance and pulls like a spring.
        float meanControllerZ = (RightRing.position.z + LeftRing.position.z) / 2;
        float meanControllerY = (RightRing.position.y + LeftRing.position.y) / 2 - 0.5f;
        Vector3 newPos = new Vector3(0.154f, meanControllerY, meanControllerZ);
        rb.AddForce((newPos - m_CameraParent.position) * 30, ForceMode.Acceleration);



        if (ZDistanceBtwnHands() > 1.0f)
        {
        }
    }

    public void JumpToFinish()
    {
        afx.PlayClip("Jump");
        Vector3 offset = new Vector3(0, 1.6f, 0);
        // Clearing hanging stops TranslateCamera, so its force no longer acts against the jump.
        hanging = false;
        Vector3 finish = GameObject.Find("FinishCollider").transform.position;
        m_CameraParent.DOJump(finish + offset, 0.7f, 1, 0.4f, false);

        // The rings land at a fixed x and height on the finish's z.
        Vector3 RightPos = new Vector3(0.41f, 3.911f, finish.z);
        Vector3 LeftPos = new Vector3(-0.12f, 3.911f, finish.z);

        RightRing.DOJump(RightPos, 0.7f, 1, 0.4f, false);
        LeftRing.DOJump(LeftPos, 0.7f, 1, 0.4f, false);
    }

}
