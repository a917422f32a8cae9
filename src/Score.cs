using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    /// <summary>
    /// This many counted balls make 100% progress.
    /// </summary>
    private const int MAX_BALLS = 67;

    private Text text;
    private int numBalls;

    private int currLevel;

    // Display score in percentage vs instructions
    private bool showingPercentage;

    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (showingPercentage)
        {
            float percentage = GetPercentage();

            text.text = "Level " +  currLevel + " Progress: " + percentage.ToString("0.0") + "%";
        }
    }

    public void IncrementBalls(int n)
    {
        numBalls += n;
    }

    public void ClearPercentage()
    {
        // Called on every level change so progress restarts from zero.
        numBalls = 0;
    }

    public float GetPercentage()
    {
        // Capped at 100 even when more balls arrive, e.g. 33 balls gives 49.3% and 80 balls gives
        // 100%.
        return Mathf.Min(numBalls / (float)MAX_BALLS, 1.0f) * 100;
    }

    public void SetLevel(int level)
    {
        currLevel = level;
    }

    public void SetInstructions()
    {
        // Stops Update from overwriting the instructions.
        showingPercentage = false;

        // Reassert control here in case this can be activated on level restart
        text = GetComponent<Text>();
        // Fetched here too because this may run from another object's Start before this Start has
        // set text.
        text.text = "Control the tilters using the key pairs: \"QW\", \"OP\", \"ZX\", \"NM\", \"GH\".  Press [ENTER] to continue";
    }

    public void ContinuouslyShowPercentage()
    {
        showingPercentage = true;
    }

    public void SetYouWin()
    {
        showingPercentage = false;

        text.text = "You Win! Credits: Alex Doe - Design and Programming, Sam Roe - Music, Press [ENTER] to restart";
    }
}
