using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Does the host's part that Unity and the game's scene would do: builds the objects that the scene
// holds, runs frames and takes the keys typed in.
public static class Program
{
    private const float FRAME_SECONDS = 1 / 60f;

    /// <summary>
    /// Builds the objects that the scene would hold, with the prefabs kept out of the scene.
    /// </summary>
    public static void BuildScene()
    {
        var scoreText = new GameObject("Score Text");
        scoreText.AddComponent<Text>();
        scoreText.AddComponent<Score>();

        var ball = Engine.Prefab("Ball");
        ball.transform.localScale = new Vector3(0.25f, 0.25f, 1);
        ball.AddComponent<Ball>();
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<Collider2D>();

        // Above the seesaws
        var ballSpawner = new GameObject("Ball Spawner");
        ballSpawner.transform.position = new Vector3(0, 5, 0);
        ballSpawner.AddComponent<BallSpawner>().ballPrefab = ball;

        var zoneSpawner = new GameObject("Zone Spawner").AddComponent<ZoneSpawner>();
        zoneSpawner.winningZonePrefab = ZonePrefab("Winning Zone", "WinningObject");
        zoneSpawner.losingZonePrefab = ZonePrefab("Losing Zone", "LosingObject");

        // The key pairs that the instructions name, left to right across the middle
        var keyPairs = new[] { (KeyCode.Q, KeyCode.W), (KeyCode.O, KeyCode.P), (KeyCode.Z, KeyCode.X), (KeyCode.N, KeyCode.M), (KeyCode.G, KeyCode.H) };
        for (int i = 0; i < keyPairs.Length; i++)
        {
            var (left, right) = keyPairs[i];
            var seesaw = new GameObject("Seesaw " + left + right);
            seesaw.transform.position = new Vector3(-4 + 2 * i, 0, 0);
            var tilter = seesaw.AddComponent<Seesaw>();
            tilter.tiltLeftKey = left;
            tilter.tiltRightKey = right;
        }
    }

    // Unit size, so that the zone's scale is its size
    private static GameObject ZonePrefab(string name, string tag)
    {
        var zone = Engine.Prefab(name);
        zone.tag = tag;
        zone.AddComponent<ZoneMover>();
        zone.AddComponent<Collider2D>();
        return zone;
    }

    /// <summary>
    /// Each line of input is a number of frames, then the names of the keys held during them.
    /// </summary>
    public static void Main()
    {
        BuildScene();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || !int.TryParse(words[0], out int frames) || frames < 0
                || words.Skip(1).Any(word => !Enum.GetNames<KeyCode>().Contains(word)))
            {
                Console.WriteLine("Cannot read \"" + line + "\"; expected a number of frames, then key names such as Return or Q");
                continue;
            }

            var keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
            for (int i = 0; i < frames; i++)
            {
                Engine.RunFrame(FRAME_SECONDS, keys);
            }

            Console.WriteLine(GameObject.Find("Score Text").GetComponent<Text>().text);
            foreach (var seesaw in UnityEngine.Object.FindObjectsOfType<Seesaw>())
            {
                Console.WriteLine("  " + seesaw.tiltLeftKey + seesaw.tiltRightKey + ": " + seesaw.transform.eulerAngles.z + " degrees");
            }
        }
    }
}
