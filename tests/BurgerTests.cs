/*
 * Builds a training scene by hand, with a camera that plays sounds, a burger timer, a spawner with
 * two spawn points and a burger prefab. It then checks that a burger next to the camera is eaten,
 * that the next burger appears at the other point, and that the timer counts down until its object
 * is gone.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class BurgerTests
{
    [Fact]
    public void BurgersNearTheCameraAreEatenForTimeUntilTheCounterRunsOut()
    {
        New("training");
        GameObject cam = Go("cam", typeof(AudioSource), typeof(AudioFX));
        Sounds(cam, cam.GetComponent<AudioSource>(), "BurgerEaten", "TimerLow");
        BurgerTimer timer = Add<BurgerTimer>("GameTimer");
        timer.Counter = Go("Counter", typeof(RectTransform), typeof(Text));
        BurgerSpawner spawner = Add<BurgerSpawner>("Spawner");
        spawner.SpawnPositions.Add(Go("Spawn0", new Vector3(5, 0, 0)).transform);
        // Spawn1 lies 0.5 from the origin and Spawn0 lies 5 away; only the burger at the near
        // point is eaten in the next frame.
        spawner.SpawnPositions.Add(Go("Spawn1", new Vector3(0, 0, 0.5f)).transform);
        BurgerWatcher prefab = Add<BurgerWatcher>("Burger", new Vector3(100, 0, 0));
        prefab.BurgerSpawner = spawner;
        prefab.BurgerTimer = timer;
        spawner.Burger = prefab.gameObject;
        Frames(1);
        Assert.All(spawner.SpawnPositions, p => Assert.False(p.gameObject.activeSelf));
        GameObject first = GameObject.Find("Burger(Clone)");
        Near(new Vector3(0, 0, 0.5f), first.transform.position);

        Frames(1);
        Assert.True(first == null);
        Near(new Vector3(5, 0, 0), GameObject.Find("Burger(Clone)").transform.position);
        Assert.Equal(19f, timer.timer);
        Assert.Equal("19", timer.Counter.GetComponent<Text>().text);
        Assert.Contains("plays BurgerEaten", Log());

        timer.StartTimer();
        // 18 frames of 0.5 s make 9 s, which takes the counter from 19 to 10.
        Frames(18, 0.5f);
        Assert.Equal("10", timer.Counter.GetComponent<Text>().text);
        Assert.Contains("plays TimerLow", Log());
        Frames(1, 0.5f);
        Assert.Equal("9", timer.Counter.GetComponent<Text>().text);
        Assert.Contains("plays TimerLow", Log());
        Frames(16, 0.5f);
        Assert.Equal("1", timer.Counter.GetComponent<Text>().text);
        Assert.True(timer != null);
        // With these frames, 39 frames of 0.5 s, or 19.5 s, have passed since StartTimer, which is
        // more than the 19 s that were left.
        Frames(4, 0.5f);
        Assert.True(timer == null);
        Assert.Equal("training", SceneManager.GetActiveScene().name);
    }
}
