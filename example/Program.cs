// Does Unity's part for level_platform: builds the objects that the scripts look up, by the names
// they use, then runs frames at 50 per second: the countdown ends, the player gazes at a platform
// until it is selected and jumps onto it, the timer runs, and Escape goes back to the studio.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRStandardAssets.Examples;
using VRStandardAssets.Utils;

static class Program
{
    const float Step = 0.02f;
    static Transform root;

    /// <summary>
    /// Builds one object under parent, or under the inactive root when parent is null, so no script
    /// on it runs before Main activates the root.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 position, params Type[] components)
    {
        // Only RectTransform goes to the constructor, because the kind of transform is fixed when
        // the object is made. The other components are added after the object is parented, since a
        // fresh unparented object is active and a script added to it then would wake at once,
        // before its fields are set.
        var go = new GameObject(name, components.Where(t => t == typeof(RectTransform)).ToArray());
        go.transform.parent = parent ?? root;
        go.transform.localPosition = position;
        foreach (Type t in components.Where(t => t != typeof(RectTransform))) go.AddComponent(t);
        return go;
    }

    static void Main()
    {
        Host.Reset("level_platform");
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine($"scene: {scene.name}");
        Console.WriteLine($"scene: {SceneManager.GetActiveScene().name}");

        // Built inside an inactive root, so that each script wakes with its fields already set.
        root = new GameObject("level_platform").transform;
        root.gameObject.SetActive(false);

        GameObject player = Make("Player", null, new Vector3(0, 1.6f, 0), typeof(Rigidbody), typeof(AudioFX), typeof(BarJumper),
            typeof(RingJumper), typeof(TrainingPlatformJumper), typeof(BeamWalker), typeof(LimbsManager));
        // Selector.Start finds the camera by the name cam and measures ReachRadius from its
        // position, which here is the player's eye point at (0, 1.6, 0).
        GameObject cam = Make("cam", player.transform, Vector3.zero, typeof(Camera), typeof(AudioSource));
        // The player's AudioFX and a second one on the camera both play through the camera's
        // AudioSource with the same two clips.
        foreach (AudioFX afx in new[] { player.GetComponent<AudioFX>(), cam.AddComponent<AudioFX>() })
        {
            afx.AudioSource = cam.GetComponent<AudioSource>();
            afx.Jump = new AudioClip { name = "Jump" };
            afx.LandOnPlatform = new AudioClip { name = "LandOnPlatform" };
        }

        LimbsManager limbs = player.GetComponent<LimbsManager>();
        limbs.SeesawHands = Make("SeesawHands", player.transform, Vector3.zero);
        limbs.Hands.Add(Make("HandRight", player.transform, new Vector3(0.3f, -0.5f, 0.3f)));
        limbs.Hands.Add(Make("HandLeft", player.transform, new Vector3(-0.3f, -0.5f, 0.3f)));
        limbs.Rings.Add(Make("RingRight", null, Vector3.zero));
        limbs.Rings.Add(Make("RingLeft", null, Vector3.zero));
        TrainingPlatformJumper jumper = player.GetComponent<TrainingPlatformJumper>();
        // The feet are children of the root, not of the player, so moving the player does not
        // carry them along.
        jumper.RightFoot = Make("RightFoot", null, new Vector3(0, -0.1f, 0.3f)).transform;
        jumper.LeftFoot = Make("LeftFoot", null, new Vector3(0, -0.05f, -0.2f)).transform;
        limbs.Feet.Add(jumper.RightFoot.gameObject);
        limbs.Feet.Add(jumper.LeftFoot.gameObject);
        player.GetComponent<RingJumper>().RightRing = limbs.Rings[0].transform;
        player.GetComponent<RingJumper>().LeftRing = limbs.Rings[1].transform;

        // One bar serves all three selectors, so a reset by any of them empties it for all.
        Image bar = Make("Progressbar", null, Vector3.zero, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        Countdown countdown = Make("Countdown", null, Vector3.zero, typeof(Countdown)).GetComponent<Countdown>();
        countdown.Counter = Make("Counter", countdown.transform, Vector3.zero, typeof(RectTransform), typeof(Text));
        countdown.CountdownOverlay = Make("CountdownOverlay", null, Vector3.zero);
        countdown.VRCameraUI = Make("VRCameraUI", cam.transform, Vector3.zero);
        countdown.VRCameraUI.SetActive(false);

        GameObject[] platforms = new GameObject[3];
        for (int i = 0; i < platforms.Length; i++)
        {
            // Platforms stand at x = 0, 2 and 4. From the camera at (0, 1.6, 0), Platform1 lies
            // about 2.56 away, inside the default ReachRadius of 3, while Platform2 lies about
            // 4.31 away and cannot fill the bar.
            GameObject platform = platforms[i] = Make("Platform" + i, null, new Vector3(2 * i, 0, 0), typeof(VRInteractiveItem), typeof(Selector));
            Selector selector = platform.GetComponent<Selector>();
            selector.SelectionBar = bar;
            // platform is declared inside the loop, so each listener captures its own platform
            // rather than the last one.
            selector.OnSelected.AddListener(() => jumper.JumpAhead(platform.transform));
            jumper.platforms.Add(selector);
            countdown.InteractiveItemsInThisScene.Add(selector);
        }

        Make("GameTimer", null, Vector3.zero, typeof(GameTimer));
        Text timerText = Make("BigTimer", null, Vector3.zero, typeof(RectTransform), typeof(Text), typeof(BigTimer)).GetComponent<Text>();
        Text sceneName = Make("SceneName", null, Vector3.zero, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        Make("LevelManager", null, Vector3.zero, typeof(LevelManager));
        Make("EscGlobalBack", null, Vector3.zero, typeof(EscGlobalBack));
        root.gameObject.SetActive(true);

        Text counter = countdown.Counter.GetComponent<Text>();
        string shown = null;
        Host.Frame(Step);
        // Runs until the Countdown object is no longer active, printing the counter's text each
        // time it changes.
        while (countdown.gameObject.activeSelf)
        {
            if (counter.text != shown) Console.WriteLine($"counter: {shown = counter.text}");
            Host.Frame(Step);
        }
        Console.WriteLine($"countdown over, level: {sceneName.text}, progress bar shown: {bar.gameObject.activeSelf}");

        Console.WriteLine("gazing at Platform1");
        // Selector subscribes to this item's OnOver, so its hovering flag turns on and the bar
        // starts filling from the next frame.
        platforms[1].GetComponent<VRInteractiveItem>().Over();
        // At 0.04 a frame the bar is full after about 25 of these 50 frames, when OnSelected calls
        // JumpAhead; the remaining frames give the jump time to play.
        for (int i = 0; i < 50; i++) Host.Frame(Step);
        Console.WriteLine($"player at {player.transform.position}, mode {limbs.mode}, feet at {jumper.RightFoot.position} {jumper.LeftFoot.position}");

        // Another 100 frames, two seconds of game time, pass before the timer's text is read.
        for (int i = 0; i < 100; i++) Host.Frame(Step);
        Console.WriteLine($"timer: {timerText.text}");

        Console.WriteLine("pressing Escape");
        Host.Press(KeyCode.Escape);
        // One more frame lets the scripts read the pressed key.
        Host.Frame(Step);
    }
}
