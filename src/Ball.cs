using UnityEngine;

// Object used to represent the points being accumulated. Not modelling anything physical
public class Ball : MonoBehaviour
{
    /// <summary>
    /// Balls below this height are removed, and counted first if they qualify.
    /// </summary>
    private const float DEATH_PLANE_Y = -5.3f;

    private Score score;
    private bool worthPoints;
    private bool tainted;

    // Start is called before the first frame update
    void Start()
    {
        // Requires a scene object named "Score Text" with a Score component.
        score = GameObject.Find("Score Text").GetComponent<Score>();
    }

    // Update is called once per frame
    void Update()
    {
        // We delete the ball when it fell off
        if (transform.position.y < DEATH_PLANE_Y)
        {
            // A ball counts only if it touched a winning zone and never touched a losing zone, in
            // either order.
            if (!tainted && worthPoints)
            {
                score.IncrementBalls(1);
            }

            // Destroyed whether or not it scored, so each ball is counted at most once.
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "WinningObject")
        {
            worthPoints = true;
        }

        if (other.tag == "LosingObject")
        {
            tainted = true;
        }
    }
}
