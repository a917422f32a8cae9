/*
 * The tests build the game with Program.BuildScene, run it with Engine.RunFrame at sixty frames a
 * second, and read results back from the scene: the "Score Text" object's Text, the Ball and
 * ZoneMover components, and the seesaws' angles. The helpers find objects by the names BuildScene
 * gives them, so renaming any of those names breaks every lookup. Most tests begin with
 * StartLevelOne and then check what a set number of frames, keys or added balls leads to.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, since the stand-in's scene is shared: xunit runs its tests one at a time, each from an
// empty scene.
public class GameTests
{
    private const float FRAME_SECONDS = 1 / 60f;

    /// <summary>
    /// Engine keeps its scene in static fields, and xunit makes a new instance for each test, so
    /// clearing the scene here drops whatever the previous test left behind.
    /// </summary>
    public GameTests()
    {
        Engine.Clear();
    }

    private static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame(FRAME_SECONDS, keys);
        }
    }

    private static string ShownText() => GameObject.Find("Score Text").GetComponent<Text>().text;

    private static Score Score() => GameObject.Find("Score Text").GetComponent<Score>();

    private static BallSpawner Spawner() => GameObject.Find("Ball Spawner").GetComponent<BallSpawner>();

    private static Ball[] Balls() => Object.FindObjectsOfType<Ball>();

    private static GameObject[] Zones() => Object.FindObjectsOfType<ZoneMover>().Select(z => z.gameObject).ToArray();

    private static void StartLevelOne()
    {
        Program.BuildScene();
        // The first frame, with no keys, runs Start on each behaviour and shows the instructions.
        // Return is held only on the second frame, which starts level one, as
        // ReturnStartsLevelOneOnce checks.
        Frames(1);
        Frames(1, KeyCode.Return);
    }

    private static void DropBall(float x)
    {
        Object.Instantiate(Spawner().ballPrefab, new Vector3(x, 0, 0), Quaternion.identity);
        // Seventy frames is about 1.17 seconds. Velocity changes before position, so the ball
        // falls about 6.8 units in that time, and the assertion expects it to be gone by then.
        Frames(70);
        Assert.Empty(Balls());
    }

    [Fact]
    public void ScoreShowsTheLevelAndProgressCappedAt100()
    {
        var scoreText = new GameObject("Score Text");
        var text = scoreText.AddComponent<Text>();
        var score = scoreText.AddComponent<Score>();
        score.SetLevel(1);
        // The asserted strings imply that 67 balls fill a level: 33 / 67 = 49.25%, shown as 49.3,
        // and 33 + 47 = 80 stays shown as 100.0.
        score.IncrementBalls(33);
        score.ContinuouslyShowPercentage();
        Frames(1);
        Assert.Equal("Level 1 Progress: 49.3%", text.text);

        score.IncrementBalls(47);
        Frames(1);
        Assert.Equal("Level 1 Progress: 100.0%", text.text);

        score.ClearPercentage();
        Frames(1);
        Assert.Equal("Level 1 Progress: 0.0%", text.text);
    }

    [Fact]
    public void ExampleRunsTypedFramesAndSkipsUnreadableLines()
    {
        var stdout = System.Console.Out;
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        // In order, the lines give one idle frame, sixty frames with Return held, an unreadable
        // line, ten frames of Q, and ten frames of Q with W. At 6 degrees a frame, QW reaches 60
        // degrees, and holding both keys keeps it there, so two lines report 60.
        System.Console.SetIn(new System.IO.StringReader("1\n60 Return\nten Q\n10 Q\n10 Q W\n"));
        try
        {
            Program.Main();
        }
        finally
        {
            // Restored in finally, so a throwing Main does not leave later tests writing into the
            // StringWriter.
            System.Console.SetOut(stdout);
        }

        var lines = output.ToString().Split('\n').Select(l => l.Trim()).ToList();
        Assert.StartsWith("Control the tilters using the key pairs: \"QW\", \"OP\", \"ZX\", \"NM\", \"GH\".", lines[0]);
        Assert.Contains("Level 1 Progress: 0.0%", lines);
        Assert.Contains(lines, l => l.StartsWith("Cannot read \"ten Q\""));
        Assert.Equal(2, lines.Count(l => l == "QW: 60 degrees"));
    }

    [Fact]
    public void ReturnStartsLevelOneOnce()
    {
        Program.BuildScene();
        Frames(1);
        Assert.Equal("Control the tilters using the key pairs: \"QW\", \"OP\", \"ZX\", \"NM\", \"GH\".  Press [ENTER] to continue", ShownText());

        Frames(10, KeyCode.Return);
        Assert.Equal("Level 1 Progress: 0.0%", ShownText());
        Assert.Equal("WinningObject", Assert.Single(Zones()).tag);
        Assert.NotEmpty(Balls());
    }

    [Fact]
    public void SeesawTurnsOnlyWithItsOwnKeys()
    {
        Program.BuildScene();
        var seesaw = GameObject.Find("Seesaw QW").transform;
        Frames(1, KeyCode.Q);
        Assert.Equal(6f, seesaw.eulerAngles.z);
        Frames(2, KeyCode.W);
        // From 6 degrees, two frames of W give -6 degrees, which Transform.Wrap reports as 354.
        Assert.Equal(354f, seesaw.eulerAngles.z);
        Frames(1, KeyCode.Q, KeyCode.W);
        Frames(1, KeyCode.O, KeyCode.P, KeyCode.Z, KeyCode.X, KeyCode.N, KeyCode.M, KeyCode.G, KeyCode.H);
        Assert.Equal(354f, seesaw.eulerAngles.z);
    }

    [Fact]
    public void FullProgressAdvancesLevelsToTheWinScreenAndReturnRestarts()
    {
        StartLevelOne();
        Frames(60);
        Assert.Equal(0f, Assert.Single(Zones()).transform.position.x);

        // Adding 67 balls fills the level. The test then expects level 2 to add a losing zone at x
        // = 3.
        Score().IncrementBalls(67);
        Frames(2);
        Assert.StartsWith("Level 2 Progress: ", ShownText());
        Assert.Equal(2, Zones().Length);
        Assert.Contains(Zones(), z => z.tag == "LosingObject" && z.transform.position.x == 3f);

        Score().IncrementBalls(67);
        // On level three, the test expects both zones to reach x = 4 after 300 frames (5 seconds),
        // and x = -4 after another 300.
        Frames(1);
        Frames(300);
        Assert.Equal(2, Zones().Length);
        Assert.All(Zones(), z => Assert.Equal(4f, z.transform.position.x, 0.05f));
        Frames(300);
        Assert.All(Zones(), z => Assert.Equal(-4f, z.transform.position.x, 0.05f));

        Score().IncrementBalls(67);
        Frames(120);
        Assert.StartsWith("You Win!", ShownText());
        Assert.Empty(Zones());
        Assert.Empty(Balls());

        Frames(1, KeyCode.Return);
        Frames(1);
        Assert.Equal("Level 1 Progress: 0.0%", ShownText());
        Assert.Single(Zones());
    }

    [Fact]
    public void BallCountsOnlyAfterAWinningZoneAndNoLosingZone()
    {
        StartLevelOne();
        // Spawning is stopped, so only dropped balls count. One ball is 1 / 67 ≈ 1.5%, and the
        // test expects a ball at x = 3 to add nothing.
        Spawner().StopBallSpawns();
        DropBall(0);
        Assert.Equal("Level 1 Progress: 1.5%", ShownText());
        DropBall(3);
        Assert.Equal("Level 1 Progress: 1.5%", ShownText());

        Score().IncrementBalls(67);
        Frames(1);
        DropBall(0.5f);
        Assert.Equal("Level 2 Progress: 0.0%", ShownText());
    }

    [Fact]
    public void SpawnerMakesTenBallsASecondUntilStopped()
    {
        StartLevelOne();
        Frames(61);
        Assert.Equal(10, Balls().Length);
        Assert.All(Balls(), b => Assert.InRange(b.transform.position.x, -4.9f, 4.9f));

        Spawner().StopBallSpawns();
        Frames(120);
        Assert.Empty(Balls());
    }

    [Fact]
    public void FramesAloneReachTheWinScreen()
    {
        StartLevelOne();
        // The 30000-frame cap (500 seconds) ends the loop even if the win screen never shows.
        for (int i = 0; i < 30000 && !ShownText().StartsWith("You Win!"); i++)
        {
            Frames(1);
        }
        Assert.StartsWith("You Win!", ShownText());
    }
}
