/*
 * Tests the network check and the video catalogue against the loopback proxy in Web. A URL answers
 * only after Web.Serve has registered it; any other URL gets a 404. Until runs frames with short
 * sleeps between them, so background requests and downloads can finish before a condition is
 * checked. Catalogue builds the shared videos scene, serving a three-clip list and its images, and
 * both catalogue tests build on it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using VRStandardAssets.Examples;
using VRStandardAssets.Utils;
using Xunit;
using static Scene;

public class NetworkTests
{
    [Fact]
    public void TheNetworkCheckWarnsOfflineAndClearsTheScoresOnceOnline()
    {
        New("studio");
        // With no reply stored, the check URL answers 404, so the check fails.
        Web.Replies.TryRemove("http://google.com/", out _);
        GameObject main = Go("_MAIN", typeof(NetworkCheck), typeof(scores));
        NetworkCheck network = main.GetComponent<NetworkCheck>();
        network.WarningVideo = Add<Text>("Warning");
        network.ScoredataScript = main.GetComponent<scores>();
        // The check starts out online so that the test can watch it go offline. Time2 = 42 marks a
        // score that must survive while offline.
        network.isOnline = true;
        PlayerPrefs.SetFloat("Time2", 42);
        // The check stays online through the first three half-second frames. Until then waits for
        // it to report offline.
        Frames(3, 0.5f);
        Assert.True(network.isOnline);
        Until(() => !network.isOnline);
        Assert.Equal("Datenverbindung erforderlich!", network.WarningVideo.text);
        Assert.Equal(42f, PlayerPrefs.GetFloat("Time2"));

        // Once this body is served, the check succeeds. Going online empties the warning and sets
        // Time0 to Time3 to 0, which removes the 42.
        Web.Serve("http://google.com/", "<!doctype html><html itemscope=\"\" itemtype=\"http://schema.org/WebPage\" lang=\"de\"><head></head></html>");
        Frames(10, 0.5f);
        Until(() => network.isOnline);
        Assert.Equal("", network.WarningVideo.text);
        Assert.True(Enumerable.Range(0, 4).All(level => PlayerPrefs.HasKey("Time" + level) && PlayerPrefs.GetFloat("Time" + level) == 0));

        // With 42 written again and the warning dirtied, a later successful check clears the
        // warning but keeps Time2. The scores are cleared only on the change to online, not on
        // every check.
        PlayerPrefs.SetFloat("Time2", 42);
        network.WarningVideo.text = "?";
        Frames(10, 0.5f);
        Until(() => network.WarningVideo.text == "");
        Assert.Equal(42f, PlayerPrefs.GetFloat("Time2"));
    }

    const string Cdn = "http://clips-cdn.example/";
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

    /// <summary>
    /// Serves a list of three clips, "flat", "360", "flat", titled Clip 0 to 2 with per-index image
    /// and media paths. It then builds the catalogue with Offset 2 and a teaser template placed out
    /// of the way at y = -50. The template's children Canvas/TextTitle, Canvas/360Icon and Image
    /// are the paths the asserts look up. It returns once the flat player has been given a URL,
    /// meaning the list has loaded.
    /// </summary>
    static VideoLoaderPlayer Catalogue(int maxClips)
    {
        New("videos");
        // The list is a JSON object whose "result" array holds one object per clip.
        Web.Serve(Cdn + "clips.json", "{\"result\":[" + string.Join(",", new[] { "flat", "360", "flat" }.Select((type, i) =>
            $"{{\"title\":\"Clip {i}\",\"type\":\"{type}\",\"imagepath\":\"img/{i}.png\",\"mediapath\":\"media/{i}.mp4\"}}")) + "]}");
        // The three served images are the same bytes except at one position, which is set from the
        // clip index, so each teaser gets a different texture.
        for (int i = 0; i < 3; i++) Web.Serve(Cdn + $"img/{i}.png", Png.Select((b, k) => k == 19 ? (byte)(i + 1) : b).ToArray());
        Go("cam", new Vector3(0, 0, -1));
        VideoLoaderPlayer player = Add<VideoLoaderPlayer>("Catalogue");
        player.baseURL = Cdn;
        player.maxClips = maxClips;
        player.Offset = 2;
        player.LeftArrow = Go("LeftArrow");
        player.RightArrow = Go("RightArrow");
        player.myPlayer = Add<VideoPlayer>("Screen");
        player.myPlayer360 = Add<VideoPlayer>("Screen360");
        player.Environment = Go("Environment");
        player.Sphere = Go("Sphere");
        GameObject teaser = player.TeaserObj = Go("Teaser", new Vector3(0, -50, 0), null, typeof(VRInteractiveItem), typeof(Selector), typeof(Teaser));
        teaser.GetComponent<Selector>().SelectionBar = Add<Image>("Bar");
        Transform canvas = Go("Canvas", Vector3.zero, teaser.transform).transform;
        Go("TextTitle", Vector3.zero, canvas, typeof(RectTransform), typeof(Text));
        Go("360Icon", Vector3.zero, canvas);
        Go("Image", Vector3.zero, teaser.transform, typeof(Renderer)).GetComponent<Renderer>().material = new Material();
        Until(() => player.myPlayer.url != null);
        return player;
    }

    [Fact]
    public void TheCatalogueLoadsTeasersMovesWithTheGazeAndPlaysTheClip()
    {
        // With maxClips 5, all three clips get teasers. Only the second has its 360 icon, only the
        // first two start visible, and the first clip is queued on the flat player with
        // Environment shown.
        VideoLoaderPlayer player = Catalogue(5);
        Assert.Equal(3, player.AllTeasers.Length);
        Assert.Equal(new[] { "Clip 0", "Clip 1", "Clip 2" }, player.AllTeasers.Select(t => t.transform.Find("Canvas/TextTitle").GetComponent<Text>().text));
        Assert.Equal(new[] { false, true, false }, player.AllTeasers.Select(t => t.transform.Find("Canvas/360Icon").gameObject.activeSelf));
        Assert.Equal(new[] { true, true, false }, player.AllTeasers.Select(t => t.activeSelf));
        Assert.Equal(new[] { 1, 2, 3 }, player.AllTeasers.Select(t => t.transform.Find("Image").GetComponent<Renderer>().material.GetTexture("_MainTex").width));
        Assert.Equal(Cdn + "media/0.mp4", player.myPlayer.url);
        Assert.True(player.Environment.activeSelf && !player.Sphere.activeSelf);

        // After 55 frames (1.1 s), MoveMenu("left") has shifted the catalogue by Offset to x = -2
        // and shown all teasers and both arrows. PlayVideo then plays clip 1, the 360 clip, which
        // swaps Environment for Sphere.
        player.MoveMenu("left");
        Frames(55);
        Assert.Equal(-2f, player.transform.position.x, 3);
        Assert.True(player.AllTeasers.All(t => t.activeSelf) && player.LeftArrow.activeSelf && player.RightArrow.activeSelf);
        player.PlayVideo();
        Frames(2);
        Assert.Contains("VideoPlayer plays " + Cdn + "media/1.mp4", Log());
        Assert.True(player.Sphere.activeSelf && !player.Environment.activeSelf);

        // Gazing at the third teaser moves the position to 2 and the catalogue to x = -4 (2 ×
        // Offset). At that position the left arrow and the first teaser are hidden.
        player.AllTeasers[2].GetComponent<VRInteractiveItem>().Over();
        Until(() => player.curPos == 2);
        Frames(55);
        Assert.Equal(-4f, player.transform.position.x, 3);
        Assert.False(player.LeftArrow.activeSelf || player.AllTeasers[0].activeSelf);
    }

    [Fact]
    public void ACatalogueLargerThanMaxClipsShowsTheFirstMaxClips()
    {
        // With three clips listed and maxClips 2, only two teasers exist, and only two clones of
        // the template are in the scene.
        VideoLoaderPlayer player = Catalogue(2);
        Assert.Equal(2, player.AllTeasers.Length);
        Assert.Equal(2, GameObject.all.Count(g => g.name == "Teaser(Clone)"));
    }
}
