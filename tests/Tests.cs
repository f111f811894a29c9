/*
 * Checks the menu and game scenes of Example end to end through the player loop. The constructor
 * resets the shared static state (objects, AudioManager.instance, mute), loads the menu and runs
 * one frame so its scripts awaken and start. Each test then presses buttons directly and advances
 * time with Example.Run, 50 frames a second. Play reloads scene 1 and takes its new Gameplay,
 * whose private fields the helpers read by reflection. Heard captures console output, where sounds
 * appear as "♪ name" and warnings as "Warning: ...".
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class Tests
{
    // Offsets from the enemy's hand (1 rock, 2 paper, 3 scissors): the next hand beats it.
    const int Draw = 0, Win = 1, Lose = 2;

    Gameplay game;

    public Tests()
    {
        PlayerLoop.objects.Clear();
        AudioManager.instance = null;
        AudioListener.pause = false;
        Example.Load();
        Example.Run(0.02);
    }

    static string Heard(Action act)
    {
        var was = Console.Out;
        var heard = new StringWriter();
        Console.SetOut(heard);
        act();
        Console.SetOut(was);
        return heard.ToString();
    }

    FieldInfo Field(string name) => typeof(Gameplay).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);

    T Get<T>(string field) => (T)Field(field).GetValue(game);

    bool Shown(string field) => Get<GameObject>(field).activeSelf;

    void Play()
    {
        // Uses the first active LoadScreenOnClick, so it works from the menu or as a restart in
        // the game; the frame after lets the new scene's scripts start.
        Object.FindObjectOfType<LoadScreenOnClick>().LoadByIndex(1);
        Example.Run(0.02);
        game = Object.FindObjectOfType<Gameplay>();
    }

    /// <summary>
    /// Presses the hand at offset from the enemy's: for rng 3 (scissors), Win picks index (3 - 1 +
    /// 1) % 3 = 0, Rock, and Draw picks Scissors itself.
    /// </summary>
    void Move(int offset) => new Action[] { game.Rock, game.Paper, game.Scissors }[(Get<int>("rng") - 1 + offset) % 3]();

    [Fact]
    public void StartGivesEachSoundItsSourceAndPlaysBgm()
    {
        var manager = AudioManager.instance;
        Assert.Equal(3, manager.sounds.Select(s => s.source).Distinct().Count());
        Assert.All(manager.sounds, s => Assert.Equal((manager.gameObject, s.clip, s.volume, s.pitch, s.loop, s.name == "BGM"),
            (s.source.gameObject, s.source.clip, s.source.volume, s.source.pitch, s.source.loop, s.source.isPlaying)));
    }

    [Fact]
    public void OneAudioManagerAcrossSceneLoads()
    {
        var first = AudioManager.instance;
        Play();
        Object.FindObjectOfType<LoadScreenOnClick>().LoadByIndex(0);
        // Reloading the menu builds a second AudioManager; it is expected to remove itself without
        // getting sources or replaying BGM over 5 frames.
        var copy = PlayerLoop.objects.Last(g => g.GetComponent<AudioManager>() != null);
        Assert.DoesNotContain("BGM", Heard(() => Example.Run(0.1)));
        Assert.Same(first, AudioManager.instance);
        Assert.Single(PlayerLoop.objects, g => g.GetComponent<AudioManager>() != null);
        Assert.Null(copy.GetComponent<AudioSource>());
    }

    [Fact]
    public void UnknownSoundWarnsAndPlaysNothing()
    {
        string heard = Heard(() => AudioManager.instance.Play("Fanfare"));
        Assert.Contains("Warning: Sound: Fanfare", heard);
        Assert.DoesNotContain("♪", heard);
        Assert.Single(AudioManager.instance.sounds, s => s.source.isPlaying);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void WinScoresOnceAndStartsAShorterRound(int enemy)
    {
        Play();
        Field("rng").SetValue(game, enemy);
        Assert.Contains("♪ WinSound", Heard(() => Move(Win)));
        // Further presses in the same frame are expected not to score again.
        Move(Win);
        Move(Lose);
        Assert.Equal("Score: 1", Get<Text>("scoreText").text);
        Example.Run(1.1);
        // Run(1.1) is 55 frames; the next round expects maxTime 0.3 s below the first round's 10.
        Assert.Equal(9.7f, Get<float>("maxTime"), 3);
        Assert.InRange(Get<float>("currTime"), 9.5f, 9.7f);
        Assert.False(Shown("lose") || Shown("RestartButton"));
    }

    [Theory]
    [InlineData(Lose)]
    [InlineData(Draw)]
    public void LossAndDrawLoseTheRound(int move)
    {
        Play();
        Assert.Contains("♪ LoseSound", Heard(() => Move(move)));
        Assert.True(Shown("lose"));
        Move(Win);
        // The restart button is expected between 45 and 55 frames after the loss.
        Example.Run(0.9);
        Assert.False(Shown("RestartButton"));
        Example.Run(0.2);
        Assert.True(Shown("RestartButton") && Shown("lose"));
        Assert.Equal("Score: 0", Get<Text>("scoreText").text);
    }

    [Fact]
    public void TimerCountsDownAndLosesAtZero()
    {
        Play();
        // Play's frame plus 249 make 250 frames of 0.02 s, half of the 10 s round.
        Example.Run(4.98);
        Assert.Equal("5.00", Get<Text>("timerText").text);
        Assert.Equal(0.5f, Get<Image>("Bar").fillAmount, 2);
        Assert.Contains("♪ LoseSound", Heard(() => Example.Run(5.1)));
        Assert.True(Shown("lose"));
    }

    [Fact]
    public void ThirtyWinsWinTheGameAndStopTheTimer()
    {
        Play();
        for (int i = 0; i < 30; i++)
        {
            Move(Win);
            Example.Run(1.1);
        }
        string time = Get<Text>("timerText").text;
        Example.Run(2);
        Assert.True(Shown("win") && Shown("RestartButton"));
        Assert.Equal(time, Get<Text>("timerText").text);
    }

    [Fact]
    public void RestartAfterALossStartsAFreshRound()
    {
        Play();
        Move(Win);
        Example.Run(1.1);
        Move(Lose);
        Example.Run(1.1);
        Play();
        Assert.Equal("Score: 0", Get<Text>("scoreText").text);
        Assert.Equal(10f, Get<float>("maxTime"));
        Assert.False(Shown("lose") || Shown("RestartButton"));
    }

    [Fact]
    public void MuteToggles()
    {
        var mute = Object.FindObjectOfType<MuteScript>();
        mute.Mute();
        Assert.True(AudioListener.pause);
        mute.Mute();
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void QuitEndsThePlayerLoop()
    {
        Object.FindObjectOfType<QuitOnClick>().Quit();
        Assert.False(PlayerLoop.running);
    }
}
