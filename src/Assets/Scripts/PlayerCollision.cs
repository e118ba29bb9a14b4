/*
 * Logs a message when this trigger touches a Wall-tagged collider.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.gameObject.tag == "Wall")
        {
            Debug.Log("Collision");
        }
    }
}
