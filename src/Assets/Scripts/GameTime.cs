using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Counts down 240 seconds on screen, then loads scene 1.
/// </summary>
public class GameTime : MonoBehaviour
{

    public Text timeText;

    private float timer;
    private int timeToDisplay;

    // Start is called before the first frame update
    void Start()
    {
        timer = 240;
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        // The cast truncates toward zero, so 0.9 seconds left shows as 0.
        timeToDisplay = (int)timer;

        timeText.text = timeToDisplay.ToString();

        // Loads build index 1, the same scene Interactables loads when a Stalker is touched.
        if(timer <= 0)
        {
            SceneManager.LoadScene(1);
        }
    }
}
