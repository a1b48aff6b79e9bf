// The start: does the host's part (the engine loading a scene) and plays one level through the
// scripts. It builds the level's named objects, holds the forward run button with a touch, and
// steps frames of 1/30 s until a level is asked for or 20 simulated seconds pass.
using System;
using UnityEngine;

public static class Program
{
    static GameObject Make(string name, Vector3 position, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Each pickup is a trigger box at height 0 on the player's run line. Because one of the two
    /// boxes is a trigger, the host sends OnTriggerEnter to both objects rather than
    /// OnCollisionEnter.
    /// </summary>
    static GameObject Pickup(string name, float x, Type script)
    {
        GameObject go = Make(name, new Vector3(x, 0, 0), typeof(Collider), script);
        go.collider.isTrigger = true;
        return go;
    }

    public static void Main()
    {
        // Die reloads Application.loadedLevelName, so this name is the level the run asks for
        // after the player dies.
        Application.loadedLevelName = "Level1";
        GameObject player = Make("Player", Vector3.zero, typeof(Collider), typeof(Rigidbody), typeof(ThirdPersonController));
        player.tag = "Player";
        // The host's collider boxes are sized by scale, so this scale makes the player's box 2
        // tall and 1 wide, from x -0.5 to 0.5 at the start.
        player.transform.localScale = new Vector3(1, 2, 1);
        GameObject body = Make("Character1", Vector3.zero, typeof(Renderer));
        body.renderer.material = new Material { name = "Pat" };
        body.transform.parent = player.transform;

        GameObject cam = Make("Main Camera", new Vector3(1, 2, -10), typeof(Camera), typeof(AudioSource), typeof(SmoothFollow2D));
        cam.tag = "MainCamera";
        Make("GUIController", Vector3.zero, typeof(GUIController), typeof(AudioSource));
        Make("GUINotification", Vector3.zero, typeof(UILabel), typeof(GUINotification));
        Make("CrownScore", Vector3.zero, typeof(UILabel));
        Make("PowerupManager", Vector3.zero, typeof(PowerupManager));
        Make("LevelComplete", Vector3.zero);

        GameObject run = Make("RunForward", new Vector3(0, 1, 0), typeof(GUITexture), typeof(GUIPlayerController));
        run.guiTexture.pixelInset = new Rect(20, 0, 100, 100);
        run.GetComponent<GUIPlayerController>().Direction = "forward";

        // The pickups are laid along x at height 0. Running forward at walkSpeed 6 a second from x
        // 0, the player reaches x 25, where the mine sits, after about 25/6 ≈ 4.2 s.
        Pickup("Heart", 5, typeof(PowerupHeart));
        Pickup("CrownBundle", 10, typeof(MultiCrownScript));
        Pickup("Spring", 15, typeof(Spring)).AddComponent(typeof(AudioSource));
        GameObject mine = Pickup("Mine", 25, typeof(MineEnemy));
        mine.AddComponent(typeof(AudioSource));
        Make("Box01", new Vector3(25, 0, 0)).transform.parent = mine.transform;
        // The explosion object is placed 100 below the run line and has no collider, so the host's
        // contact pass never sees it.
        mine.GetComponent<MineEnemy>().explosionFX = Make("Explosion", new Vector3(0, -100, 0)).transform;

        // The finger lands on the run button and stays there.
        Host.SetTouches(new Touch(TouchPhase.Began, new Vector2(60, 60)));
        // The first frame carries a Began touch; from the second frame on, the same point is held
        // as Stationary.
        Host.Step(1 / 30f);
        Host.SetTouches(new Touch(TouchPhase.Stationary, new Vector2(60, 60)));
        while (Host.levelAsked == null && Time.time < 20) Host.Step(1 / 30f);

        ThirdPersonController tpc = player.GetComponent<ThirdPersonController>();
        Console.WriteLine("lives: " + tpc.NumberOfLives + ", fish: " + tpc.NumberOfFish
            + ", score: " + Get<GUIController>("GUIController").score + " (label " + Get<UILabel>("CrownScore").text + ")");
        Console.WriteLine("player at " + player.transform.position + " after " + Time.time.ToString("0.0") + " s");
        Console.WriteLine("level asked for: " + (Host.levelAsked ?? "none"));
    }
}
