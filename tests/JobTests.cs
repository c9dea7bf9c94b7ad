/*
 * Drives the game through the example's command reader and checks what a player would see and
 * hear: positions, shown objects, animator values, playing clips and printed lines. Every test
 * resets the shared host, sends console output to a fresh log, registers the scenes and loads one,
 * then types commands that each run whole frames. Objects are looked up by exact, unique name, and
 * log lines are counted by their text after the time stamp. The host, input and console are
 * static, so tests rely on Reset and on running one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does, types the player's commands and looks at what a
// player would see and hear. In the level granny pauses at x 14 until 2 s, walks left to x 9 by 4.5 s,
// is upstairs from then to about 9 s; the wardrobe is at x 3, the broken object at x 6, stairs at -4.
public class JobTests
{
    static StringWriter log;

    static void Start(int scene, params string[] commands)
    {
        // Reset comes first so that objects, coroutines, time and input from an earlier test are
        // gone. Register then precedes the load, which calls the builder stored for the index.
        Host.Reset();
        Console.SetOut(log = new StringWriter());
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Type(commands);
    }

    static void Type(params string[] commands) => Array.ForEach(commands, Commands.Run);
    /// <summary>
    /// Single throws unless exactly one object has the name, so each lookup also asserts
    /// uniqueness, as in the bare Player lookup after a scene change.
    /// </summary>
    static GameObject Find(string name) => Host.objects.Single(o => o.name == name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static Vector3 At(string name) => Find(name).transform.position;
    static bool Shown(string name) => Find(name).activeSelf;
    static object Anim(string name, string key) => Get<Animator>(name).values.GetValueOrDefault(key);
    static int Count(string line) => log.ToString().Split('\n').Count(l => l.EndsWith("] " + line));

    static string Playing(string name)
    {
        AudioSource source = Get<AudioSource>(name);
        return source.isPlaying ? source.clip.name : null;
    }

    [Fact]
    public void WalkMovesFacesAndPlaysFootstepsOnlyWhileMoving()
    {
        Start(1, "right 1");
        // At speed 3, 50 frames give 3 units; the range leaves room for falling a little short.
        Assert.InRange(At("Player").x, 2.9f, 3f);
        Assert.Equal("footsteps", Playing("Player"));
        Assert.Equal(1f, Anim("Player", "horizontalSpeed"));
        Type("left 0.1");
        Assert.Equal(-1, Find("Body").transform.localScale.x);
        Type("wait 0.1");
        Assert.Null(Playing("Player"));
        Assert.Equal(0f, Anim("Player", "horizontalSpeed"));
    }

    [Fact]
    public void GrannyPausesWalksAtHerOwnSpeedAndReachesAnotherHeightAtOnce()
    {
        Start(1, "wait 1");
        Assert.Equal(new Vector3(14, 0, 0), At("Granny"));
        Type("wait 2");
        // At 3 s she has walked since 2 s at speed 2: 14 − 2 = 12, facing left.
        Assert.InRange(At("Granny").x, 11.9f, 12.1f);
        Assert.Equal(-1, Find("Granny").transform.localScale.x);
        Type("wait 1.6");
        // At 4.6 s she has reached x 9 at 4.5 s and gone to y 5 with no walk in between.
        Assert.Equal(new Vector3(9, 5, 0), At("Granny"));
        Type("wait 3");
        // At 7.6 s, a range of 11 to 11.3 fits her leaving x 9 at 6.5 s after a 2 s wait and
        // walking right 2.2 units at speed 2.
        Assert.InRange(At("Granny").x, 11f, 11.3f);
        Assert.Equal(1, Find("Granny").transform.localScale.x);
        Type("send Granny Step");
        Assert.StartsWith("step", Playing("Granny"));
    }

    [Fact]
    public void BeingSeenLosesOnceAndStopsEveryone()
    {
        Start(1, "right 3");
        Vector3 player = At("Player"), granny = At("Granny");
        Type("right 1");
        Assert.True(Shown("LoseUI"));
        Assert.Equal(true, Anim("Granny", "shocked"));
        Assert.Equal(1, Count("Player animator: lose"));
        Assert.Equal("metal gear", Playing("AudioManager"));
        // Positions equal to those after "right 3" show that the loss came during it and that
        // nothing has moved since, the held right key included.
        Assert.Equal(player, At("Player"));
        Assert.Equal(granny, At("Granny"));
    }

    [Theory, InlineData(true), InlineData(false)]
    public void TheWardrobeBlocksHerSight(bool wardrobe)
    {
        // The player is near x 3 at 1 s. At 4.5 s granny at x 9 looks 6 units left, reaching x 3,
        // and the wardrobe box begins at 3.75, ahead of the player's box at 3.5.
        Start(1, "right 1");
        Find("Wardrobe").SetActive(wardrobe);
        Type("wait 3.5");
        Assert.Equal(!wardrobe, Shown("LoseUI"));
    }

    [Fact]
    public void AnInteractableShowsItsIconAndLeavingAnyTriggerResetsTheDisplay()
    {
        // Holding left for 1.5 s at speed 3 puts the player near x −4.5, inside the stairs'
        // trigger, which spans −5 to −3.
        Start(1, "left 1.5");
        Assert.True(Shown("Bubble"));
        Assert.Equal("stairs", Get<SpriteRenderer>("PlayerIdeaSprite").sprite.name);
        Type("right 1");
        Assert.False(Shown("Bubble"));
        Assert.Equal("0%", Get<TextMeshProUGUI>("ProgressBar").text);
        Assert.Equal(false, Anim("Player", "isReparing"));
    }

    [Fact]
    public void HeldJumpReactsAtMostTwiceASecond()
    {
        Start(1, "right 1", "wait 3.5", "right 1", "jump 1.2", "wait 0.6");
        // A 1.2 s hold allows reactions at 0, 0.5 and 1 s, which makes three plays.
        Assert.Equal(3, Count("hammering plays on BrokenObject"));
    }

    [Fact]
    public void ReactWithoutTargetRunsTheTargetlessReactionsAndTheSoundWaitsItsDelay()
    {
        // With the player far away, React runs without a target. The sound's 0.5 s delay means
        // silence at 0.4 s and playing by 0.6 s.
        Start(1, "send BrokenObject React", "wait 0.4");
        Assert.Equal(1, Count("REPAIR"));
        Assert.Null(Playing("BrokenObject"));
        Type("wait 0.2");
        Assert.Equal("hammering", Playing("BrokenObject"));
    }

    [Fact]
    public void RepairLocksThePlayerFillsTheBarAndWins()
    {
        Start(1, "right 1", "wait 3.5", "right 1", "jump 0.1");
        Vector3 player = At("Player");
        Type("right 1.5");
        Assert.False(Shown("Bubble"));
        Assert.True(Shown("ProgressBar"));
        // About 1.6 s of a 3 s repair gives 1.6 / 3 ≈ 53%, inside 50 to 56. The held right key
        // leaves the locked player where it was.
        Assert.InRange(Get<Slider>("ProgressBar").value, 50, 56);
        Assert.Equal(player, At("Player"));
        Type("wait 1.5");
        Assert.False(Shown("ProgressBar"));
        Assert.False(Get<Interactable>("BrokenObject").enabled);
        Assert.True(Shown("Repaired") && !Shown("Broken") && Shown("WinUI"));
        Assert.Equal(true, Anim("Player", "victory"));
        Assert.Equal("fanfare", Playing("AudioManager"));
        Type("jump 0.1", "wait 1");
        Assert.False(Shown("ProgressBar"));
        Assert.Equal(1, Count("hammering plays on BrokenObject"));
        Assert.Equal(1, Count("Player animator: victory"));
        // As another interactable with the same repair asset would: the new repair starts from 0.
        Get<Interactable>("BrokenObject").enabled = true;
        Type("jump 0.1");
        Assert.Equal(1, Count("Player animator: victory"));
    }

    [Fact]
    public void BeingSeenDuringTheRepairStopsItWithNoVictory()
    {
        // The repair starts near 2.1 s. Granny, walking left from x 14 at speed 2, comes within 6
        // of x 6 near 3 s, well before a 3 s repair could end.
        Start(1, "right 2", "jump 0.1", "wait 4");
        Assert.True(Shown("LoseUI"));
        Assert.False(Shown("WinUI") || Shown("Repaired"));
    }

    [Fact]
    public void ARetryRepairsFromNothing()
    {
        // The retry's repair has run 1.5 s of its 3 s, so a value near 50% shows it began from
        // nothing rather than carrying on from the first attempt.
        Start(1, "right 2", "jump 0.1", "wait 1", "send Menu ChangeScene 1", "right 1", "wait 3.5", "right 1", "jump 0.1", "wait 1.4");
        Assert.InRange(Get<Slider>("ProgressBar").value, 47, 53);
        Assert.False(Shown("WinUI"));
    }

    [Fact]
    public void StairsTakeThePlayerUpAndMoveWithoutTargetOnlyLogs()
    {
        Start(1, "left 1.5", "send Stairs React");
        // React without a target reaches the move reaction, which only logs. Holding jump at the
        // stairs then takes the player to the upper floor at (−4, 5).
        Assert.Equal(1, Count("Need a object to move"));
        Assert.Equal(0, At("Player").y);
        Type("jump 0.1");
        Assert.Equal(new Vector3(-4, 5, 0), At("Player"));
    }

    [Fact]
    public void MenuHidesItsPanelsLoadsTheLevelAndQuits()
    {
        Start(0);
        Assert.False(Shown("WinUI") || Shown("LoseUI"));
        Type("send Menu ChangeScene 1");
        Assert.Equal(1, Count("1 escena cargada"));
        Find("Player");
        Type("send Menu ExitGame");
        Assert.Equal(1, Count("Salir del juego"));
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void OneOfEachManagerAndANewLevelsOwnTakeOver()
    {
        Start(0, "wait 0.1");
        Assert.False(GameManager.IsGameOver());
        GameObject music = Find("MusicManager");
        Type("send Menu ChangeScene 1", "right 3", "send Menu ChangeScene 1", "wait 0.1");
        // After two reloads the first MusicManager is still the one found, still playing, and
        // started only once.
        Assert.Same(music, Find("MusicManager"));
        Assert.Equal("music", Playing("MusicManager"));
        Assert.Equal(1, Count("music plays on MusicManager"));
        Assert.False(GameManager.IsGameOver());
        // Managers are added by hand here. Both later lookups require a single object of each
        // name, so only one GameManager and one AudioManager may remain.
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("AudioManager").AddComponent<AudioManager>();
        Type("right 3");
        Assert.Single(Host.objects, o => o.name == "GameManager");
        Assert.Equal("metal gear", Playing("AudioManager"));
    }

    [Fact]
    public void MichuMeowsAndScratchesOnOneSource()
    {
        Start(1, "wait 0.1", "send Michu Meow");
        Assert.Equal("meow", Playing("Michu"));
        Type("send Michu Scratch");
        Assert.Equal("scratch", Playing("Michu"));
    }
}
