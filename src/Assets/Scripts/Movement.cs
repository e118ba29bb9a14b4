/*
 * Drives this object's Rigidbody2D from WASD at 1 unit per second. It sets the Animator's State to
 * 1, 4, 2 or 3 for W, A, S or D, and to 0 on release.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public GameObject player;
    Animator anim;

    // Start is called before the first frame update

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Clearing velocity every frame makes the body stop as soon as no key is held.
        player.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);

        // Keys are tested in W, A, S, D order and each branch returns, so only the first held key
        // counts. Releasing W while holding A leaves the body still for that frame.
        if (Input.GetKey(KeyCode.W))
        {
            player.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 1, 0);
            anim.SetInteger("State", 1);
            return;
        }
        else if (Input.GetKeyUp(KeyCode.W)) {

        anim.SetInteger("State", 0);
        return;
        }

        if (Input.GetKey(KeyCode.A))
        {
            player.GetComponent<Rigidbody2D>().velocity = new Vector3(-1, 0, 0);
            anim.SetInteger("State", 4);
            return;
        }
        else if (Input.GetKeyUp(KeyCode.A))
        {
            anim.SetInteger("State", 0);
            return;
        }

        if (Input.GetKey(KeyCode.S))
        {
            player.GetComponent<Rigidbody2D>().velocity = new Vector3(0, -1, 0);
            anim.SetInteger("State", 2);
            return;
        }
        else if (Input.GetKeyUp(KeyCode.S))
        {
            anim.SetInteger("State", 0);
            return;
        }

        if (Input.GetKey(KeyCode.D))
        {
            player.GetComponent<Rigidbody2D>().velocity = new Vector3(1, 0, 0);
            anim.SetInteger("State", 3);
            return;
        }
        else if (Input.GetKeyUp(KeyCode.D))
        {
            anim.SetInteger("State", 0);
        }
    }
}
