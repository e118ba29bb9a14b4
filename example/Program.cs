/*
 * Sets Engine.sceneBuilder before the first Load, so every scene built, whether at start or after
 * a scene change, is listed with its objects. Each input line then goes to Scenes.Play. A line
 * that Play accepts is followed by the scene number and, where the scene has a Main-tagged player,
 * the timer, player, camera, enabled stalkers and any message on show.
 */
using UnityEngine;
using UnityEngine.UI;

// Plays the game from typed commands, one a line, and prints what each frame left on screen.
Engine.sceneBuilder = index =>
{
    Scenes.Build(index);
    Console.WriteLine($"scene {index}");
    foreach (var o in Engine.objects)
        Console.WriteLine($"  {o.name} {o.transform.position}");
};
Engine.Load(0);
for (string command; (command = Console.ReadLine()) != null;)
{
    if (!Scenes.Play(command))
    {
        Console.WriteLine($"cannot read '{command}': give keys (w a s d e, or -) and seconds, or click on scenes 1 and 2");
        continue;
    }
    Console.WriteLine($"scene {Engine.scene}");
    var player = GameObject.FindGameObjectWithTag("Main");
    // Only scene 0 has a Main-tagged object; other scenes hold just the Menu, so their report
    // stops at the scene number.
    if (player == null)
        continue;
    Console.WriteLine($"  time {GameObject.Find("Time").GetComponent<Text>().text}, player {player.transform.position} State "
        + $"{player.GetComponent<Animator>().GetInteger("State")}, camera {GameObject.Find("Camera").transform.position}");
    foreach (var stalker in Engine.objects.Where(o => o.tag == "Stalker" && o.GetComponent<MonoBehaviour>().enabled))
        Console.WriteLine($"  {stalker.name} {stalker.transform.position}");
    var message = GameObject.Find("Message").GetComponent<Text>();
    if (message.enabled)
        Console.WriteLine($"  message ({message.fontSize}): {message.text}");
}
