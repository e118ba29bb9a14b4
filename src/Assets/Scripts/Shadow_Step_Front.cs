/*
 * Moves at speed units per second toward a point one unit below the object tagged Main.
 */
using UnityEngine;

public class Shadow_Step_Front : MonoBehaviour
{
    public float speed;
    public float stoppingDistance;
    private Transform Player;
    public static Shadow_Step_Front instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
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
        // The stop test measures distance to the player, not the goal. With stoppingDistance 0.5,
        // the goal is 1 away, so the object reaches it and MoveTowards holds it there without
        // overshooting.
        if (Vector2.Distance(transform.position, Player.position) > stoppingDistance)
        {
            Vector3 goal = new Vector3(Player.transform.position.x,Player.transform.position.y - 1 , 0);
            transform.position = Vector2.MoveTowards(transform.position, goal, speed * Time.deltaTime);
        }
    }
}
