using System.Collections.Generic;
using UnityEngine;

// This class is responsible for generating levels, starting/restarting the game, and countng score
public class ZoneSpawner : MonoBehaviour
{
    public GameObject winningZonePrefab;
    public GameObject losingZonePrefab;  

    private const float Z_LAYER = 1.0f;

    /// <summary>
    /// Describes one zone: centre position, scale and whether it moves along the ground.
    /// </summary>
    private class ZoneInfo
    {
        public Vector3 position;
        public Vector3 scale;
        public bool isMoving;

        public ZoneInfo(float x, float y, float width, float height, bool isMoving)
        {
            // Z value is pretty much arbitrary? It is used for overlap arbitration but only matters in 3D space?
            this.position = new Vector3(x, y, Z_LAYER);
            // Scale multiplies the prefab's own size, so width and height are in prefab units.
            this.scale = new Vector3(width, height, Z_LAYER);
            this.isMoving = isMoving;
        }
    }

    // Data model for the configuration of zones we require for a level
    private class LevelConfig
    {
        public List<ZoneInfo> winZones;
        public List<ZoneInfo> loseZones;

        public LevelConfig(List<ZoneInfo> winZones, List<ZoneInfo> loseZones)
        {
            this.winZones = winZones;
            this.loseZones = loseZones;
        }
    }

    // All levels in the game
    private List<LevelConfig> levelConfigs;

    private BallSpawner ballSpawner;
    private Score score;

    // Index into levelConfigs
    private int level;

    // Zones that are relevant
    private List<GameObject> activeZones;

    // Have we started the game yet (to accept input)
    private bool gameStarted;

    /// <summary>
    /// Levels are built in the constructor so they exist before any Start or Update runs.
    /// </summary>
    public ZoneSpawner()
    {
        // Index 0 is a placeholder so that level numbers match list indices.
        levelConfigs = new List<LevelConfig>();
        // Unused slot, levels start at 1
        levelConfigs.Add(new LevelConfig(
            new List<ZoneInfo>(),
            new List<ZoneInfo>()));

        // Tutorial level, literally one win zone
        levelConfigs.Add(new LevelConfig(
            new List<ZoneInfo>()
            {
                {  new ZoneInfo(0, -4.5f, 2, 1, false) }
            },
            new List<ZoneInfo>()));

        // Win zone close to ground so easy, Lose zone in middle forcing you to somehow navigate around
        levelConfigs.Add(new LevelConfig(
            new List<ZoneInfo>()
            {
                {  new ZoneInfo(0f, -4.5f, 2f, 1f, false) }
            },
            new List<ZoneInfo>()
            {
                { new ZoneInfo(3f, -1f, 6f, 1f, false) }
            }));

        // One win zone moving left and right along the ground, one lose zone moving at seesaw height
        levelConfigs.Add(new LevelConfig(
            new List<ZoneInfo>()
            {
                // Left, moving on ground
                {  new ZoneInfo(-4f, -4.5f, 1f, 1f, true) }
            },
            new List<ZoneInfo>()
            {
                // Left, on seesaw
                {  new ZoneInfo(-4f, 0f, 1f, 1f, true) }
            }));
        
        // Holds every zone spawned for the current level so they can all be destroyed when it
        // ends.
        activeZones = new List<GameObject>();
    }

    // Start is called before the first frame update
    void Start()
    {
        ballSpawner = GameObject.Find("Ball Spawner").GetComponent<BallSpawner>();
        score = GameObject.Find("Score Text").GetComponent<Score>();

        // Resets any progress left over before the game starts.
        score.ClearPercentage();
        score.SetInstructions();
        // Games starts at menu screen
    }

    // Update is called once per frame
    void Update()
    {
        if (!gameStarted)
        {
            // After the win screen, gameStarted is false again, so Enter restarts from level 1.
            if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
            {
                gameStarted = true;
                level = 1;

                score.SetLevel(level);
                // Cleared before zones are created so the 100% check below cannot fire for the new
                // level.
                score.ClearPercentage();
                score.ContinuouslyShowPercentage();
                CreateZones();
                ballSpawner.StartBallSpawns();
            }
        }

        // Runs each frame; ClearPercentage after advancing keeps it from firing twice for one
        // level.
        if (score.GetPercentage() >= 100)
        {
            // Old zones go first so a level never shows zones from the one before.
            ClearZones();

            level++;

            score.SetLevel(level);
            score.ClearPercentage();
            
            // With four entries, finishing level 3 makes level 4, which ends the game.
            if (level >= levelConfigs.Count)
            {
                gameStarted = false;
                score.SetYouWin();
                // Balls already falling still finish, but none are added after this.
                ballSpawner.StopBallSpawns();
            }
            else
            {
                CreateZones();
            }
        }
    }

    // Instantiate zones from inputs
    private void CreateZones()
    {
        // Requires 1 <= level < levelConfigs.Count; index 0 yields no zones.
        var levelConfig = levelConfigs[level];
        foreach (var zone in levelConfig.winZones)
        {
            SpawnZone(winningZonePrefab, zone);
        }

        foreach (var zone in levelConfig.loseZones)
        {
            SpawnZone(losingZonePrefab, zone);
        }
    }

    private void SpawnZone(GameObject prefab, ZoneInfo zone)
    {
        var newZone = Instantiate(prefab, zone.position, Quaternion.identity);
        newZone.transform.localScale = zone.scale;

        // Both prefabs must carry a ZoneMover, because a missing one would throw here.
        var zoneMover = newZone.GetComponent<ZoneMover>();
        // Static zones keep their spawn x; moving zones are moved between x = -4 and 4.
        zoneMover.SetMoving(zone.isMoving);

        // Recorded so ClearZones can destroy it at the end of the level.
        activeZones.Add(newZone);
    }

    private void ClearZones()
    {
        foreach (var zone in activeZones)
        {
            Destroy(zone);
        }

        // Emptied after destruction so later levels do not destroy zones twice.
        activeZones.Clear();
    }
}
