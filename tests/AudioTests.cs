/*
 * Drives AudioFX and AudioMenu through the Scene helpers and checks which clip each call plays,
 * and at what pitch, by reading back the text that Log returns.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class AudioTests
{
    [Fact]
    public void EachStartPlaysTheNamedClip()
    {
        New();
        GameObject cam = Go("cam", typeof(AudioSource), typeof(AudioFX));
        AudioFX afx = Sounds(cam, cam.GetComponent<AudioSource>(), "Applause", "Jump", "Splash", "BurgerEaten");
        Frames(1);
        afx.SoundEvent = AudioFX.ClipName.Applause;
        afx.PlayFX();
        Assert.Same(afx.Applause, afx.AudioSource.clip);
        afx.PlayEditorClip();
        afx.PlayClip("BurgerEaten");
        // Three play calls give four lines: a bare Applause line comes first, and every play is at
        // pitch 1.00.
        Assert.Equal("Applause\nAudioSource plays Applause at pitch 1.00\nAudioSource plays Applause at pitch 1.00\nAudioSource plays BurgerEaten at pitch 1.00\n", Log());

        afx.PlayClipDelayed("Splash", 0.5f);
        // At the default frame step, 20 frames fall short of the 0.5 s delay and 26 frames reach
        // it.
        Frames(20);
        Assert.Equal("", Log());
        Frames(6);
        Assert.Contains("plays Splash", Log());

        afx.PlayClip("Jump");
        Assert.InRange(afx.AudioSource.pitch, 0.5f, 1f);
        PlayerPrefs.SetInt("Character", 1);
        afx.SoundEvent = AudioFX.ClipName.Jump;
        afx.PlayFX();
        Assert.InRange(afx.AudioSource.pitch, 1f, 1.5f);
        // Reading the log here drops the earlier plays, just as the empty log after the first
        // check shows, so the next check sees only what the lower-case call writes.
        Log();
        // A name that differs only in case plays nothing and sets the pitch back to 1, after the
        // Jump calls above had moved it.
        afx.PlayClip("jump");
        Assert.Equal(1f, afx.AudioSource.pitch);
        Assert.Equal("", Log());
    }

    [Fact]
    public void MenuSoundsPlayTheirClipsInOrder()
    {
        New("studio");
        AudioMenu menu = Go("Menu", typeof(AudioSource), typeof(AudioMenu)).GetComponent<AudioMenu>();
        menu.AudioSource = menu.GetComponent<AudioSource>();
        // Each Play method plays the clip at its own place in this array: select, switch, exit,
        // enter.
        menu.AudioClips = new[] { Clip("select"), Clip("switch"), Clip("exit"), Clip("enter") };
        Frames(1);
        menu.PlaySelect();
        menu.PlaySwitch();
        menu.PlayExit();
        menu.PlayEnter();
        Assert.Equal("AudioSource plays select at pitch 1.00\nAudioSource plays switch at pitch 1.00\nAudioSource plays exit at pitch 1.00\nAudioSource plays enter at pitch 1.00\n", Log());
    }
}
