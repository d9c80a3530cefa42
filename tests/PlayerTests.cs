/*
 * Tests how the player moves: jumping to a gazed-at platform, jumping along bars, switching limb
 * modes, grabbing rings and reading the camera roll. Player and Selectable build the shared
 * fixtures, and LevelTests uses Selectable too. VRInteractiveItem.Over and Out stand for the gaze
 * entering and leaving. Until waits for effects that take an unknown number of frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Examples;
using VRStandardAssets.Utils;
using Xunit;
using static Scene;

public class PlayerTests
{
    // The player as the levels hold it: the jumpers, the limbs of each mode and the camera.
    public static GameObject Player(Vector3 position)
    {
        // Puts all the jumpers, the walker and the LimbsManager on one object, as the levels do.
        // The camera is a child carrying the AudioSource that AudioFX plays through.
        GameObject player = Go("Player", position, null, typeof(Rigidbody), typeof(AudioFX), typeof(BarJumper),
            typeof(RingJumper), typeof(TrainingPlatformJumper), typeof(BeamWalker), typeof(LimbsManager));
        GameObject cam = Go("cam", Vector3.zero, player.transform, typeof(Camera), typeof(AudioSource));
        // The clip names are AudioFX field names looked up by reflection. A name with no matching
        // public field makes GetField return null, and SetValue then throws.
        Sounds(player, cam.GetComponent<AudioSource>(), "Jump", "GrabForRing", "LandOnPlatform");
        LimbsManager limbs = player.GetComponent<LimbsManager>();
        limbs.SeesawHands = Go("SeesawHands");
        BarJumper bars = player.GetComponent<BarJumper>();
        RingJumper rings = player.GetComponent<RingJumper>();
        TrainingPlatformJumper platforms = player.GetComponent<TrainingPlatformJumper>();
        // Each limb is assigned to its jumper's field and also added to the matching LimbsManager
        // list. Mode changes therefore show and hide the same transforms the jumpers move.
        limbs.Hands.Add((bars.RightHand = Go("HandRight").transform).gameObject);
        limbs.Hands.Add((bars.LeftHand = Go("HandLeft").transform).gameObject);
        limbs.Rings.Add((rings.RightRing = Go("RingRight").transform).gameObject);
        limbs.Rings.Add((rings.LeftRing = Go("RingLeft").transform).gameObject);
        limbs.Feet.Add((platforms.RightFoot = Go("RightFoot").transform).gameObject);
        limbs.Feet.Add((platforms.LeftFoot = Go("LeftFoot").transform).gameObject);
        return player;
    }

    /// <summary>
    /// Builds a gaze target with a selection bar named after it. The bar is a separate object under
    /// the scene root, not a child of the target.
    /// </summary>
    public static Selector Selectable(string name, Vector3 position)
    {
        Selector selector = Go(name, position, null, typeof(VRInteractiveItem), typeof(Selector)).GetComponent<Selector>();
        selector.SelectionBar = Add<Image>(name + "Bar");
        return selector;
    }

    [Fact]
    public void GazingAtAPlatformJumpsOntoItThroughItsSelector()
    {
        New();
        GameObject player = Player(new Vector3(0, 1.6f, 0));
        TrainingPlatformJumper jumper = player.GetComponent<TrainingPlatformJumper>();
        // The player stands at height 1.6. Each platform's OnSelected jumps the player to that
        // platform, and both are registered with the jumper. The roll of 12 is there to show that
        // it gets cleared.
        Selector near = Selectable("Platform1", new Vector3(2, 0, 0)), far = Selectable("Platform2", new Vector3(6, 0, 0));
        foreach (Selector s in new[] { near, far })
        {
            jumper.platforms.Add(s);
            s.OnSelected.AddListener(() => jumper.JumpAhead(s.transform));
        }
        player.GetComponent<BeamWalker>().roll = 12;
        Frames(1);
        // Both platforms are gazed at, the near one first. Once the mode turns to "platforms",
        // both bars read 0.
        near.GetComponent<VRInteractiveItem>().Over();
        far.GetComponent<VRInteractiveItem>().Over();
        LimbsManager limbs = player.GetComponent<LimbsManager>();
        Until(() => limbs.mode == "platforms");
        Assert.Equal(0f, far.SelectionBar.fillAmount);
        Assert.Equal(0f, near.SelectionBar.fillAmount);
        far.GetComponent<VRInteractiveItem>().Out();

        // After 25 frames the player stands over the near platform at the same height, 1.6. The
        // near platform's reach radius is 0.01 and the far one's 5, the roll is back to 0, and the
        // landing sound has played.
        Frames(25);
        Near(new Vector3(2, 1.6f, 0), player.transform.position);
        Near(new Vector3(2, 0.12f, 0.3f), jumper.LeftFoot.position);
        Near(new Vector3(0, 90, 340), jumper.RightFoot.eulerAngles, 0.01f);
        Assert.Equal(new[] { 0.01f, 5f }, new[] { near.ReachRadius, far.ReachRadius });
        Assert.Equal(0f, player.GetComponent<BeamWalker>().roll);
        Assert.Contains("plays LandOnPlatform", Log());
    }

    [Fact]
    public void JumpingOnABarMovesTheBodyThenTheHands()
    {
        New("level_seesaw");
        GameObject player = Player(Vector3.zero);
        BarJumper jumper = player.GetComponent<BarJumper>();
        Selector first = Selectable("Bar1", new Vector3(0, 2, 1)), second = Selectable("Bar2", new Vector3(0, 2, 3));
        jumper.Bars.Add(first.transform);
        jumper.Bars.Add(second.transform);
        player.GetComponent<BeamWalker>().roll = 5;
        Frames(1);
        // JumpOn acts at once: the mode becomes "bars", the roll goes to 0, the current bar's
        // reach radius becomes 0.1 and the other's 3, and the jump sound plays.
        jumper.JumpOn(first.transform);
        Assert.Equal("bars", player.GetComponent<LimbsManager>().mode);
        Assert.Equal(0f, player.GetComponent<BeamWalker>().roll);
        Assert.Equal(new[] { 0.1f, 3f }, new[] { first.ReachRadius, second.ReachRadius });
        Assert.Contains("plays Jump", Log());

        // After 12 frames the body hangs 0.6 below and 0.5 behind the bar: (0, 2, 1) gives (0,
        // 1.4, 0.5). The right hand grips at (0.3, 2.09, 1).
        Frames(12);
        Near(new Vector3(0, 1.4f, 0.5f), player.transform.position);
        Near(new Vector3(0.3f, 2.09f, 1), jumper.RightHand.position);
        Assert.True(jumper.onBar && jumper.RightHand.gameObject.activeSelf);

        // On the second bar, (0, 2, 3), the body reaches (0, 1.4, 2.5) within 12 frames. The right
        // hand is still at the first bar then, which is the body-before-hands order in the test
        // name. The two radii swap.
        jumper.JumpOn(second.transform);
        Frames(12);
        Near(new Vector3(0, 1.4f, 2.5f), player.transform.position);
        Near(new Vector3(0.3f, 2.09f, 1), jumper.RightHand.position);
        Assert.Equal(new[] { 3f, 0.1f }, new[] { first.ReachRadius, second.ReachRadius });
    }

    [Fact]
    public void EachModeShowsOnlyItsLimbsAndReleasesTheOtherLimits()
    {
        New();
        GameObject player = Player(Vector3.zero);
        LimbsManager limbs = player.GetComponent<LimbsManager>();
        var selectors = new List<Selector>();
        // Four targets, one each for bars, cylinders, platforms and the beam. After the first
        // frame every hand, ring and foot is hidden.
        for (int i = 0; i < 4; i++) selectors.Add(Selectable("Item" + i, new Vector3(i, 0, 5)));
        player.GetComponent<BarJumper>().Bars.Add(selectors[0].transform);
        player.GetComponent<RingJumper>().Cyllinders.Add(selectors[1].transform);
        player.GetComponent<TrainingPlatformJumper>().platforms.Add(selectors[2]);
        player.GetComponent<BeamWalker>().Beam = selectors[3];
        Frames(1);
        Assert.True(limbs.Hands.Concat(limbs.Rings).Concat(limbs.Feet).All(g => !g.activeSelf));

        // Each radius is shrunk and onBar is set, so SetMode's resets can be seen. "rings" shows
        // only the rings, makes the body non-kinematic, clears onBar and restores the radii: bar
        // 3, cylinder 1.8, platform 5, beam 3.
        foreach (Selector s in selectors) s.ReachRadius = 0.5f;
        player.GetComponent<BarJumper>().onBar = true;
        limbs.SetMode("rings");
        Assert.True(limbs.Rings.All(g => g.activeSelf) && limbs.Hands.Concat(limbs.Feet).All(g => !g.activeSelf));
        Assert.False(player.GetComponent<Rigidbody>().isKinematic || player.GetComponent<BarJumper>().onBar);
        Assert.Equal(new[] { 3f, 1.8f, 5f, 3f }, selectors.Select(s => s.ReachRadius));

        // "beam" shows the feet and the seesaw hands and makes the body kinematic.
        limbs.SetMode("beam");
        Assert.True(limbs.Feet.All(g => g.activeSelf) && limbs.SeesawHands.activeSelf && player.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void GrabbingRingsHangsTheBodyAndMovesTheRingOnTheSideOfTheGrab()
    {
        New("level_rings");
        GameObject player = Player(new Vector3(0, 3, 0));
        RingJumper jumper = player.GetComponent<RingJumper>();
        List<Transform> cylinders = jumper.Cyllinders;
        // The cylinders are spaced 1 apart along z, at height 4, one above the player's starting
        // height of 3.
        for (int i = 0; i < 4; i++) cylinders.Add(Selectable("Cylinder" + i, new Vector3(0, 4, i)).transform);
        Frames(1);
        // Grabbing cylinder 2 sets the mode to "rings", gives the other cylinders radius 1.8 and
        // plays the grab sound. After 10 frames the right ring is on cylinder 2, the left ring on
        // cylinder 1, and the body swings forward with positive z velocity.
        jumper.JumpToRings(cylinders[2]);
        Assert.Equal("rings", player.GetComponent<LimbsManager>().mode);
        Assert.Equal(1.8f, cylinders[0].GetComponent<Selector>().ReachRadius);
        Assert.Contains("plays GrabForRing", Log());
        Frames(10);
        Near(cylinders[2].position, jumper.RightRing.position);
        Near(cylinders[1].position, jumper.LeftRing.position);
        Assert.True(player.GetComponent<Rigidbody>().velocity.z > 0);

        // A grab forward to cylinder 3 moves the right ring there, settling 0.1 below and 0.05
        // ahead of it. A grab back to cylinder 2 moves the left ring instead.
        jumper.JumpToRings(cylinders[3]);
        Frames(25);
        Near(cylinders[3].position + new Vector3(0, -0.1f, 0.05f), jumper.RightRing.position);
        jumper.JumpToRings(cylinders[2]);
        Frames(25);
        Near(cylinders[2].position + new Vector3(0, -0.1f, 0.05f), jumper.LeftRing.position);
    }

    [Fact]
    public void TheRollMeterShowsTheCameraRollAndHandsItToTheWalker()
    {
        // Runs the same checks once with each walker type, each time in a fresh scene.
        foreach (System.Type walker in new[] { typeof(SeesawWalker), typeof(BeamWalker) })
        {
            New("level_seesaw");
            GameObject parent = Go("CameraParent", Vector3.zero, null, walker);
            GameObject cam = Go("cam", Vector3.zero, parent.transform);
            GetRollin meter = Go("Marker", Vector3.zero, null, typeof(RectTransform), typeof(GetRollin)).GetComponent<GetRollin>();
            meter.number = Add<Text>("Number");
            meter.Camera = cam.transform;
            meter.CameraParent = parent.transform;
            // A camera roll of 330° shows as "-30.00". The marker sits at x = 0.5 after one frame
            // and at 0.93 two frames later, and the walker on the parent ends up with a roll of
            // -30.
            meter.woke = true;
            cam.transform.rotation = Quaternion.Euler(0, 40, 330);
            Frames(1);
            Assert.Equal("-30.00", meter.number.text);
            Assert.Equal(0.5f, meter.transform.localPosition.x, 3);
            Frames(2);
            Assert.Equal(0.93f, meter.transform.localPosition.x, 3);
            float roll = walker == typeof(SeesawWalker) ? parent.GetComponent<SeesawWalker>().roll : parent.GetComponent<BeamWalker>().roll;
            Assert.Equal(-30f, roll, 2);
        }
    }
}
