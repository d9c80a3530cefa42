/*
 * Plays the two climbing levels by hand. Helpers build a rings scene around a StrengthManager and
 * a tower scene around a StrechManager, and they fill private fields by name through Set. Each
 * test then steps the clock in frames, presses keys or calls the managers' handlers. It checks
 * positions, the strength fill, the logged sounds, and whether the manager object survives.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using Xunit;
using static Scene;

public class ClimbTests
{
    /// <summary>
    /// Camera object with the sound player and the view fade; its clips are named in the order
    /// given.
    /// </summary>
    static GameObject Cam(params string[] clips)
    {
        GameObject cam = Go("cam", typeof(AudioSource), typeof(AudioFX), typeof(VRCameraFade));
        Sounds(cam, cam.GetComponent<AudioSource>(), clips);
        return cam;
    }

    /// <summary>
    /// The rings sit one unit above the camera parent, the left at z 0 and the right at z 1. The
    /// parent carries a Rigidbody, so Host moves it by its velocity unless a test makes it
    /// kinematic.
    /// </summary>
    static StrengthManager Rings()
    {
        New("level_rings");
        StrengthManager manager = Add<StrengthManager>("StrengthManager");
        manager.Camera = Cam("GrabForRing", "Jump", "FallOffRing", "Splash");
        manager.m_CameraParent = Go("CameraParent", new Vector3(0, 3, 0), null, typeof(Rigidbody)).transform;
        manager.RightRing = Go("RingRight", new Vector3(0, 4, 1)).transform;
        manager.LeftRing = Go("RingLeft", new Vector3(0, 4, 0)).transform;
        manager.ProgressBarParent = Go("Strength", typeof(RectTransform), typeof(Image));
        manager.Progress = Add<Image>("Progress");
        return manager;
    }

    /// <summary>
    /// Places a cylinder at height 4, level with the rings, at depth z, and fills its private
    /// fields by name with the rig's parts and both materials.
    /// </summary>
    static Cyllinder Cylinder(StrengthManager rig, string name, float z, Material normal, Material over)
    {
        GameObject go = Go(name, new Vector3(0, 4, z), null, typeof(Renderer), typeof(Cyllinder));
        go.GetComponent<Renderer>().material = normal;
        Cyllinder cylinder = go.GetComponent<Cyllinder>();
        foreach (var (field, value) in new (string, object)[] { ("m_CameraParent", rig.m_CameraParent), ("m_RightRing", rig.RightRing),
            ("m_LeftRing", rig.LeftRing), ("m_NormalMaterial", normal), ("m_OverMaterial", over) })
            Set(cylinder, field, value);
        return cylinder;
    }

    [Fact]
    public void CylindersHighlightWhenReachableAndSendTheRingHandsThere()
    {
        StrengthManager rig = Rings();
        // Host skips kinematic bodies, so in this test only the level code moves the camera
        // parent.
        rig.m_CameraParent.GetComponent<Rigidbody>().isKinematic = true;
        rig.DecrementSpeed = 0;
        Material normal = new Material(), over = new Material();
        Cyllinder near = Cylinder(rig, "Cylinder", 2, normal, over), far = Cylinder(rig, "FarCylinder", 5, normal, over);
        Cylinder(rig, "SecondCylinder", 6, normal, over);
        Frames(1);
        // The near cylinder lies 1 from the right ring and lights up; the far one lies 4 away and
        // keeps its normal material.
        near.Over();
        far.Over();
        Assert.Same(over, near.GetComponent<Renderer>().material);
        Assert.Same(normal, far.GetComponent<Renderer>().material);
        near.Out();
        Assert.Same(normal, near.GetComponent<Renderer>().material);

        near.Selected();
        Assert.Contains("plays GrabForRing", Log());
        // The right ring ends 0.1 below and 0.05 beyond the near cylinder's centre at (0, 4, 2).
        Frames(60);
        Near(new Vector3(0, 3.9f, 2.05f), rig.RightRing.position);

        far.FirstCyllinderSelected();
        Assert.Contains("plays Jump", Log());
        // The jump to the cylinder at z 5 takes more than 10 frames and is done within 60. After
        // it, the left ring hangs from that cylinder, again 0.1 below and 0.05 beyond its centre.
        Frames(10);
        Assert.False(rig.hanging);
        Frames(50);
        Assert.True(rig.hanging);
        Near(new Vector3(0.154f, 4, 10.5f), rig.m_CameraParent.position);
        Near(new Vector3(0, 3.9f, 5.05f), rig.LeftRing.position);
    }

    [Fact]
    public void TheRingSpreadRefillsOrDrainsStrengthAnEmptyBarKillsAndTheFinishJumpLands()
    {
        StrengthManager manager = Rings();
        StrengthBar bar = Add<StrengthBar>("StrengthBar");
        GameObject shown = Go("Bar", typeof(Renderer)), background = Go("BarBg", typeof(Renderer));
        Set(bar, "m_ProgressBar", shown);
        Set(bar, "m_ProgressBarBg", background);
        Set(bar, "m_RightRing", manager.RightRing);
        Set(bar, "m_LeftRing", manager.LeftRing);
        Frames(1);
        Assert.False(shown.activeSelf || background.activeSelf || manager.Progress.fillAmount < 1);

        manager.Progress.fillAmount = 0.5f;
        manager.LeftRing.position = new Vector3(0, 4, 0.5f);
        // With the rings 0.5 apart, ten frames of 0.1 s raise the fill from 0.5 to 0.8, which is
        // 0.3 per second.
        Frames(10, 0.1f);
        Assert.Equal(0.8f, manager.Progress.fillAmount, 3);

        manager.LeftRing.position = new Vector3(0, 4, -2);
        manager.hanging = true;
        // With the rings spread 3 apart while hanging, one frame of 0.1 s shows the bar, drains
        // 0.06 (from 0.8 to 0.74), and pulls the camera parent up, along +x and toward -z.
        Frames(1, 0.1f);
        Assert.True(shown.activeSelf && background.activeSelf);
        Assert.Equal(0.74f, manager.Progress.fillAmount, 3);
        Vector3 pull = manager.m_CameraParent.GetComponent<Rigidbody>().velocity;
        Assert.True(pull.x > 0 && pull.y > 0 && pull.z < 0, pull.ToString());

        // At 0.06 a frame, 0.74 runs out inside these 13 frames, and the empty bar starts a fade
        // of 0.7 s.
        Frames(13, 0.1f);
        Assert.Equal(0f, manager.Progress.fillAmount);
        Assert.Contains("VRCameraFade fades out over 0.7 s", Log());
        // The manager is gone within these 0.9 s, which is longer than the fade.
        Frames(9, 0.1f);
        Assert.True(manager == null);

        manager = Rings();
        // The finish object sits 3 high at z 20. After JumpToFinish, the camera parent lands 1.6
        // above it, and both rings drop to 3.911, the right at x 0.41 and the left at x -0.12.
        Go("FinishCollider", new Vector3(0, 3, 20));
        Frames(1);
        manager.hanging = true;
        manager.JumpToFinish();
        Assert.False(manager.hanging);
        Frames(25);
        Near(new Vector3(0, 4.6f, 20), manager.m_CameraParent.position);
        Near(new Vector3(0.41f, 3.911f, 20), manager.RightRing.position);
        Near(new Vector3(-0.12f, 3.911f, 20), manager.LeftRing.position);
    }

    // The tower: hands 1.9 above the feet, the climbing hand, the finish and the bumper.
    public static StrechManager Tower(float height = 2)
    {
        New("level_tower");
        StrechManager manager = Add<StrechManager>("StrechManager");
        manager.Camera = Cam("HandStep", "MoveUp", "Jump", "FallOffTower", "FallingDown", "RedButton");
        manager.m_CameraParent = Go("CameraParent", new Vector3(0, height, 0)).transform;
        Transform limbs = Go("limbs").transform;
        manager.RightHand = Go("handRight", new Vector3(0.3f, height + 0.4f, 0.3f), limbs, typeof(Animation), typeof(Hand)).transform;
        manager.LeftHand = Go("handLeft", new Vector3(-0.3f, height + 0.4f, 0.3f), limbs, typeof(Animation)).transform;
        manager.RightFoot = Go("footRight", new Vector3(0.2f, height - 1.5f, 0), limbs).transform;
        manager.LeftFoot = Go("footLeft", new Vector3(-0.2f, height - 1.5f, 0), limbs).transform;
        // Each hand's Animation gets a one-second clip named climb, which the first tower test
        // checks is playing.
        foreach (Transform hand in new[] { manager.RightHand, manager.LeftHand })
            hand.GetComponent<Animation>().clip = new AnimationClip { name = "climb", length = 1 };
        Set(manager.RightHand.GetComponent<Hand>(), "m_CameraParent", manager.m_CameraParent);
        // The finish test looks up these three objects by name with GameObject.Find; the bumper
        // stands at height 11.6 and z 3.
        Go("FinishLimbs");
        Go("handRightFinisher", typeof(Collider));
        Go("Bumper", new Vector3(0, 11.6f, 3), null, typeof(PlatformFinisher), typeof(Collider));
        manager.ProgressBarParent = Go("Strength", typeof(RectTransform), typeof(Image));
        manager.Progress = Add<Image>("Progress");
        return manager;
    }

    [Fact]
    public void ClimbingAStepStretchesTheBodyUntilTheEmptyBarKills()
    {
        StrechManager manager = Tower();
        Frames(1, 0.1f);
        Assert.True(manager.RightHand.GetComponent<Animation>().isPlaying);
        // A press counts for the next frame only, because Host clears pressed keys at the end of
        // every frame.
        Host.Press(KeyCode.Space);
        Frames(1, 0.1f);
        Assert.Contains("plays HandStep", Log());
        Host.Press(KeyCode.Space);
        Frames(13, 0.1f);
        // The left hand starts at 2.4, which is height 2 plus 0.4, so the step raised it by 0.4.
        Assert.Equal(2.8f, manager.LeftHand.position.y, 3);
        Assert.Equal("", Log());
        Assert.InRange(manager.Progress.fillAmount, 0.1f, 0.99f);

        // Within 19 frames, or 1.9 s, of the second press, the bar is empty.
        Frames(6, 0.1f);
        Assert.Equal(0f, manager.Progress.fillAmount);
        Assert.Contains("plays FallOffTower", Log());
        Assert.Equal("true", PlayerPrefs.GetString("JustDied"));
        Frames(8, 0.1f);
        Assert.True(manager == null);
    }

    [Fact]
    public void AboveTenAndAHalfThePlayerClimbsOnTopAndPressesTheBumper()
    {
        // At 10.6 the camera parent already stands above 10.5, so the first frame starts the
        // finish instead of a climb.
        StrechManager manager = Tower(10.6f);
        Wake();
        GameObject finish = GameObject.Find("FinishLimbs"), limbs = GameObject.Find("limbs");
        Frames(1, 0.1f);
        Assert.True(!manager.climbing && finish.activeSelf);
        Assert.Contains("plays MoveUp", Log());
        Assert.Same(manager.m_CameraParent, finish.transform.parent);
        Frames(11, 0.1f);
        Assert.False(limbs.activeSelf);
        // Eleven frames of 0.1 s carry the camera parent from (0, 10.6, 0) one unit up and one
        // forward.
        Near(new Vector3(0, 11.6f, 1), manager.m_CameraParent.position);

        Transform bumper = GameObject.Find("Bumper").transform, hand = GameObject.Find("handRightFinisher").transform;
        // Pressing disables the hand's and the bumper's colliders at once; three frames later the
        // hand stops 0.2 short of the bumper's z of 3.
        manager.HandOnTheBumper(bumper);
        Assert.False(hand.GetComponent<Collider>().enabled || bumper.GetComponent<Collider>().enabled);
        Frames(3, 0.1f);
        Near(new Vector3(0, 11.6f, 2.8f), hand.position);
        Assert.Contains("plays RedButton", Log());
    }

    [Fact]
    public void ANodJumpsUpAndSlidingDownFasterAndFasterKills()
    {
        StrechManager manager = Tower(5);
        manager.started = true;
        // 300 degrees about x tips the camera's forward 60 degrees upward; this head tilt is the
        // nod the test uses.
        manager.Camera.transform.localRotation = Quaternion.Euler(300, 0, 0);
        Frames(7, 0.1f);
        Assert.Contains("plays Jump", Log());
        // Seven frames of 0.1 s lift the camera parent from 5 to about 6, and the right hand from
        // 5.4 by about the same amount.
        Assert.InRange(manager.m_CameraParent.position.y, 5.9f, 6f);
        Assert.InRange(manager.RightHand.position.y, 6.3f, 6.41f);

        // 76 s of frames pass without a fall, and the next 6 s bring the fatal one.
        Frames(760, 0.1f);
        Assert.DoesNotContain("FallOffTower", Log());
        Frames(60, 0.1f);
        Assert.Contains("plays FallOffTower", Log());
    }
}
