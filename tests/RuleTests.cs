/*
 * Checks edge rules of the same scene: wrapping background steps, picker listeners dropped on
 * close, loads of absent names, scoring a shared combination only once and keeping that count
 * across restarts, per-band spawning, spawn power mapping, aborted sessions, a zero score floor,
 * achievement tiers and when the tutorial ends.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests : SceneTest
{
    [Fact]
    public void HoldingRepeatsAndTheBackgroundWrapsAtBothEnds()
    {
        Start(Music("Song", 0.001f, 0.001f));
        // Holding Next for 2.1 s repeats the step until the camera entry, which shows the
        // WebCamTexture and no background sprite. Prev from there wraps back to Stage.
        Do("down Next", "wait 2.1");
        string look = Look();
        Assert.Contains("CameraQuad: texture WebCamTexture", look);
        Assert.DoesNotContain("BackgroundSprite", look);
        Do("up Next", "click Prev");
        Assert.Contains("BackgroundSprite: sprite Stage", Look());
    }

    [Fact]
    public void ClosingThePickerDropsItsListeners()
    {
        Start(Music("Song", 0.001f, 0.001f));
        Do("click Color", "click Close");
        // Showing the picker again after Close and picking blue must leave Pond untinted, because
        // Close removed the listener that applied the colour.
        ColorPickerController.Show(Color.white);
        Do("pick 0 0 1 1");
        Assert.Contains("BackgroundSprite: sprite Pond RGBA(1, 1, 1, 1)", Look());
    }

    [Fact]
    public void LoadingANameWithNoFileChangesNothing()
    {
        Start(Music("Song", 0.001f, 0.001f));
        // Loading a name with no saved file keeps the Forest set by Next.
        Do("click Next", "load Missing");
        Assert.Contains("BackgroundSprite: sprite Forest", Look());
    }

    [Fact]
    public void ASharedCombinationScoresOnce()
    {
        Start(Music("Song", 0.001f, 0.001f));
        // Sharing the same combination twice posts PhotographersScore only once.
        Do("click Share", "wait 2", "click Share", "wait 2");
        Assert.Single(Regex.Matches(output.ToString(), "PhotographersScore"));
    }

    [Fact]
    public void ThePhotographersScoreSurvivesARestart()
    {
        Start(Music("Song", 0.001f, 0.001f));
        Do("click Share", "wait 2");
        Restart(Music("Song", 0.001f, 0.001f));
        // After a restart, a changed background shared again posts score 2, so the count carried
        // over from the first run.
        Do("click Next", "click Share", "wait 2");
        Assert.Contains("Social: score 2 on PhotographersScore", output.ToString());
    }

    [Fact]
    public void EachSpawnerListensToItsOwnBand()
    {
        PlayerPrefs.SetInt("needTutorial", 0);
        // With no steady level, only the 2 kHz spawner fires, and every bonus it makes sits at x =
        // 3.
        Start(Music("Song", 0f, 0.5f));
        Do("click Start", "wait 5");
        Assert.NotEmpty(Engine.Active<Bonus>());
        Assert.All(Engine.Active<Bonus>(), bonus => Assert.Equal(3f, bonus.transform.position.x));
    }

    [Fact]
    public void SpawnMapsPowerToTheBonusKindAndClamps()
    {
        Start(Music("Song", 0.001f, 0.001f));
        var spawner = GameObject.Find("BonusesSpawner").GetComponent<BonusesSpawner>();
        spawner.Spawn(0, 10);
        spawner.Spawn(1, 80);
        // Power 10 gives a Note, 80 gives a Chord, and 200 is clamped to a Star. Side 0 places a
        // bonus at x = -3 and side 1 at x = 3.
        spawner.Spawn(0, 200);
        Bonus[] shown = Engine.Active<Bonus>().ToArray();
        Assert.Equal(new[] { "Note(Clone)", "Chord(Clone)", "Star(Clone)" }, shown.Select(bonus => bonus.gameObject.name));
        Assert.Equal(new[] { -3f, 3f, -3f }, shown.Select(bonus => bonus.transform.position.x));
    }

    [Fact]
    public void StoppingASessionSavesAndPostsNothing()
    {
        PlayerPrefs.SetInt("needTutorial", 0);
        Start(Music("Song", 0.2f, 0.5f));
        // Stop after 6 s of play must post no score, leave the record at 0 and hide the Stop
        // button.
        Do("click Start", "mouse 0 down", "mouse 1 down", "wait 6", "click Stop", "wait 2");
        Assert.DoesNotContain("Social: score", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("MAXSong", 0));
        Assert.False(Shown("Stop"));
    }

    [Fact]
    public void TheScoreNeverStaysBelowZero()
    {
        PlayerPrefs.SetInt("needTutorial", 0);
        Start(Music("Song", 0.001f, 0.001f));
        // Pressing ZoneLeft with nothing to catch keeps the score at 0 instead of going negative.
        Do("click Start", "wait 4", "mouse 0 down", "wait 0.5");
        Assert.Equal("0♪", GameObject.Find("Score").GetComponent<Text>().text);
    }

    [Fact]
    public void AchievementTiersUnlockAboveTheirThresholds()
    {
        PlayerPrefs.SetInt("DancesCount", 50);
        Start(Music("Song", 0.2f, 0.5f));
        Dance();
        string posted = output.ToString();
        Assert.Contains("Guest", posted);
        Assert.Contains("StarOfDanceFloor", posted);
        // The trailing space makes this check match only the exact name Master. Starting from 50
        // earlier dances, one more unlocks Guest, StarOfDanceFloor and Newbie but neither Master
        // nor Professional.
        Assert.DoesNotContain("achievement Master ", posted);
        Assert.Contains("Newbie", posted);
        Assert.DoesNotContain("Professional", posted);
    }

    [Fact]
    public void TheTutorialRunsUntilASessionEndsAboveFifty()
    {
        Start(Music("Song", 0.2f, 0.5f));
        Do("click Start", "wait 1");
        Assert.True(Shown("HintLeft"));
        // Without needTutorial preset, the hint shows. A session held through to its end turns the
        // tutorial off for the next Start.
        Do("mouse 0 down", "mouse 1 down", "wait 13", "mouse 0 up", "mouse 1 up", "click Start", "wait 1");
        Assert.False(Shown("HintLeft"));
    }
}
