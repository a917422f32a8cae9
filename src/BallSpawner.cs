using UnityEngine;

public class BallSpawner : MonoBehaviour
{
    public GameObject ballPrefab;

    // The width that the ball can roll off the seesaw and respawn at. Level generation is designed to
    // ensure there nothing can physically obstruct the ball in this field
    private const float TOTAL_SPAWN_WIDTH_X = 9.8f;

    // Arbitrary
    private const float BALLS_PER_SECOND = 10;

    private int numBallsSpawned;
    private float timeElapsed;

    // True if we want to allow ball spawns to proceed
    private bool started = false;
   
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!started)
        {
            return;
        }

        SpawnBallOnTimer();
    }

    /// <summary>
    /// With width 9.8 the offset lies in roughly [-4.9, 4.9].
    /// </summary>
    private Vector3 GetRandomOffset()
    {
        // Shift a random value [0, 1] to [-.5, .5], times the total width. (-TOTAL_SPAWN_WIDTH_X/2, TOTAL_SPAWN_WIDTH_X/2)
        float offsetX = (Random.value * TOTAL_SPAWN_WIDTH_X) - (TOTAL_SPAWN_WIDTH_X / 2);

        return new Vector3(offsetX, 0, 0);
    }

    private void SpawnBallOnTimer()
    {
        timeElapsed += Time.deltaTime;

        // The number of balls that should ideally exist
        int expectedNumBallSpawns = (int)Mathf.Floor(timeElapsed * BALLS_PER_SECOND);

        // Make up the difference
        int ballDelta = expectedNumBallSpawns - numBallsSpawned;
        // Several balls can spawn in one frame after a long frame, so the rate does not depend on
        // frame rate.
        for (int i = 0; i < ballDelta; i++)
        {
            GameObject newBall = Instantiate(ballPrefab, transform.position + GetRandomOffset(), Quaternion.identity);

            // Keep the balls out of the hierarchy
            newBall.hideFlags = HideFlags.HideInHierarchy;

            numBallsSpawned++;
        }

        // Reset every so often to have accurate counts
        if (timeElapsed > 1)
        {
            // Both counters reset together so the expected-minus-spawned difference stays at zero
            // or above; any fraction of a ball past the reset is dropped.
            numBallsSpawned = 0;
            timeElapsed = 0;
        }
    }

    /// <summary>
    /// Called once the game starts; spawning continues until StopBallSpawns.
    /// </summary>
    public void StartBallSpawns()
    {
        started = true;
    }

    public void StopBallSpawns()
    {
        started = false;
    }
}
