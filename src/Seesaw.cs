using UnityEngine;

public class Seesaw : MonoBehaviour
{
    public KeyCode tiltLeftKey;
    public KeyCode tiltRightKey;

    // Gives roughly 1 second of turning if key is held down
    private const float ANGLE_INCREMENT = 6;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rotation is applied per frame, so turning speed depends on frame rate.
        float angleDelta = 0;

        // If both keys are held down, there is no result
        if (Input.GetKey(tiltLeftKey))
        {
            // Holding both keys adds and subtracts the same amount, giving no rotation.
            angleDelta += ANGLE_INCREMENT;
        }

        if (Input.GetKey(tiltRightKey))
        {
            angleDelta -= ANGLE_INCREMENT;
        }

        // Degrees about Z; positive turns counter-clockwise.
        transform.Rotate(0, 0, angleDelta);
    }
}
