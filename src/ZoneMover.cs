using UnityEngine;

public class ZoneMover : MonoBehaviour
{
    // This is an arbitraty speed, have to do 2x for a loop from start->end->start
    private const float SPEED = .2f;

    private bool isMoving;
    private float accum;
    private bool flipAccum;
    private Vector3 startPos;
    private Vector3 endPos;

    // Start is called before the first frame update
    void Start()
    {
        // Only x is replaced; the zone keeps its spawn height and depth.
        float y = transform.position.y;
        float z = transform.position.z;

        // Create two anchor positions that should be reached when accum is 0 or 1 (component of a lerp function)
        startPos = new Vector3(-4, y, z);
        // The zone travels between x = -4 and x = 4. At 0.2 per second a one-way pass takes 5
        // seconds and a round trip 10.
        endPos = new Vector3(4, y, z);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isMoving)
        {
            return;
        }

        // Move the accumulator in the "sign" direction, bounded by [0, 1] as Lerp goes between 0 and 1
        accum = Mathf.Clamp(accum + (Time.deltaTime * AccumSign() * SPEED), 0, 1);

        // Clamping makes the ends reach exactly 0 or 1, so this equality test reliably detects
        // them.
        if (accum == 0 || accum == 1)
        {
            // Reverse directions
            flipAccum = !flipAccum;
        }


        // Based on the lerp function, interpolate between start and end to infer the object position
        transform.position = Vector3.Lerp(startPos, endPos, accum);
    }

    // Returns the direction we should move
    private float AccumSign()
    {
        // -1 moves toward startPos, +1 toward endPos.
        return flipAccum ? -1.0f : 1.0f;
    }

    public void SetMoving(bool isMoving)
    {
        this.isMoving = isMoving;
    }
}
