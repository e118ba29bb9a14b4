/*
 * Chases the object tagged Main in a straight line at speed units per second. It stops once within
 * stoppingDistance plus 0.2.
 */
using UnityEngine;

public class Shadow_Step : MonoBehaviour
{
    public float speed;
    public float stoppingDistance;
    private Transform Player;
    public static Shadow_Step instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Calling Start here finds the player at load. Unity still calls Start itself later.
        Start();
    }

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Main").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Vector2.Distance(transform.position, Player.position) > stoppingDistance+0.2)
        {
            transform.position = Vector2.MoveTowards(transform.position, Player.position, speed * Time.deltaTime);
        }
    }
}
