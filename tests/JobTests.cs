/*
 * Drives the example scene through typed commands and checks whole features end to end: stepping
 * and tinting the background, named saves and the autosave, photos and sharing, and dance sessions
 * with their records, social posts and bonuses. Each test builds the scene from generated clips
 * through the base class. It then clicks, waits and presses mouse buttons or pointers. Finally it
 * asserts on the printed scene description, the console lines the services print, files in the
 * temporary data folder, or PlayerPrefs.
 */
using System;
using System.Buffers.Binary;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : SceneTest
{
    [Fact]
    public void BackgroundButtonsStepTheLayerAndAutosave()
    {
        // Quiet music keeps bonuses from spawning. The scene starts on Pond, so one Next click
        // shows Forest and must also write the autosave into the test's folder.
        Start(Music("Song", 0.001f, 0.001f));
        Do("click Next");
        Assert.Contains("BackgroundSprite: sprite Forest", Look());
        Assert.True(File.Exists(Path.Combine(folder, "autoSave.avatar")));
    }

    [Fact]
    public void APickedColourTintsTheBackgroundAndItsButtons()
    {
        Start(Music("Song", 0.001f, 0.001f));
        // The picked red must reach the background sprite and both step buttons, and Close must
        // hide the picker.
        Do("click Color", "pick 1 0 0 1", "click Close");
        string look = Look();
        Assert.Contains("BackgroundSprite: sprite Pond RGBA(1, 0, 0, 1)", look);
        Assert.Contains("Prev: RGBA(1, 0, 0, 1)", look);
        Assert.Contains("Next: RGBA(1, 0, 0, 1)", look);
        Assert.False(Shown("ColorPicker"));
    }

    [Fact]
    public void SavesRestoreEachLayerAndTheAutosaveComesBackAtStart()
    {
        AudioClip[] levels = { Music("One", 0.001f, 0.001f), Music("Two", 0.001f, 0.001f) };
        Start(levels);
        Do("click Two", "click Next", "click Color", "pick 0.5 0.25 1 1", "click Close");
        // Saving under a culture whose decimal separator is a comma, then loading under the
        // invariant culture, checks that the saved colour round-trips whatever culture is current.
        var decimalComma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        decimalComma.NumberFormat.NumberDecimalSeparator = ",";
        CultureInfo.CurrentCulture = decimalComma;
        Do("save Mine");
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Every layer is changed after the save (level One, the next sprite, white), so the
        // asserts after the load prove that each one came back from the file.
        Do("click One", "click Next", "click Color", "pick 1 1 1 1", "click Close", "load Mine");
        Assert.Contains("Toast: Avatar saved", output.ToString());
        byte[] preview = File.ReadAllBytes(Path.Combine(folder, "Mine.avatarPreview"));
        // Reads a big-endian 32-bit integer at byte offset 16 of the preview file and expects 192.
        Assert.Equal(192, BinaryPrimitives.ReadInt32BigEndian(preview.AsSpan(16)));
        Assert.Contains("Score: text \"♫ Two ♫", Look());
        Assert.Contains("sprite Forest RGBA(0.5, 0.25, 1, 1)", Look());

        // After a restart over the same folder, the autosave written by the last load must bring
        // back Forest and level Two without any command.
        Restart(levels);
        string look = Look();
        Assert.Contains("sprite Forest", look);
        Assert.Contains("Score: text \"♫ Two ♫", look);
    }

    [Fact]
    public void PhotoSavesAScreenshotAndShareHandsOneOnAndScores()
    {
        Start(Music("Song", 0.001f, 0.001f));
        // Each wait lets the capture finish before the screenshot files are counted. Photo adds
        // one file and Share adds a second one.
        Do("click Photo", "wait 2");
        Assert.Single(Directory.GetFiles(folder, "Screenshot*.png"));
        Do("click Share", "wait 2");
        Assert.Equal(2, Directory.GetFiles(folder, "Screenshot*.png").Length);
        Assert.Contains("Share sheet: " + folder, output.ToString());
        Assert.Contains("Social: score 1 on PhotographersScore", output.ToString());
    }

    [Fact]
    public void ADanceSessionSavesTheRecordPostsTotalsAndLaterRecreation()
    {
        // The 0.5 high band gives the session something to catch. The record is kept in
        // PlayerPrefs under MAX followed by the song name.
        Start(Music("Song", 0.2f, 0.5f));
        Do("click Song");
        Assert.Contains("Score: text \"♫ Song ♫ / By Ann\"", Look());
        Dance();
        int record = PlayerPrefs.GetInt("MAXSong", 0);
        Assert.True(record > 50);
        Assert.Contains($"/ Max: {record}♪", Look());
        Assert.Contains("Social: score 1 on Fame", output.ToString());
        Assert.Contains("Social: achievement FirstDance 100%", output.ToString());
        Assert.Contains("Ad: interstitial shown", output.ToString());
        Assert.False(Shown("Stop"));
        // The Recreation achievement is only posted after a further 121 s of waiting, not when the
        // session ends.
        Do("wait 121");
        Assert.Contains("Social: achievement Recreation 100%", output.ToString());
    }

    [Fact]
    public void ACaughtBonusGivesTwoPointsAndAMissedOneCostsAccuracy()
    {
        PlayerPrefs.SetInt("needTutorial", 0);
        Start(Music("Song", 0.001f, 0.001f));
        var spawner = GameObject.Find("BonusesSpawner").GetComponent<BonusesSpawner>();
        Do("click Start", "wait 4");
        // Side 1 with power 80 spawns a Chord at x = 3. Holding mouse button 1 for 0.2 s catches
        // it and the score reads 2. The later side-0 bonus is left to pass uncaught.
        spawner.Spawn(1, 80);
        Do("wait 1.1", "mouse 1 down", "wait 0.2", "mouse 1 up", "wait 0.5");
        Assert.Equal("2♪", GameObject.Find("Score").GetComponent<Text>().text);
        spawner.Spawn(0, 80);
        Do("wait 5");
        Assert.Contains("Social: achievement FirstDance", output.ToString());
        Assert.DoesNotContain("Accuracy", output.ToString());
    }

    /// <summary>
    /// A zone counts as pressed while an active Deletor effect is parented to it.
    /// </summary>
    private static bool Pressed(string zone) => Engine.Active<Deletor>().Any(fx => fx.transform.parent.gameObject.name == zone);

    [Fact]
    public void ZonesAnswerToMouseButtonsOnADesktopAndToPointersOnAPhone()
    {
        PlayerPrefs.SetInt("needTutorial", 0);
        Start(Music("Song", 0.001f, 0.001f));
        // On the desktop platform set by the base class, mouse button 0 drives ZoneLeft and button
        // 1 drives ZoneRight, and a pointer press on ZoneLeft is ignored.
        Do("click Start", "mouse 0 down");
        Assert.True(Pressed("ZoneLeft") && !Pressed("ZoneRight"));
        Do("mouse 0 up", "mouse 1 down", "down ZoneLeft");
        Assert.True(!Pressed("ZoneLeft") && Pressed("ZoneRight"));

        Application.platform = RuntimePlatform.Android;
        Restart(Music("Song", 0.001f, 0.001f));
        Do("click Start", "wait 4");
        // On Android, pointers drive the zones. A score of 10.5 is shown as 10, so the fraction is
        // not rounded up.
        GameObject.Find("GameController").GetComponent<GameController>().AddScore(10.5f);
        Do("down ZoneLeft");
        Assert.True(Pressed("ZoneLeft"));
        Assert.Equal("10♪", GameObject.Find("Score").GetComponent<Text>().text);
        Do("up ZoneLeft");
        Assert.False(Pressed("ZoneLeft"));
    }

    [Fact]
    public void TheMenuGlidesInWithInputLockedFadesItsBackdropAndCentresItsTitle()
    {
        Start(Music("Song", 0.001f, 0.001f));
        Color backdrop = GameObject.Find("Backdrop").GetComponent<Image>().color;
        Assert.True(Shown("Locker"));
        // After 2.5 s the slide-in has finished: the input locker is gone, the UI sits within 11
        // units below its rest height, the title is centred, and the backdrop colour has moved
        // from its start.
        Do("wait 2.5");
        Assert.False(Shown("Locker"));
        Assert.InRange(GameObject.Find("UI").transform.localPosition.y, -11f, 0f);
        Assert.Equal(0, GameObject.Find("Title").GetComponent<RectTransform>().anchoredPosition.x);
        Assert.NotEqual(backdrop, GameObject.Find("Backdrop").GetComponent<Image>().color);
    }
}
