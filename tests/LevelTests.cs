/*
 * Tests the level flow: the start countdown, the level timer, the Escape key, the level order,
 * scene loads that need the network, the menu buttons, the display panels, the scoreboard, the
 * date check and the character choice. Each test starts from Scene.New, which resets the host and
 * PlayerPrefs and builds objects under an inactive root. The scripts wake on the first Frames or
 * Wake call, so every field the test sets before that is in place when they wake. Frames then
 * advances time in fixed steps. The asserts read component state, PlayerPrefs, the captured
 * console log or the active scene's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRStandardAssets.Examples;
using VRStandardAssets.Utils;
using Xunit;
using static Scene;

public class LevelTests
{
    /// <summary>
    /// Builds a Countdown with its counter text, overlay and camera UI. VRCameraUI starts inactive
    /// so that the first test can see the countdown turn it back on. Button passes a parent so the
    /// menu button sits under the countdown, which lets MenuButtonsHoverResetTheBarAndLeadOn find
    /// the countdown through transform.parent.
    /// </summary>
    static Countdown Countdown(Transform parent = null)
    {
        Countdown countdown = Add<Countdown>("Countdown", Vector3.zero, parent);
        // Scene.Go hands RectTransform to the GameObject constructor and adds the other components
        // afterwards, so the Text gets a RectTransform.
        countdown.Counter = Go("Counter", typeof(RectTransform), typeof(Text));
        countdown.CountdownOverlay = Go("Overlay");
        countdown.VRCameraUI = Go("VRCameraUI");
        countdown.VRCameraUI.SetActive(false);
        return countdown;
    }

    [Fact]
    public void TheCountdownCountsFiveToOneThenStartsTheLevel()
    {
        StrechManager tower = ClimbTests.Tower();
        Countdown countdown = Countdown();
        GameObject progressbar = Go("Progressbar");
        Selector selector = PlayerTests.Selectable("Button", new Vector3(0, 2, 1));
        countdown.InteractiveItemsInThisScene.Add(selector);
        GameObject timers = Go("GameTimer", typeof(GameTimer));
        BurgerTimer burger = Go("GameTimeCountdown", typeof(RectTransform), typeof(Text), typeof(BurgerTimer)).GetComponent<BurgerTimer>();
        burger.Counter = burger.gameObject;
        // Set beforehand so that the last asserts can show the countdown writes it back as
        // "false".
        PlayerPrefs.SetString("JustDied", "true");
        // One 0.1 s frame wakes the scene. The button, progress bar, burger timer and tower must
        // all still be off at this point.
        Frames(1, 0.1f);
        Assert.False(selector.enabled || progressbar.activeSelf || burger.Counter.activeSelf || tower.started);
        // The gaze enters while the selector is still disabled and is never left. The last assert
        // checks that the bar fills once the countdown enables the selector.
        selector.GetComponent<VRInteractiveItem>().Over();

        Text counter = countdown.Counter.GetComponent<Text>();
        var shown = new List<string>();
        // Runs at most 100 frames of 0.1 s while the countdown object is active. A text is
        // recorded only when it differs from the last one recorded, so each digit appears once
        // however many frames it stays. On the first pass LastOrDefault is null, so the first text
        // is always recorded.
        for (int i = 0; i < 100 && countdown.gameObject.activeSelf; i++)
        {
            if (shown.LastOrDefault() != counter.text) shown.Add(counter.text);
            Frames(1, 0.1f);
        }
        Assert.Equal(new[] { "5", "4", "3", "2", "1" }, shown);
        Assert.True(selector.enabled && progressbar.activeSelf && burger.Counter.activeSelf && countdown.VRCameraUI.activeSelf);
        Assert.False(countdown.CountdownOverlay.activeSelf || countdown.gameObject.activeSelf);
        Assert.True(burger.running && tower.started);
        Assert.Equal("false", PlayerPrefs.GetString("JustDied"));
        // Five frames of 0.1 s add 0.5 s. The range 0.45 to 0.65 leaves room for the frame in
        // which the timer started.
        Frames(5, 0.1f);
        Assert.InRange(timers.GetComponent<GameTimer>().timer, 0.45f, 0.65f);
        Assert.True(selector.SelectionBar.fillAmount > 0);
    }

    /// <summary>
    /// While the timer is stopped, 0.3 s of frames leave "00.00". After StartTimer, five frames of
    /// 0.25 s give 1.25 s, shown as "01.25": two digits, a point, then two decimals. After
    /// StopTimer the value holds, and ResetTimer shows zero again on the next frame.
    /// </summary>
    [Fact]
    public void TheLevelTimerRunsOnlyWhileStartedAndShowsTwoDecimals()
    {
        New();
        GameTimer timer = Add<GameTimer>("GameTimer");
        Text text = Go("BigTimer", typeof(RectTransform), typeof(Text), typeof(BigTimer)).GetComponent<Text>();
        Frames(3, 0.1f);
        Assert.Equal("00.00", text.text);
        timer.StartTimer();
        Frames(5, 0.25f);
        Assert.Equal("01.25", text.text);
        timer.StopTimer();
        Frames(3, 0.25f);
        Assert.Equal("01.25", text.text);
        timer.ResetTimer();
        Frames(1);
        Assert.Equal("00.00", text.text);
    }

    [Fact]
    public void EscapeGoesBackToTheStudio()
    {
        // Two frames let EscGlobalBack wake before the key is pressed. The assert confirms that no
        // scene change happened on its own.
        New("level_seesaw");
        Add<EscGlobalBack>("EscGlobalBack");
        Frames(2);
        Assert.Equal("level_seesaw", SceneManager.GetActiveScene().name);
        Host.Press(KeyCode.Escape);
        Frames(1);
        Assert.Equal("studio", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// In level_tower the SceneName text reads "Tower". NextLevel from that level loads
    /// level_platform, the wrap-around the test name refers to.
    /// </summary>
    [Fact]
    public void TheLevelLabelAndNextLevelFollowTheOrderAndWrapAfterTheTower()
    {
        New("level_tower");
        Text label = Go("SceneName", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        LevelManager levels = Add<LevelManager>("LevelManager");
        Frames(1);
        Assert.Equal("Tower", label.text);
        levels.NextLevel();
        Frames(1);
        Assert.Equal("level_platform", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ANetworkSceneLoadsOneSecondLaterOnlyWhenOnline()
    {
        New("studio");
        NetworkCheck network = Go("_MAIN", typeof(NetworkCheck)).GetComponent<NetworkCheck>();
        // Disabling the component stops it from changing isOnline itself, so only the test sets
        // it.
        network.enabled = false;
        LoadScene load = Add<LoadScene>("VideoButton");
        load.SceneName = "videos";
        load.requiresNetwork = true;
        // Offline, GoToScene still leaves studio loaded after 60 frames of 0.02 s, which is 1.2 s.
        // Online, 45 frames (0.9 s) are not yet enough, but 55 frames (1.1 s) are.
        Frames(1);
        load.GoToScene();
        Frames(60);
        Assert.Equal("studio", SceneManager.GetActiveScene().name);
        network.isOnline = true;
        load.GoToScene();
        Frames(45);
        Assert.Equal("studio", SceneManager.GetActiveScene().name);
        Frames(10);
        Assert.Equal("videos", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Starts a fresh level_rings scene with an object named "cam" and a countdown. Under the
    /// countdown it puts a button carrying Button, VRInteractiveItem, Selector and ButtonSelector,
    /// with a bar image and a red hover color. One frame wakes it all.
    /// </summary>
    static ButtonSelector Button()
    {
        New("level_rings");
        Go("cam");
        Countdown countdown = Countdown();
        GameObject go = Go("Button", Vector3.zero, countdown.transform, typeof(Button), typeof(VRInteractiveItem), typeof(Selector), typeof(ButtonSelector));
        go.GetComponent<Selector>().SelectionBar = Add<Image>("Bar");
        go.GetComponent<ButtonSelector>().hoverColor = new Color(1, 0, 0, 1);
        Frames(1);
        return go.GetComponent<ButtonSelector>();
    }

    [Fact]
    public void MenuButtonsHoverResetTheBarAndLeadOn()
    {
        ButtonSelector buttons = Button();
        Image bar = buttons.GetComponent<Selector>().SelectionBar;
        // HandleOver sets the button's normal color to hoverColor. HandleOut sets it back to
        // default(Color), all zeros, and empties the bar. ResetBar empties the bar on its own.
        buttons.HandleOver();
        Assert.Equal(new Color(1, 0, 0, 1), buttons.GetComponent<Button>().colors.normalColor);
        bar.fillAmount = 0.5f;
        buttons.HandleOut();
        Assert.Equal(default(Color), buttons.GetComponent<Button>().colors.normalColor);
        Assert.Equal(0f, bar.fillAmount);
        bar.fillAmount = 0.5f;
        buttons.ResetBar();
        Assert.Equal(0f, bar.fillAmount);

        Countdown countdown = buttons.transform.parent.GetComponent<Countdown>();
        // SkipCountDown hides both the countdown object and its overlay at once, without running
        // the count.
        buttons.SkipCountDown();
        Assert.False(countdown.gameObject.activeSelf || countdown.CountdownOverlay.activeSelf);
        buttons.GoToMainMenu();
        Frames(1);
        Assert.Equal("studio", SceneManager.GetActiveScene().name);

        // Button calls Scene.New again, so this part starts from a fresh scene and fresh
        // PlayerPrefs. After the reload the old button is destroyed, which is why Unity's == null
        // holds, and "Restarted" is left as "true".
        buttons = Button();
        buttons.RestartLevel();
        Frames(1);
        Assert.True(buttons == null && PlayerPrefs.GetString("Restarted") == "true");
        Assert.Equal("level_rings", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OnlyTheChosenPanelIsShownWithTheDateRedirectAndTheNetworkFallback()
    {
        New("studio");
        ShowDisplay show = Add<ShowDisplay>("Displays");
        // Builds six panels, 0 to 5. Each string below shows one character per panel, and 1 means
        // the panel is active.
        show.Display = Enumerable.Range(0, 6).Select(i => Go("Panel" + i)).ToArray();
        NetworkCheck network = Go("_MAIN", typeof(NetworkCheck)).GetComponent<NetworkCheck>();
        network.enabled = false;
        Wake();
        Func<string> shown = () => string.Concat(show.Display.Select(d => d.activeSelf ? "1" : "0"));
        // Offline, ShowDisplayByID(0) shows only panel 5, and ShowDisplayScreen with DisplayID 2
        // shows only panel 0. Once online, ShowDisplayScreen shows panel 2 itself.
        // ShowDisplayByID(1) with DisplayID 4 shows panel 4.
        show.ShowDisplayByID(0);
        Assert.Equal("000001", shown());
        show.DisplayID = 2;
        show.ShowDisplayScreen();
        Assert.Equal("100000", shown());

        network.isOnline = true;
        show.ShowDisplayScreen();
        Assert.Equal("001000", shown());
        show.DisplayID = 4;
        show.ShowDisplayByID(1);
        Assert.Equal("000010", shown());
    }

    [Fact]
    public void TheScoreboardShowsTheTitleAndPlaceholders()
    {
        New("studio");
        ShowScoreboard board = Add<ShowScoreboard>("Scoreboard");
        // The six texts are assigned in the order the expected array lists them: title, name list,
        // score list, player name, player score, rank.
        Text[] texts = Enumerable.Range(0, 6).Select(i => Add<Text>("Text" + i)).ToArray();
        board.DisplayTitle = texts[0];
        board.DisplayNameList = texts[1];
        board.DisplayScoreList = texts[2];
        board.DisplayPlayername = texts[3];
        board.DisplayPlayerscore = texts[4];
        board.DisplayPlayerRank = texts[5];
        Wake();
        // With only the level number and a title passed, the title is shown and every other field
        // keeps its fixed placeholder text.
        board.LoadScoreData(3, "Turm");
        Assert.Equal(new[] { "Turm", "[...]", "[...]", "Spielername", "00.000", "Rang: 00" }, texts.Select(t => t.text));
    }

    [Fact]
    public void TheDateCheckPrintsWhichSideOfTheFirstBlockDateItIs()
    {
        New("studio");
        Add<CheckDate>("CheckDate");
        // One CheckDate uses its default date and the other an earlier TestDate. After one frame
        // the log holds one line from each.
        Add<CheckDate>("EarlyCheckDate").TestDate = new DateTime(2017, 5, 1);
        Frames(1);
        Assert.Equal("beep\nHello\n", Log());
    }

    [Fact]
    public void TheCharacterChoiceIsShownSwitchedInCloseUpAndSaved()
    {
        New("studio");
        // Both prefs are written before the first frame, so on waking the selector shows the saved
        // name and character 1, the second model.
        PlayerPrefs.SetString("Playername", "Alex");
        PlayerPrefs.SetInt("Character", 1);
        CharacterSelector choice = Go("Characters", typeof(Collider), typeof(CharacterSelector)).GetComponent<CharacterSelector>();
        choice.MyCam = Go("cam");
        choice.Character = new[] { Go("Male"), Go("Female") };
        choice.CharacterLabel = new[] { Add<Image>("MaleLabel"), Add<Image>("FemaleLabel") };
        choice.Controller = new[] { Add<Animator>("MaleAnimator"), Add<Animator>("FemaleAnimator") };
        choice.TextSpielername = Add<Text>("Name");
        choice.Buttons = Go("Buttons");
        choice.CamCloseupPos = Go("Closeup", new Vector3(1, 2, 3)).transform;
        Frames(1);
        Assert.Equal("Alex", choice.TextSpielername.text);
        Assert.True(choice.Character[1].activeSelf && !choice.Character[0].activeSelf && !choice.Buttons.activeSelf);

        // EnterCloseup sets "walk" on the shown character's animator, shows the buttons, disables
        // the collider and moves the camera to CamCloseupPos (1, 2, 3). SwitchToMale swaps which
        // model is active and starts its animator walking.
        choice.EnterCloseup();
        Assert.True(choice.Controller[1].GetBool("walk") && choice.Buttons.activeSelf && !choice.GetComponent<Collider>().enabled);
        Near(new Vector3(1, 2, 3), choice.MyCam.transform.position);
        choice.SwitchToMale();
        Assert.True(choice.Character[0].activeSelf && !choice.Character[1].activeSelf && choice.Controller[0].GetBool("walk"));
        // LeaveCloseup saves the current choice (0 after SwitchToMale), re-enables the collider
        // and moves the camera to (20, 4, 15), a position the test never sets.
        choice.LeaveCloseup();
        Assert.True(PlayerPrefs.GetInt("Character") == 0 && choice.GetComponent<Collider>().enabled);
        Near(new Vector3(20, 4, 15), choice.MyCam.transform.position);

        choice.LoadSettingsScene();
        Frames(1);
        Assert.Equal("settings", SceneManager.GetActiveScene().name);
    }
}
