using UnityEngine;

/// <summary>
/// Placed at a fixed spot when Start runs. Only the first instance is kept.
/// </summary>
public class Shadow_Step_Fixed04 : MonoBehaviour
{
    public static Shadow_Step_Fixed04 instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        transform.position = new Vector3(0.7f, 9f, 0);
    }
}
