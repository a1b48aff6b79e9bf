// The host's part for the tests: builds the named objects a scene would hold and steps frames.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test class. xUnit builds a new instance for each test, so this constructor resets
/// the shared static Host and the screen before each one; the assembly attribute makes tests run
/// one at a time because that state is shared.
/// </summary>
public class Scene
{
    public Scene()
    {
        Host.Reset();
        Screen.width = 1280;
        Screen.height = 800;
        SystemInfo.deviceModel = "Test device";
    }

    public static GameObject Make(string name, params Type[] types) { return Make(name, Vector3.zero, types); }

    public static GameObject Make(string name, Vector3 at, params Type[] types)
    {
        GameObject go = new GameObject(name);
        go.transform.position = at;
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// The child is made at the parent's position before it is parented, so its local position
    /// starts at zero.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, params Type[] types)
    {
        GameObject go = Make(name, parent.transform.position, types);
        go.transform.parent = parent.transform;
        return go;
    }

    public static GameObject Trigger(string name, Vector3 at, params Type[] types)
    {
        // The Collider is added first so it exists before isTrigger is set.
        GameObject go = Make(name, at, types.Prepend(typeof(Collider)).ToArray());
        go.collider.isTrigger = true;
        return go;
    }

    /// <summary>
    /// Throws a NullReferenceException when no object has the name. Names may be paths such as
    /// "LevelWarp/Background".
    /// </summary>
    public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    public static string Label(string name) { return Get<UILabel>(name).text; }

    /// <summary>
    /// Matches any log line that contains the text.
    /// </summary>
    public static bool Logged(string text) { return Host.log.Any(l => l.Contains(text)); }

    // Frames of 1/32 s, which add up without rounding.
    public static void Run(float seconds)
    {
        // Steps round(seconds × 32) frames; for example, 1.9 s gives 61 frames, which is 1.90625
        // s.
        for (int i = 0; i < Math.Round(seconds * 32); i++) Host.Step(1 / 32f);
    }

    /// <summary>
    /// Mouse down, one frame, mouse up, one frame: two frames per click.
    /// </summary>
    public static void Click(Vector2 at)
    {
        Host.MouseDown(at);
        Run(1 / 32f);
        Host.MouseUp();
        Run(1 / 32f);
    }

    public static void Press(KeyCode key)
    {
        Host.PressKey(key);
        Run(1 / 32f);
    }

    // The player and the level objects its scripts look up.
    public static ThirdPersonController Level(Vector3 at)
    {
        Application.loadedLevelName = "Level1";
        GameObject player = Make("Player", at, typeof(Collider), typeof(Rigidbody), typeof(ThirdPersonController));
        player.tag = "Player";
        Child(player, "Character1", typeof(Renderer)).renderer.material = new Material { name = "normal" };
        Make("GUIController", typeof(GUIController), typeof(AudioSource));
        Make("GUINotification", typeof(UILabel), typeof(GUINotification));
        Make("CrownScore", typeof(UILabel));
        Make("PowerupManager", typeof(PowerupManager));
        Make("LevelComplete");
        return player.GetComponent<ThirdPersonController>();
    }

    // Moves the player onto the object and lets a frame pass.
    public static void Enter(ThirdPersonController player, GameObject target)
    {
        // A teleport, so nothing between the old and new positions is touched.
        player.transform.position = target.transform.position;
        Run(1 / 32f);
    }
}
