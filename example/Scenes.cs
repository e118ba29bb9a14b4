/*
 * Turns a scene index into objects: index 0 gets a fixed layout of player, camera, timer and
 * message texts, items, water, walls and nine stalkers, and every other index gets one Menu
 * object. Build sets the references between the components it creates, such as the player into
 * Movement, CameraMovement and Interactables and the message Text into Interactables. Those
 * references are therefore in place before Engine.Step first runs the scripts' Awake and Start.
 * Play checks one text command and then runs 0.02-second engine frames with the named keys held
 * for the given time.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds the game's scenes on the Unity stand-in, as the editor's scenes would, and plays commands.
public static class Scenes
{
    public static void Build(int index)
    {
        if (index != 0)
        {
            new GameObject("Menu").AddComponent<Menu>();
            return;
        }
        var player = Add("Player", 0, 0, "Main");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<Animator>();
        player.AddComponent<Movement>().player = player;
        var interactables = player.AddComponent<Interactables>();
        player.AddComponent<PlayerCollision>();
        var camera = Add("Camera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<CameraMovement>().player = player;
        var time = Add("Time", 0, 0);
        time.AddComponent<GameTime>().timeText = time.AddComponent<Text>();
        var message = Add("Message", 0, 0).AddComponent<Text>();
        message.fontSize = 45;
        // The message stays hidden until a game script enables it.
        message.enabled = false;
        interactables.globalText = message;
        interactables.player = player;
        interactables.torch = Add("Torch", 0, 0);
        interactables.bush = Add("Bush", 0, 6);
        interactables.snorkel = Add("Snorkel", 0, 7);
        Add("Water", 0, 9, "Water").AddComponent<Collider2D>();
        interactables.bomb = Add("Bomb", 5, 11);
        interactables.destructableWall = Add("LooseWall", 2, 6);
        interactables.note = Add("Note", 2, 5);
        interactables.stalkerWithKey = Stalker<Shadow_Step_Key>(4, 3.9f).gameObject;
        interactables.key = Add("Key", 4, 3.9f);
        interactables.door = Add("Door", 6, 5);
        Add("Wall", -2, 0, "Wall").AddComponent<Collider2D>();
        Chaser(Stalker<Shadow_Step>(-6, -7));
        Chaser(Stalker<Shadow_Step_Front>(0, -8));
        Chaser(Stalker<Shadow_Step_Left>(-8, 0));
        Chaser(Stalker<Shadow_Step_Right>(8, 0));
        Stalker<Shadow_Step_Fixed01>(-6, 8);
        Stalker<Shadow_Step_Fixed02>(-6, 9);
        Stalker<Shadow_Step_Fixed03>(-6, 10);
        Stalker<Shadow_Step_Fixed04>(-6, 11);
    }

    // One command: the keys held together (any of w a s d e, or - for none) and the seconds to hold them, or click.
    public static bool Play(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0.02f;
        // A Menu exists only outside scene 0, so a click there returns false without stepping.
        // After TryAgain the code falls through to the key step: "click" contains none of w a s d
        // e, so one frame runs with no keys, and a scene change that TryAgain requested is loaded
        // at the end of that frame.
        if (words.Length == 1 && words[0] == "click")
        {
            var menu = GameObject.Find("Menu");
            if (menu == null)
                return false;
            menu.GetComponent<Menu>().TryAgain();
        }
        else if (words.Length is < 1 or > 2 || (words[0] != "-" && !words[0].All("wasde".Contains))
            || (words.Length == 2 && !float.TryParse(words[1], CultureInfo.InvariantCulture, out seconds)))
            return false;
        // Matching ignores case, so 'w' gives KeyCode.W; "-" gives no keys, and repeated letters
        // are merged later by Input.Hold.
        var keys = words[0].Where("wasde".Contains).Select(c => Enum.Parse<KeyCode>(c.ToString(), true)).ToArray();
        // The frame count is seconds / 0.02, rounded and at least 1. "w 1" runs 50 frames; "-
        // 0.01" gives 0.5, which rounds to 0 and so runs 1 frame, and a negative time also runs 1.
        for (int frame = 0; frame < Math.Max(1, (int)Math.Round(seconds / 0.02f)); frame++)
            Engine.Step(0.02f, keys);
        return true;
    }

    static GameObject Add(string name, float x, float y, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    /// <summary>
    /// The object is named after the script type, so tests can find it by that name. The script
    /// starts disabled, so Engine.Step runs its Awake but holds back Start and Update until
    /// something enables it; its collider still triggers meanwhile.
    /// </summary>
    static T Stalker<T>(float x, float y) where T : MonoBehaviour, new()
    {
        var stalker = Add(typeof(T).Name, x, y, "Stalker");
        stalker.AddComponent<Collider2D>();
        var script = stalker.AddComponent<T>();
        script.enabled = false;
        return script;
    }

    /// <summary>
    /// The late-bound assignment needs both members on the runtime type; a type without them throws
    /// when this runs.
    /// </summary>
    static void Chaser(dynamic chaser)
    {
        chaser.speed = 0.5f;
        chaser.stoppingDistance = 1f;
    }
}
