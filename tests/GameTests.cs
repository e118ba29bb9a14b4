/*
 * Each fact drives the example scenes through Scenes.Play, so every timing and position checked
 * depends on the 0.02-second frame and the layout that Scenes.Build fixes. The static constructor
 * installs the builder. Each fact calls Begin to reset the scene and replay a prefix of Escape to
 * reach its starting point, then steps on and asserts. Engine state and the scripts' static
 * instance fields are static, so facts see only what Begin resets.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Plays the game on the example's scenes as the program does: each thing the game does, then the rules they rest on.
public class GameTests
{
    // The README's input, from the torch to the door.
    static readonly string[] Escape = { "e", "w 0.5", "e", "w 6.5", "e", "w 1.1", "e", "s 0.5", "e", "- 1.5", "s 1.5", "e", "d 1", "s 0.1", "- 29.5", "e", "d 3", "e" };

    static GameTests() => Engine.sceneBuilder = Scenes.Build;

    static void Play(params string[] commands)
    {
        foreach (var command in commands)
            Assert.True(Scenes.Play(command));
    }

    // Lets go of every key, loads scene 0 and plays the first lines of the escape.
    static void Begin(int escapeLines = 0)
    {
        // Stepping once with no keys before the reload empties Input's held set. A key named in
        // the first command then counts as a fresh GetKeyDown even if the previous fact ended
        // holding it.
        Play("-");
        Engine.Load(0);
        Play(Escape[..escapeLines]);
    }

    static GameObject Find(string name) => GameObject.Find(name);

    static Text Message => Find("Message").GetComponent<Text>();

    /// <summary>
    /// The default tolerance is the distance a walk at speed 1 covers in one 0.02-second frame.
    /// </summary>
    static void Near(float x, float y, GameObject o, double tolerance = 0.02)
    {
        Assert.Equal(x, o.transform.position.x, tolerance);
        Assert.Equal(y, o.transform.position.y, tolerance);
    }

    [Fact]
    public void Walk()
    {
        Begin();
        var player = Find("Player");
        // Each tuple holds the key, the expected velocity and the expected Animator State.
        foreach (var (keys, x, y, state) in new[] { ("w", 0, 1, 1), ("a", -1, 0, 4), ("s", 0, -1, 2), ("d", 1, 0, 3) })
        {
            var from = player.transform.position;
            Play(keys + " 1");
            Assert.Equal(new Vector2(x, y), player.GetComponent<Rigidbody2D>().velocity);
            Assert.Equal(state, player.GetComponent<Animator>().GetInteger("State"));
            Play("-");
            // Physics moves the player before Update sets velocity. So the first "w" frame moves
            // nothing, the other 49 move 0.98, and the releasing "-" frame adds the last 0.02
            // before velocity drops to zero: exactly one unit.
            Near(from.x + x, from.y + y, player);
            Assert.Equal(0, player.GetComponent<Animator>().GetInteger("State"));
        }
        var still = player.transform.position;
        Play("- 1");
        // With zero velocity Physics adds nothing, so exact equality holds.
        Assert.Equal(still, player.transform.position);
    }

    [Fact]
    public void CameraKeepsItsOffset()
    {
        Begin();
        Play("w 1", "d 0.5");
        Assert.Equal(Find("Player").transform.position + new Vector3(0, 0, -10), Find("Camera").transform.position);
    }

    [Fact]
    public void CountdownEndsTheGameAtZero()
    {
        Begin();
        // The checks fall at 0.5, 239.5 and 240.5 seconds of play; the last frame's scene change
        // lands at the end of that step.
        Play("- 0.5");
        Assert.Equal("239", Find("Time").GetComponent<Text>().text);
        Play("- 239");
        Assert.Equal("0", Find("Time").GetComponent<Text>().text);
        Play("- 1");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void MessagesShowForTheirOwnTime()
    {
        Begin();
        // The opening message is still shown at 4.9 s and gone by 5.1 s; the torch message after
        // "e" is likewise bounded between 2.9 and 3.1 s.
        Play("- 4.9");
        Assert.True(Message.enabled);
        Assert.StartsWith("Use WASD to move", Message.text);
        Play("- 0.2");
        Assert.False(Message.enabled);
        Play("e", "- 2.9");
        Assert.True(Message.enabled);
        Assert.Equal("Acquired Torch", Message.text);
        Play("- 0.2");
        Assert.False(Message.enabled);
    }

    [Fact]
    public void TorchBurnsTheBush()
    {
        Begin(1);
        Assert.Null(Find("Torch"));
        Assert.Equal("Acquired Torch", Message.text);
        Assert.NotNull(Find("Bush"));
        Play("w 0.5", "e");
        Assert.Null(Find("Bush"));
    }

    [Fact]
    public void SnorkelSwimsTheWater()
    {
        Begin(5);
        Assert.Null(Find("Snorkel"));
        Assert.Equal("Acquired Snorkel", Message.text);
        Play(Escape[5]);
        Near(4, 10.5f, Find("Player"), 0.1);
    }

    [Fact]
    public void BombBlowsTheLooseWall()
    {
        Begin(7);
        Assert.Null(Find("Bomb"));
        Assert.Equal("Acquired Bomb", Message.text);
        Near(2, 7, Find("Player"), 0);
        Play("s 0.5", "e");
        Assert.Null(Find("LooseWall"));
    }

    [Fact]
    public void NoteWakesTheOtherStalkers()
    {
        Begin(12);
        Assert.Null(Find("Note"));
        Assert.StartsWith("We've been down here for weeks", Message.text);
        Assert.Equal(30, Message.fontSize);
        var chasers = new MonoBehaviour[] { Shadow_Step.instance, Shadow_Step_Front.instance, Shadow_Step_Left.instance, Shadow_Step_Right.instance };
        Assert.All(chasers, c => Assert.False(c.enabled));
        Assert.All(chasers, c => Near(300, 300, c.gameObject, 0));
        Assert.True(Shadow_Step_Key.instance.enabled);
        Play("-");
        // One frame after the note is enough for the four fixed stalkers to stand at these exact
        // spots.
        Near(-1, 8.5f, Find("Shadow_Step_Fixed01"), 0);
        Near(-0.4f, 8.5f, Find("Shadow_Step_Fixed02"), 0);
        Near(0.2f, 8.5f, Find("Shadow_Step_Fixed03"), 0);
        Near(0.7f, 9, Find("Shadow_Step_Fixed04"), 0);
        Play("- 15.1");
        Assert.False(Message.enabled);
        Assert.Equal(45, Message.fontSize);
        Assert.All(chasers, c => Assert.False(c.enabled));
        // The chasers stay disabled 15.1 s after the note and are enabled by 20.1 s.
        Play("- 5");
        Assert.All(chasers, c => Assert.True(c.enabled));
    }

    [Fact]
    public void KeyStalkerJumpsAndGivesTheKey()
    {
        Begin(14);
        var stalker = Find("Shadow_Step_Key");
        Play("- 9.5");
        Near(-3.7f, -2.1f, stalker, 0);
        Play("- 10");
        Near(0, 0, stalker, 0);
        Play("- 10");
        Near(3, 6, stalker, 0);
        Play("e");
        Assert.Null(Find("Key"));
        Assert.Equal("Acquired Key", Message.text);
        Play("- 10");
        Near(-3.7f, -2.1f, stalker, 0);
    }

    [Fact]
    public void DoorEscapes()
    {
        Begin(Escape.Length);
        Assert.Equal(2, Engine.scene);
        // The click also runs one frame, and the load TryAgain requests happens at its end, so
        // scene 0 is in place when checked.
        Play("click");
        Assert.Equal(0, Engine.scene);
    }

    [Fact]
    public void ChasersWakeAndHunt()
    {
        Begin(1);
        Play("- 9.9");
        Assert.False(Shadow_Step.instance.enabled);
        Play("- 0.2");
        Assert.True(Shadow_Step.instance.enabled);
        var step = Find("Shadow_Step");
        var player = Find("Player").transform.position;
        var distance = Vector2.Distance(step.transform.position, player);
        Play("- 1");
        // One second at the chaser speed of 0.5 set by Scenes.Chaser closes half a unit.
        Assert.Equal(distance - 0.5f, Vector2.Distance(step.transform.position, player), 0.01);
        Play("- 25");
        // At 1.2, and 1 for the other three, the gaps are not under the overlap distance of 1. No
        // trigger fires, so the scene stays 0.
        Assert.Equal(1.2f, Vector2.Distance(step.transform.position, player), 0.01);
        Near(0, -1, Find("Shadow_Step_Front"), 0);
        Near(-1, 0, Find("Shadow_Step_Left"), 0);
        Near(1, 0, Find("Shadow_Step_Right"), 0);
        Assert.Equal(0, Engine.scene);
    }

    [Fact]
    public void TouchingAStalkerIsCaught()
    {
        Begin();
        // Walking 7.5 units south brings the player within 1 of Shadow_Step_Front at (0, -8),
        // although that stalker's script is still disabled.
        Play("s 7.5");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void TryAgainStartsAfresh()
    {
        Begin(1);
        // The final "-" is needed because a scene built at the end of a step runs Awake and Start
        // only on the next step, so the timer text and the static instances are set only then.
        Play("s 7.5", "click", "-");
        Assert.Equal(0, Engine.scene);
        Assert.Equal("239", Find("Time").GetComponent<Text>().text);
        Assert.NotNull(Find("Torch"));
        var instances = new MonoBehaviour[] { Shadow_Step.instance, Shadow_Step_Front.instance, Shadow_Step_Left.instance, Shadow_Step_Right.instance,
            Shadow_Step_Key.instance, Shadow_Step_Fixed01.instance, Shadow_Step_Fixed02.instance, Shadow_Step_Fixed03.instance, Shadow_Step_Fixed04.instance };
        // Each static instance must point at the rebuilt scene's object, not at one from before
        // the reload.
        Assert.All(instances, i => Assert.Same(Find(i.GetType().Name), i.gameObject));
    }

    [Fact]
    public void WallBumpIsLogged()
    {
        var log = new StringWriter();
        // Debug.Log writes to Console, so the redirected writer collects the game's log lines.
        Console.SetOut(log);
        Begin();
        Play("a 1.5");
        Assert.Contains("Collision", log.ToString());
    }

    // With no torch taken: each E before its precondition, the water without the snorkel and the wall without the bomb.
    [Fact]
    public void NothingGivesWayBeforeItsTime()
    {
        Begin();
        Play("w 0.5", "e");
        Assert.NotNull(Find("Bush"));
        Play("w 6.5", "e");
        Assert.NotNull(Find("Snorkel"));
        Play("w 1.1");
        Assert.Equal("You cannot get through the water. It is too deep", Message.text);
        // The player stops 0.92 short of the water at y 9, inside the overlap distance of 1.
        Near(0, 8.08f, Find("Player"));
        Play("w 2.9", "d 4", "e");
        Assert.NotNull(Find("Bomb"));
        Play("s 6", "e");
        Assert.NotNull(Find("Key"));
        Play("a 2", "e");
        Assert.NotNull(Find("Note"));
        Play("w 0.8", "e");
        Assert.StartsWith("The wall seems loose", Message.text);
        Assert.NotNull(Find("LooseWall"));
        Play("d 4", "e");
        // Without the key the door does not end the scene, so play stays in scene 0.
        Assert.Equal(0, Engine.scene);
    }
}
