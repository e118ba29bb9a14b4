/*
 * Runs the cave's item chain: each frame, an E press near an object is checked against progress
 * flags, so the torch unlocks the bush, the bush the snorkel, the snorkel the bomb, the bomb the
 * wall, the wall the note, the note the key, and the key the door to scene 2. Print shows a timed
 * message. StalkerStart re-enables the four chasing Shadow_Step scripts after a delay. Both
 * coroutines read the shared timer field when they start, so callers set timer just before
 * starting one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Interactables : MonoBehaviour
{
    public GameObject player;
    public GameObject torch;
    public GameObject bush;
    public GameObject snorkel;
    public GameObject bomb;
    public GameObject destructableWall;
    public GameObject note;
    public GameObject stalkerWithKey;
    public GameObject key;
    public GameObject door;
    public Text globalText;

    /// <summary>
    /// Shared delay in seconds for Time and StalkerStart. Each coroutine reads it once, when its
    /// WaitForSeconds is created, so later writes don't change a wait already running.
    /// </summary>
    private float timer;
    private bool torchAquired = false;
    private bool bushBurned = false;
    private bool snorkelAquired = false;
    private bool bombAquired = false;
    private bool wallBlown = false;
    private bool noteRead = false;
    private bool keyAquired = false;


    // Start is called before the first frame update
    void Start()
    {
        player.GetComponent<Transform>();
        torch.GetComponent<Transform>();
        bush.GetComponent<Transform>();
        snorkel.GetComponent<Transform>();
        bomb.GetComponent<Transform>();
        note.GetComponent<Transform>();
        key.GetComponent<Transform>();
        door.GetComponent<Transform>();

        Print("Use WASD to move. E to interact. \nObjective: Find a way out before the cave collapses.", 5f);
    }

    // Update is called once per frame
    void Update()
    {
        // Each check is a box with strict bounds. With the torch at (1, 1), a player at (1.15,
        // 0.9) is inside the 0.2 half-width, but one at (1.2, 1) is not. All checks run in the
        // same frame, so one press can satisfy several.
        if (Input.GetKeyDown(KeyCode.E) && player.transform.position.x > torch.transform.position.x - 0.2 && 
            player.transform.position.x < torch.transform.position.x + 0.2 && player.transform.position.y < torch.transform.position.y + 0.2 &&
            player.transform.position.y > torch.transform.position.y - 0.2){

            Print("Acquired Torch", 3f);
            torch.SetActive(false);

            torchAquired = true;

            // Print has already set timer to 3 and started Time. Overwriting it now gives
            // StalkerStart a 10-second wait while the message still lasts 3 seconds.
            timer = 10f;
            StartCoroutine("StalkerStart");

        }

        if (Input.GetKeyDown(KeyCode.E) && player.transform.position.x > bush.transform.position.x - 6f &&
            player.transform.position.x < bush.transform.position.x + 6f && player.transform.position.y < bush.transform.position.y + 6f &&
            player.transform.position.y > bush.transform.position.y - 6f && torchAquired && !bushBurned)
        {
            bush.SetActive(false);

            bushBurned = true;
        }

        // The snorkel needs only bushBurned, and holding it changes what water does in
        // OnTriggerEnter2D.
        if (Input.GetKeyDown(KeyCode.E) && player.transform.position.x > snorkel.transform.position.x - 0.22 &&
            player.transform.position.x < snorkel.transform.position.x + 0.22 && player.transform.position.y < snorkel.transform.position.y + 0.22 &&
            player.transform.position.y > snorkel.transform.position.y - 0.22 && bushBurned)
        {
            Print("Acquired Snorkel", 3f);
            snorkel.SetActive(false);

            snorkelAquired = true;
        }

        if (Input.GetKeyDown(KeyCode.E) && player.transform.position.x > bomb.transform.position.x - 2f &&
            player.transform.position.x < bomb.transform.position.x + 2f && player.transform.position.y < bomb.transform.position.y + 2f &&
            player.transform.position.y > bomb.transform.position.y - 2f && snorkelAquired)
        {
            Print("Acquired Bomb", 3f);
            bomb.SetActive(false);

            bombAquired = true;

            player.transform.position = new Vector2(2f, 7f);
        }

        if (Input.GetKeyDown(KeyCode.E) && player.transform.position.x > destructableWall.transform.position.x - 1f &&
            player.transform.position.x < destructableWall.transform.position.x + 1f && player.transform.position.y < destructableWall.transform.position.y + 1f &&
            player.transform.position.y > destructableWall.transform.position.y - 1f && bombAquired)
        {
            destructableWall.SetActive(false);

            wallBlown = true;
        }

        // This is the same box as the check above with the opposite bombAquired test, so exactly
        // one of the two wall branches runs per press in range.
        if (Input.GetKeyDown(KeyCode.E) && player.transform.position.x > destructableWall.transform.position.x - 1f &&
            player.transform.position.x < destructableWall.transform.position.x + 1f && player.transform.position.y < destructableWall.transform.position.y + 1f &&
            player.transform.position.y > destructableWall.transform.position.y - 1f && !bombAquired)
        {
            Print("The wall seems loose. Maybe with some more force you can break it down", 5f);
        }

        if (Input.GetKeyDown(KeyCode.E) && player.transform.position.x > note.transform.position.x - 0.5 &&
            player.transform.position.x < note.transform.position.x + 0.5 && player.transform.position.y < note.transform.position.y + 0.5 &&
            player.transform.position.y > note.transform.position.y - 0.5 && wallBlown)
        {
            // A smaller font fits the long note; Time restores size 45 when the 15 seconds end.
            globalText.fontSize = 30;
            Print("We've been down here for weeks. No food, little water. I'm not sure where Alphonse has gone. I think he's dead. I heard scraping of stone," + 
                " then screaming and then silence. I know they're coming for me next. I've got to get out of here. I remember seeing one of them from a distance. " +
                "I couldn't make out much before I ran, but my headlamp did reflect off of something golden around it's neck. " + 
                "I'm going to have to go back out there. If anyone reads this, tell Adele I love her.", 15f);
            note.SetActive(false);
            noteRead = true;

            // Swaps enemies: the key carrier starts, the four chasers stop and are parked at (300,
            // 300), and the four fixed ones are enabled.
            Shadow_Step_Key.instance.enabled = true;

            Shadow_Step.instance.enabled = false;
            Shadow_Step_Front.instance.enabled = false;
            Shadow_Step_Right.instance.enabled = false;
            Shadow_Step_Left.instance.enabled = false;

            Shadow_Step_Left.instance.transform.position = new Vector3(300, 300, 0);
            Shadow_Step_Right.instance.transform.position = new Vector3(300, 300, 0);
            Shadow_Step_Front.instance.transform.position = new Vector3(300, 300, 0);
            Shadow_Step.instance.transform.position = new Vector3(300, 300, 0);

            Shadow_Step_Fixed01.instance.enabled = true;
            Shadow_Step_Fixed02.instance.enabled = true;
            Shadow_Step_Fixed03.instance.enabled = true;
            Shadow_Step_Fixed04.instance.enabled = true;

            // After 20 seconds the chasers are re-enabled and must travel back from the parked
            // point.
            timer = 20f;
            StartCoroutine("StalkerStart");
        }

        // The key is taken by standing within 1.2 of stalkerWithKey, not the key object.
        if (Input.GetKeyDown(KeyCode.E) && player.transform.position.x > stalkerWithKey.transform.position.x - 1.2 &&
            player.transform.position.x < stalkerWithKey.transform.position.x + 1.2 && player.transform.position.y < stalkerWithKey.transform.position.y + 1.2 &&
            player.transform.position.y > stalkerWithKey.transform.position.y - 1.2 && noteRead)
        {
            Print("Acquired Key", 3f);
            key.SetActive(false);
            keyAquired = true;
        }

        if (Input.GetKeyDown(KeyCode.E) && player.transform.position.x > door.transform.position.x - 1.2 &&
            player.transform.position.x < door.transform.position.x + 1.2 && player.transform.position.y < door.transform.position.y + 1.2 &&
            player.transform.position.y > door.transform.position.y - 1.2 && keyAquired)
        {
            SceneManager.LoadScene(2);
        }
    }

    /// <summary>
    /// Water is checked before the stalker. Without the snorkel, water only shows a message. With
    /// it but before the bomb, water moves the player to (4, 10.5). Once the bomb is held, water
    /// does nothing here.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!snorkelAquired && other.tag == "Water")
        {
            Print("You cannot get through the water. It is too deep", 3f);
            return;
        }
        else if (snorkelAquired && !bombAquired && other.tag == "Water")
        {
            player.transform.position = new Vector2(4f, 10.5f);
            return;
        }
        else if (other.tag == "Stalker")
        {
            SceneManager.LoadScene(1);
        }
    }

    /// <summary>
    /// Each Print starts its own copy of this coroutine and none is stopped, so whichever copy
    /// finishes first hides the text showing then.
    /// </summary>
    public IEnumerator Time()
    {
        yield return new WaitForSeconds(timer);
        globalText.enabled = false;
        globalText.fontSize = 45;
    }

    /// <summary>
    /// Both callers start this by name, so the strings must match if the method is renamed.
    /// </summary>
    public IEnumerator StalkerStart()
    {
        yield return new WaitForSeconds(timer);
        Shadow_Step.instance.enabled = true;
        Shadow_Step_Front.instance.enabled = true;
        Shadow_Step_Left.instance.enabled = true;
        Shadow_Step_Right.instance.enabled = true;
    }

    /// <summary>
    /// Writes timer, so any caller that also starts StalkerStart must set its own delay after this
    /// call.
    /// </summary>
    public void Print(string message, float timeToDisplay)
    {
        globalText.text = message;
        globalText.enabled = true;
        timer = timeToDisplay;
        StartCoroutine("Time");
    }
}
