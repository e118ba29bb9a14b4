/*
 * Teleports this object around a loop of three fixed points, one every 10 seconds: (-3.7, -2.1),
 * then the origin, then (3, 6), then back again. Each coroutine starts the next one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shadow_Step_Key : MonoBehaviour
{
    public float speed;
    public float stoppingDistance;
    public static Shadow_Step_Key instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        // Unity runs Start the first time the component is enabled, so the cycle begins then.
        StartCoroutine(TeleportTo1());
    }

    public IEnumerator TeleportTo1()
    {
        yield return new WaitForSeconds(10);
        transform.position = new Vector3(-3.7f, -2.1f, 0);
        StartCoroutine(TeleportTo2());
    }

    public IEnumerator TeleportTo2()
    {
        yield return new WaitForSeconds(10);
        transform.position = new Vector3(0f, 0, 0);
        StartCoroutine(TeleportTo3());
    }

    public IEnumerator TeleportTo3()
    {
        yield return new WaitForSeconds(10);
        transform.position = new Vector3(3f, 6f, 0);
        StartCoroutine(TeleportTo1());
    }
}
