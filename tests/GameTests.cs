using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One short test for each part of the game, through the start's scenes and the stand-in's loop,
// then the rules they rest on.
public class GameTests : IDisposable
{
    readonly string prefs = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // The file is deleted so the launch sees no saved prefs; the first SetInt writes it again.
        File.Delete(prefs);
        Console.SetOut(output);
        Game.Launch(prefs);
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Game.Run(line);
        }
    }

    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    static string Shown(string path)
    {
        GameObject obj = Game.At(path);
        Text text = obj.GetComponent<Text>();
        Image image = obj.GetComponent<Image>();
        // A Text takes precedence over an Image. An image with no sprite gives null, and an object
        // with neither throws NullReferenceException.
        return text != null ? text.text : image.overrideSprite?.name;
    }

    static GameObject[] Rings()
    {
        return GameObject.FindGameObjectsWithTag("Ring");
    }

    // Drops the first `placed` rings onto the peg and moves the others away from it.
    static void Drop(int placed)
    {
        foreach (GameObject ring in Rings())
        {
            // placed-- counts down across the loop. Drop(1) with four rings puts the first at (0,
            // -30), above the peg's box at x -3 to 3, and the rest at x 60, clear of it. All of
            // them then fall from y -30 under gravity.
            ring.transform.position = new Vector3(placed-- > 0 ? 0 : 60, -30, 0);
        }
    }

    [Fact]
    public void IntroPlaysTheMovieThenOpensTheMenu()
    {
        Run("frames 1");
        Assert.Contains("movie: MainComp.mp4", output.ToString());
        Assert.Equal("Intro", Scene());
        // LoadScene only marks the next scene, so the switch shows after the following frame,
        // which loads it before anything else.
        Run("frames 1");
        Assert.Equal("MenuScene", Scene());
    }

    [Fact]
    public void MenuShowsSavedLevelsUnlockedWithTheirStars()
    {
        Run("frames 2");
        // With no saved prefs the first level is open with zero stars and the second is locked.
        Assert.False(Game.At("Level001/Lock").activeSelf);
        Assert.Equal("Stars0", Shown("Level001/stars"));
        Assert.True(Game.At("Level001/btn").activeSelf);
        Assert.False(Game.At("Level002/btn").activeSelf);
        PlayerPrefs.SetInt("Level010", 3);
        // SetInt has already written the file, so the relaunch reads Level010 = 3 back.
        Game.Launch(prefs);
        Run("frames 2");
        Assert.Equal("Stars3", Shown("Level010/stars"));
        Run("click Level010/btn levelTen", "frames 1");
        Assert.Equal("Level010", Scene());
    }

    [Fact]
    public void ButtonsOpenALevelTheMenuAndASceneByIndex()
    {
        Run("frames 2", "click Level001/btn levelOne", "frames 1");
        Assert.Equal("Level001", Scene());
        SceneManager.LoadScene(1);
        // Index 1 is MenuScene, and LoadByIndex 4 opens build index 4, which is Level003.
        Run("frames 1", "click Level001/btn LoadByIndex 4", "frames 1");
        Assert.Equal("Level003", Scene());
        SceneManager.LoadScene(1);
        Run("frames 1");
        GameObject levels = GameObject.Find("Levels");
        Run("click Level001/btn menuLevel", "frames 1");
        Assert.Equal("MenuScene", Scene());
        // The reload builds a new Levels object rather than keeping the old one.
        Assert.NotSame(levels, GameObject.Find("Levels"));
    }

    [Fact]
    public void SoundButtonMutesTheMusicHereAndInALevel()
    {
        Run("frames 2", "click Sound ChangeVolume");
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().mute);
        Assert.Equal("VolumeOFF", Shown("Sound"));
        Run("click Level001/btn levelOne", "frames 1");
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void QuitEndsTheGameAndTheSoundIsOnAtTheNextLaunch()
    {
        Run("frames 2", "click Sound ChangeVolume", "click Quit Quit");
        Assert.True(Player.Quit);
        Game.Launch(prefs);
        Run("frames 2");
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().mute);
        Assert.Equal("VolumeON", Shown("Sound"));
    }

    [Fact]
    public void LevelSpawnsFreeColouredRingsThatTouchesPush()
    {
        Run("frames 2", "click Level001/btn levelOne", "frames 1");
        GameObject[] rings = Rings();
        Assert.Equal(4, rings.Length);
        foreach (GameObject a in rings)
        {
            // Ring boxes are 10 wide, so being at least 10 apart on x or on y means no two spawned
            // rings overlap.
            Assert.All(rings.Where(b => b != a), b => Assert.True(Math.Abs(a.transform.position.x - b.transform.position.x) >= 10 || Math.Abs(a.transform.position.y - b.transform.position.y) >= 10));
        }
        Assert.Equal(4, rings.Select(r => r.GetComponent<MeshRenderer>().material.color).Distinct().Count());
        // x 100 and x 1000 lie in the left and right halves and push rings left and right. x 540
        // is exactly half of the 1080 width: it counts as the right half for the effect but moves
        // no ring sideways. Every push also lifts the rings.
        foreach (var (x, dx, side) in new[] { (100, -1, -33), (1000, 1, 33), (540, 0, 33) })
        {
            Vector3[] before = rings.Select(r => r.transform.position).ToArray();
            Run("touch " + x, "frames 5");
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(dx, Math.Sign(rings[i].transform.position.x - before[i].x));
                Assert.True(rings[i].transform.position.y > before[i].y);
            }
            Transform[] effects = GameObject.Find("ThrustBubbles").transform.Cast<Transform>().ToArray();
            // After each touch exactly one effect child remains, at x -33 or 33 depending on the
            // side.
            Assert.Equal(side, Assert.Single(effects).position.x);
        }
    }

    [Fact]
    public void RingOnThePegCounts()
    {
        Run("frames 2", "click Level001/btn levelOne", "frames 1");
        Drop(1);
        Run("frames 100");
        Assert.Equal("1/4", Shown("Canvas/Count"));
        // With one of four rings placed, the count reads 1/4 and the progress value is 25.
        Assert.Equal(25, Game.At("Canvas/Progress").GetComponent<Slider>().value);
    }

    [Fact]
    public void LevelEndsInWinWithAllPlacedAndScoresTheShareWhenTimeIsUp()
    {
        Run("frames 2", "click Level001/btn levelOne", "frames 1");
        Drop(4);
        // 100 frames are 2 s of play.
        Run("frames 100");
        Assert.True(Game.At("WinPanel").activeSelf);
        Assert.Equal("Stars3", Shown("Canvas/Stars"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level001"));
        Assert.True(PlayerPrefs.HasKey("Level002"));
        PlayerPrefs.SetInt("Level002", 2);
        // The next frame leaves the value saved for Level002 as it is.
        Run("frames 1");
        Assert.Equal(2, PlayerPrefs.GetInt("Level002"));
        Run("click Canvas Replay", "frames 1");
        Drop(1);
        // The 990 frames after the one-frame reload are 19.8 s of play, and the timer then shows
        // 10.
        Run("frames 990");
        Assert.Equal("10", Shown("Canvas/Timer"));
        Run("frames 520");
        // 520 more frames, or 10.4 s, run the timer out. With one ring of four the level is lost
        // with no stars, while the Level001 best of 3 is kept.
        Assert.Equal("0", Shown("Canvas/Timer"));
        Assert.True(Game.At("LoosePanel").activeSelf);
        Assert.Equal("Stars0", Shown("Canvas/Stars"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level001"));
    }

    [Fact]
    public void PauseFreezesPlayResumesReplayRestartsAndToMenuLeaves()
    {
        // This pauses during Level003, build index 4, and ten frames after pausing the timer still
        // reads 29.
        Run("frames 2", "click Level001/btn LoadByIndex 4", "frames 1", "click Canvas Pause", "frames 10");
        Vector3 frozen = GameObject.Find("R1").transform.position;
        Assert.True(Game.At("PausePanel").activeSelf);
        Assert.Equal("29", Shown("Canvas/Timer"));
        Run("frames 50");
        Assert.Equal(frozen, GameObject.Find("R1").transform.position);
        Run("click Canvas Play", "frames 1");
        Assert.NotEqual(frozen, GameObject.Find("R1").transform.position);
        Assert.False(Game.At("PausePanel").activeSelf);
        Drop(1);
        Run("frames 100", "click Canvas Replay", "frames 1");
        Assert.Equal("Level003", Scene());
        // Replay reloads the same level with the count back at 0/4 and the timer at 29.
        Assert.Equal("0/4", Shown("Canvas/Count"));
        Assert.Equal("29", Shown("Canvas/Timer"));
        Run("click Canvas ToMenu", "frames 3");
        Assert.Equal("MenuScene", Scene());
    }

    [Fact]
    public void FishComeAndSwimLeftAndBubblesRise()
    {
        Run("frames 2", "click Level001/btn levelOne", "frames 149");
        Assert.Null(GameObject.Find("Fish(Clone)"));
        // Before 150 frames, 3 s, no fish exists, while the bubbles gain 50 particles each frame:
        // 149 × 50 = 7450.
        Assert.Equal(149 * 50, GameObject.Find("Bubbles").GetComponent<ParticleSystem>().particleCount);
        Run("frames 3");
        Transform fish = GameObject.Find("Fish(Clone)").transform;
        // The fish spawns at x 80, so any x below that means it has already moved left.
        Assert.True(fish.position.x < 80);
        fish.position = new Vector3(-84.95f, 0, 0);
        Run("frames 2");
        // Once moved to x -84.95, the fish is removed from the scene within two frames.
        Assert.DoesNotContain(fish.gameObject, Player.Objects);
        Run("frames 1250");
        // After 1250 more frames, 25 s, exactly one fish is in the scene.
        Assert.Single(Player.Objects, o => o.name == "Fish(Clone)");
    }

    [Fact]
    public void SetScoreBandsGiveStarsAndState()
    {
        Run("frames 2", "click Level001/btn levelOne", "frames 1");
        RingController rc = GameObject.Find("GameController").GetComponent<RingController>();
        // The bands are: below 50 loses with 0 stars, 50 to 75 give 1, 76 to 99 give 2 and 100
        // gives 3. The rows rise in order, and each also checks the saved stars and the Stars
        // sprite.
        foreach (var (points, stars, state) in new[] { (49, 0, "Loose"), (50, 1, "Win"), (75, 1, "Win"), (76, 2, "Win"), (99, 2, "Win"), (100, 3, "Win") })
        {
            rc.SetScore(points);
            Assert.Equal(state, rc.GetState());
            Assert.Equal(stars, PlayerPrefs.GetInt("Level001"));
            Assert.Equal("Stars" + stars, Shown("Canvas/Stars"));
        }
    }

    [Fact]
    public void MenuStarSpriteFollowsTheSavedStars()
    {
        Run("frames 2");
        for (int stars = 0; stars <= 4; stars++)
        {
            // Level001 to Level005 get 0 to 4 stars.
            PlayerPrefs.SetInt("Level00" + (stars + 1), stars);
        }
        Game.Launch(prefs);
        Run("frames 2");
        for (int stars = 0; stars <= 3; stars++)
        {
            Assert.Equal("Stars" + stars, Shown("Level00" + (stars + 1) + "/stars"));
        }
        // Four stars have no sprite among Stars0 to Stars3, so Level005 shows none.
        Assert.Null(Shown("Level005/stars"));
    }
}
