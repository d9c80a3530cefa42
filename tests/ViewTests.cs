/*
 * Tests VR view behaviours in small scenes: hiding near the camera, facing and following it,
 * building an audience, hover and click materials, animation speed flips, and edge-blend depth
 * textures. Each test builds a fresh scene, places objects and runs frames. It then checks
 * positions, rotations, materials or component state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Examples;
using VRStandardAssets.Utils;
using Xunit;
using static Scene;

public class ViewTests
{
    [Fact]
    public void AnObjectHidesWithinTwoUnitsOfTheCamera()
    {
        New();
        Transform cam = Go("cam", new Vector3(0, 0, -5)).transform;
        GameObject sign = Go("Sign", typeof(Autohide));
        Frames(2);
        Assert.True(sign.activeSelf);
        // At z -1.9 the sign is just inside two units of the camera, while the starting 5 units
        // kept it shown.
        cam.position = new Vector3(0, 0, -1.9f);
        Frames(1);
        Assert.False(sign.activeSelf);
    }

    [Fact]
    public void ObjectsFaceFollowAndBobWithTheCamera()
    {
        New();
        Transform cam = Go("cam", new Vector3(0, 0, -5), null, typeof(Camera)).transform;
        cam.rotation = Quaternion.Euler(0, 30, 0);
        Transform billboard = Go("Billboard", typeof(Billboard)).transform;
        Transform statue = Go("Statue", new Vector3(0, 0, 5), null, typeof(StaticBillboard)).transform;
        FixedRotation fixedRotation = Add<FixedRotation>("Fixed");
        fixedRotation.source = cam;
        HUD hud = Add<HUD>("HUD");
        hud.Camera = cam;
        Transform bob = Go("Bob", typeof(Levitate)).transform;
        Frames(20);
        Near(-cam.forward, billboard.forward);
        Near(new Vector3(0, 0, 1), statue.forward);
        // 210 is the camera's 30-degree yaw plus 180.
        Assert.Equal(210f, fixedRotation.transform.localEulerAngles.y, 2);
        // The HUD ends 0.1 units along the camera's forward axis and takes the same 30-degree yaw.
        Near(cam.position + cam.forward * 0.1f, hud.transform.position);
        Assert.Equal(30f, hud.transform.eulerAngles.y, 2);
        float top = bob.position.y;
        // After 20 frames the bobbing object has risen only slightly. Forty frames later it is
        // lower, so it moves up and down rather than drifting.
        Assert.InRange(top, 0.001f, 0.01f);
        Frames(40);
        Assert.True(bob.position.y < top);
    }

    [Fact]
    public void TheAudienceFillsRisingShiftedRows()
    {
        New("studio");
        CreateAudience audience = Add<CreateAudience>("Audience", new Vector3(0, 1, 0));
        audience.Man = Go("Man").transform;
        Frames(1);
        Assert.Equal(288, audience.transform.children.Count);
        Near(new Vector3(0, 0, 0), audience.transform.children[0].localPosition);
        // Child 115 sits one 0.25 step up and back, at x 10.05 + 0.3 = 10.35. The last child, 287,
        // sits five steps up and back at x 21.55.
        Near(new Vector3(10.05f + 0.1f * 3, 0.25f, -0.25f), audience.transform.children[96 + 16 + 3].localPosition);
        Near(new Vector3(21.55f, 1.25f, -1.25f), audience.transform.children[287].localPosition);
    }

    [Fact]
    public void TheHoverMaterialShowsOnlyWithinReach()
    {
        New();
        Transform cam = Go("cam").transform;
        Material normal = new Material(), over = new Material();
        MaterialHover hover = Go("Sign", new Vector3(0, 0, 3), null, typeof(Renderer), typeof(MaterialHover)).GetComponent<MaterialHover>();
        Set(hover, "m_NormalMaterial", normal);
        Set(hover, "m_OverMaterial", over);
        Renderer renderer = hover.GetComponent<Renderer>();
        Frames(1);
        Assert.Same(normal, renderer.material);
        // From z -2.5 the sign is 5.5 units away, and the hover leaves the normal material in
        // place.
        cam.position = new Vector3(0, 0, -2.5f);
        hover.HandleOver();
        Assert.Same(normal, renderer.material);
        cam.position = Vector3.zero;
        hover.HandleOver();
        Assert.Same(over, renderer.material);
        // From z 4 the camera is 1 unit past the sign, and the out event keeps the hover material.
        // From the origin the same call restores the normal one.
        cam.position = new Vector3(0, 0, 4);
        hover.HandleOut();
        Assert.Same(over, renderer.material);
        cam.position = Vector3.zero;
        hover.HandleOut();
        Assert.Same(normal, renderer.material);
    }

    [Fact]
    public void TheHandWigglesAtAFifthOfItsSpeedAndTurnsNowAndThen()
    {
        New("level_tower");
        Animation animation = Go("Hand", typeof(Animation)).GetComponent<Animation>();
        animation.AddClip(new AnimationClip(), "wall-pass");
        animation.gameObject.AddComponent<WiggleHand>();
        Frames(1);
        Assert.True(animation.isPlaying);
        Assert.Equal(0.2f, animation["wall-pass"].speed);
        int turns = 0;
        // Counts frames where the clip speed changes. Between 2 and 8 changes are expected over
        // 200 frames, and the magnitude is still 0.2 at the end, so only the direction flips.
        for (int i = 0; i < 200; i++)
        {
            float speed = animation["wall-pass"].speed;
            Frames(1);
            if (animation["wall-pass"].speed != speed) turns++;
        }
        Assert.InRange(turns, 2, 8);
        Assert.Equal(0.2f, Mathf.Abs(animation["wall-pass"].speed));
    }

    [Fact]
    public void AMenuItemFillsItsBarAndShowsClicksWhileEnabled()
    {
        New("studio");
        GameObject go = Go("Item", typeof(Renderer), typeof(VRInteractiveItem));
        Material clicked = new Material(), doubleClicked = new Material();
        InteractiveMenuItem item = go.AddComponent<InteractiveMenuItem>();
        Set(item, "m_InteractiveItem", go.GetComponent<VRInteractiveItem>());
        Set(item, "m_Renderer", go.GetComponent<Renderer>());
        Set(item, "m_ClickedMaterial", clicked);
        Set(item, "m_DoubleClickedMaterial", doubleClicked);
        Image bar = Add<Image>("Bar");
        bar.fillAmount = 0;
        Set(item, "m_SelectionBar", bar);
        Frames(1);
        VRInteractiveItem gaze = go.GetComponent<VRInteractiveItem>();
        gaze.Over();
        Frames(25);
        Assert.Equal(1f, bar.fillAmount);
        gaze.Click();
        Assert.Same(clicked, go.GetComponent<Renderer>().material);
        gaze.DoubleClick();
        Assert.Same(doubleClicked, go.GetComponent<Renderer>().material);

        // With the component disabled, a click no longer swaps the material, so the double-click
        // material stays.
        item.enabled = false;
        gaze.Click();
        Assert.Same(doubleClicked, go.GetComponent<Renderer>().material);
    }

    [Fact]
    public void EdgeBlendAboveATenthGivesTheRenderingCameraADepthTexture()
    {
        New();
        Camera cam = Add<Camera>("cam");
        Material material = new Material();
        // A value of exactly 0.1 must not request depth, so the threshold is strictly above a
        // tenth; 0.5 passes it.
        material.SetFloat("_EdgeBlend", 0.1f);
        GameObject water = Go("Water", typeof(Renderer), typeof(LPWEdgeBlend));
        water.GetComponent<Renderer>().sharedMaterial = material;
        Frames(1);
        Assert.Equal(DepthTextureMode.None, cam.depthTextureMode);
        material.SetFloat("_EdgeBlend", 0.5f);
        Frames(1);
        Assert.Equal(DepthTextureMode.Depth, cam.depthTextureMode);
    }
}
