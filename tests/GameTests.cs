/*
 * Plays the game end to end: each test resets the static engine, builds the program's scene, and
 * drives it with the same text commands the program accepts ("tap", "drag", "wait"). Host.Frame
 * advances the engine one frame. Console output is captured to check the log lines the game
 * prints. Shared state lives in the engine and in PlayerPrefs, so every test starts from
 * Host.Reset and a removed prefs file, and Start resets again so one test can begin several runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The engine is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the game does, from the start: the scene the program builds, fed the program's own commands.</summary>
public class GameTests
{
    /// <summary>
    /// Collects everything the engine and game write to the console, across every run in a test, so
    /// counts in one test include earlier runs.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this setup runs before every test; the prefs
    /// file is deleted before any run can read it.
    /// </summary>
    public GameTests()
    {
        Host.Reset();
        File.Delete("PlayerPrefs.txt");
        System.Console.SetOut(output);
    }

    static Main Start(int saved = 0)
    {
        Host.Reset();
        // Zero means no saved stage, so the key is left unset and the game uses its default.
        if (saved != 0) PlayerPrefs.SetInt("levelUnlocked", saved);
        var main = Program.BuildScene();
        // One frame lets the scene's start-up logic run before the test looks at it.
        Host.Frame();
        return main;
    }

    static void Play(params string[] commands)
    {
        foreach (var command in commands) Program.Command(command);
    }

    /// <summary>A tap at world x, then time for the next shot to be allowed.</summary>
    static void Shoot(params float[] xs)
    {
        // Screen x is 540 plus 20 per world unit, so world -10 becomes tap 340 and world 10
        // becomes tap 940; the 0.35 s wait lets the next shot through.
        foreach (var x in xs) Play("tap " + (540 + 20 * x), "wait 0.35");
    }

    /// <summary>
    /// Null means the label is hidden, which the tests use for "no message shown".
    /// </summary>
    static string Shown(Main main) => main.levelDisplay.activeInHierarchy ? main.levelDisplay.GetComponent<TextMeshProUGUI>().text : null;

    /// <summary>
    /// Yields every descendant of t, each child before its own children, but never t itself.
    /// </summary>
    static IEnumerable<Transform> All(Transform t) => t.Cast<Transform>().SelectMany(c => All(c).Prepend(c));

    /// <summary>
    /// Instantiated prefabs carry Unity's "(Clone)" suffix, so this finds only the spawned level.
    /// </summary>
    static GameObject Level(int n) => GameObject.Find("Level" + n + "(Clone)");

    [Fact]
    public void NewGameShowsTheSavedStageThenOneIdleShot()
    {
        var main = Start();
        Assert.Equal("STAGE 1", Shown(main));
        // The level has not appeared at 1.37 s after the tap, but it has after another 0.1 s.
        Play("tap 540", "wait 1.37");
        Assert.Null(Level(1));
        Play("wait 0.1");
        Assert.Null(Shown(main));
        Assert.NotNull(Level(1));
        Assert.Equal(new Vector3(0, -35, -10), main.currentBullet.transform.position);
        // Exactly one console line is "BULLET", so only one idle shot was made.
        Assert.Single(output.ToString().Split('\n'), "BULLET");
        Assert.DoesNotContain("Exception", output.ToString());

        Assert.Equal("STAGE 2", Shown(Start(2)));
        // A saved value past the last stage falls back to stage 1.
        Assert.Equal("STAGE 1", Shown(Start(17)));
    }

    [Fact]
    public void TouchAimsTheIdleShotAndDragMovesIt()
    {
        var main = Start();
        // The drag runs from 740 to 340, giving direction -400, and the shot follows to world
        // (340-540)/20 = -10.
        Play("wait 1.5", "drag 740 340");
        Assert.Equal(-10, main.currentBullet.transform.position.x);
        Assert.Equal("Touch : Moving in direction(-400.00, 0.00)", main.m_Text.text);
        Assert.Contains("m_Text: Touch : Begun in direction", output.ToString());
        Assert.Equal(2, main.currentBullet.transform.lossyScale.x);
    }

    [Fact]
    public void OnlyAShortTapFiresAndNotTooSoonAfterTheLast()
    {
        var main = Start();
        // Ending at 940 moves the idle shot to world x 20 while y stays at -35.
        Play("wait 1.5", "drag 540 940");
        var shot = main.currentBullet;
        Assert.Equal(-35, shot.transform.position.y);
        Play("tap 940");
        Assert.True(shot.transform.Find("shape").GetComponent<BoxCollider>().enabled);
        Play("wait 0.05");
        Assert.Same(shot, main.currentBullet);
        Play("wait 0.05");
        var next = main.currentBullet;
        Assert.NotSame(shot, next);
        Assert.Equal(new Vector3(20, -35, -10), next.transform.position);
        Assert.False(next.transform.Find("shape").GetComponent<BoxCollider>().enabled);
        Assert.True(shot.transform.position.y > -35);
        // This tap comes only 0.1 s after the last shot fired, so it is refused and the new shot
        // stays at y -35.
        Play("tap 940", "wait 0.2");
        Assert.Equal(-35, next.transform.position.y);
        Play("wait 1.5");
        // Unity's == reports a destroyed object as null, so the fired shot has been removed.
        Assert.True(shot == null);
    }

    [Fact]
    public void AShotFillsTheHeartItReachesAndLaterShotsPassThrough()
    {
        var main = Start();
        Play("wait 1.5");
        var heart = Level(1).transform.Find("Heart/HeartShape");
        var shot = main.currentBullet;
        Shoot(-10);
        Play("wait 1");
        Assert.Same(main.fullHeart, heart.GetComponent<Renderer>().material);
        Assert.False(heart.GetComponent<BoxCollider>().enabled);
        Assert.Equal(1, main.totalHits);
        Assert.True(shot == null);
        shot = main.currentBullet;
        Shoot(-10);
        Play("wait 0.8");
        // At the same x, the second shot travels past the filled heart instead of stopping there.
        Assert.True(shot != null && shot.transform.position.y > 12);
        Assert.Equal(1, main.totalHits);
    }

    [Fact]
    public void FillingEveryHeartCompletesTheStageAndANewRunResumesAtTheNext()
    {
        var main = Start();
        Play("wait 1.5");
        Shoot(-10, 0, 10);
        // Waits up to 120 frames for the completion message rather than a fixed time.
        for (int i = 0; i < 120 && Shown(main) != "COMPLETED"; i++) Host.Frame();
        Assert.Equal("COMPLETED", Shown(main));
        Assert.Null(Level(1));
        // The next stage's label replaces COMPLETED only between 0.92 and 0.97 s after the tap.
        Play("tap 540", "wait 0.92");
        Assert.Equal("COMPLETED", Shown(main));
        Play("wait 0.05");
        Assert.Equal("STAGE 2", Shown(main));
        Assert.Equal(2, PlayerPrefs.GetInt("levelUnlocked"));
        Assert.DoesNotContain("[interstitial ad]", output.ToString());
        Assert.DoesNotContain("Exception", output.ToString());

        Assert.Equal("STAGE 2", Shown(Start()));
    }

    [Fact]
    public void AfterAnEvenStageTheInterstitialShowsThenTheNextStageLoads()
    {
        var main = Start(2);
        Play("wait 1.5");
        // Stage 2 has five hearts across x -16 to 16.
        Shoot(-16, -8, 0, 8, 16);
        Play("wait 2");
        var log = output.ToString();
        // A missing entry gives IndexOf -1, so these checks compare the order of the three log
        // lines.
        Assert.True(log.IndexOf("COMPLETED") < log.IndexOf("[interstitial ad]"));
        Assert.True(log.IndexOf("[interstitial ad]") < log.IndexOf("STAGE 3"));
        Assert.Equal("STAGE 3", Shown(main));
    }

    [Fact]
    public void ADaggerEndsTheGameAndTheNextTouchRestartsAtTheSavedStage()
    {
        var main = Start();
        Play("wait 1.5");
        // A dagger placed at x 0 sits in the path of the single shot at x 0.
        Object.Instantiate(main.Dagger).transform.position = new Vector3(0, 0, -10);
        Shoot(0);
        Play("wait 1");
        Assert.Equal("GAME OVER", Shown(main));
        Assert.Null(Level(1));
        Assert.Equal(0, main.totalHits);
        Play("tap 540");
        Assert.Equal("STAGE 1", Shown(main));
    }

    [Fact]
    public void AfterTheLastStageTheGameIsCompletedAndStartsOverAtStageOne()
    {
        var main = Start(16);
        Play("wait 1.5");
        Shoot(-20, -20, -14, -14, 14, 14, 20, 20);
        Play("wait 2");
        Assert.Contains("[interstitial ad]", output.ToString());
        Assert.Equal("GAME COMPLETED\nMORE LEVELS SOON", Shown(main));
        Assert.Equal(1, PlayerPrefs.GetInt("levelUnlocked"));
        Play("tap 540");
        Assert.Equal("STAGE 1", Shown(main));
    }

    [Fact]
    public void EveryStageLoadsItsLevelAndStartsItsScript()
    {
        // Stages 10 and 11 load Level11 and Level10, so the stage number does not always match the
        // level name.
        int[] order = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 11, 10, 12, 13, 14, 15, 16 };
        for (int stage = 1; stage <= 16; stage++)
        {
            var main = Start(stage);
            Play("wait 1.5");
            Host.Frame();
            var level = Level(order[stage - 1]).transform;
            var hearts = All(level).Where(t => t.GetComponent<Heart>() != null).ToList();
            Assert.Equal(hearts.Count, main.totalHearts);
            var moving = hearts.Concat(All(level).Where(t => t.GetComponent<Dagger>() != null)).ToList();
            var before = moving.Select(t => t.position).ToList();
            Play("wait 1.5");
            // Only stages above 3 have a heart or dagger that moves within 1.5 s.
            Assert.Equal(stage > 3, moving.Where((t, i) => !t.position.Equals(before[i])).Any());
            Assert.Equal(stage == 8 ? 1.517516f : 2f, main.bulletScale);
            if (stage == 9) Assert.NotEqual(0, level.Find("Group").localEulerAngles.z);
        }
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void Benchmark03SpawnsLabelsOfTheChosenKind()
    {
        Program.BuildBenchmark(new[] { "Benchmark03", "0", "3" });
        Host.Frame();
        Assert.Equal(3, output.ToString().Split('\n').Count(l => l == "New Game Object: @"));
        Assert.Equal("@", GameObject.Find("New Game Object").GetComponent<TextMeshPro>().text);

        // Output is not cleared here, so the count of 6 below is 3 from the first run plus 3 new
        // labels.
        Host.Reset();
        var font = Program.BuildBenchmark(new[] { "Benchmark03", "1", "3" }).TheFont;
        Host.Frame();
        Assert.Equal(6, output.ToString().Split('\n').Count(l => l == "New Game Object: @"));
        var label = GameObject.Find("New Game Object");
        Assert.Equal("@", label.GetComponent<TextMesh>().text);
        // With kind 1 the labels are TextMesh objects that share the returned font's material.
        Assert.Same(font.material, label.GetComponent<Renderer>().sharedMaterial);
    }
}
