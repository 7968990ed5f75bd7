/*
 * Runs one short scripted play of the game in a console. It builds the menu objects, taps the
 * character button and runs frames until a scene is asked for. It then clears the engine, builds
 * the game objects, taps two props and prints the score. Last, it runs up to 60 seconds watching
 * the truck object switch on and off. Every frame goes through Engine.Frame with the same fixed
 * step. Pointer positions are world units that Screen turns into pixels.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using GAF.Core;

// The engine's part for one short play: builds in code what the menu and game scenes would hold,
// runs frames through the engine stand-in, feeds the pointer and prints what the scripts did.
public static class Program
{
    /// <summary>
    /// Seconds per frame, used both for Engine.Frame and for the printed time counters, so 0.1 s of
    /// printed time is one frame.
    /// </summary>
    const float Step = 0.1f;

    // Screen pixels of a world point, for a camera at the origin.
    static Vector3 Screen(float x, float y)
    {
        return new Vector3(x * 100f + 640f, y * 100f + 360f, 0f);
    }

    /// <summary>
    /// The GameObject constructor registers the object in the engine's scene list, so it takes part
    /// in the next frame with no further call.
    /// </summary>
    static GameObject Make(string name, string tag, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>
    /// The pointer is moved before the pressed frame, so that frame's pointer pass finds the
    /// collider under it and sends OnMouseDown.
    /// </summary>
    static void Tap(float x, float y)
    {
        Input.mousePosition = Screen(x, y);
        Engine.Frame(Step, true);
    }

    public static void Main()
    {
        // The menu: the camera and the male character button.
        GameObject menuCamera = Make("Main Camera", "MainCamera", 0f, 0f);
        menuCamera.AddComponent<Camera>();
        menuCamera.AddComponent<AudioSource>();
        GameObject character = Make("male", "Untagged", 0f, 2f);
        character.AddComponent<SpriteRenderer>();
        GameObject button = Make("btn_male", "Untagged", 0f, -2f);
        button.AddComponent<SpriteRenderer>();
        button.AddComponent<BoxCollider2D>();
        Buttons buttons = button.AddComponent<Buttons>();
        buttons._selBtn = Buttons.SelBtn.runMale;
        // SetField reaches the field whether or not it is public, as the scene loader would.
        Engine.SetField(buttons, "obj", character);
        // One unpressed frame first, so every script has had Start called before the tap arrives.
        Engine.Frame(Step);
        Tap(0f, -2f);
        // The tap frame counts as the first step. Each loop frame then adds one more until
        // LoadScene sets SceneManager.requested.
        float seconds = Step;
        while (SceneManager.requested == null)
        {
            Engine.Frame(Step);
            seconds += Step;
        }
        Console.WriteLine("menu: the male button asks for scene \"{0}\" after {1:0.0} s", SceneManager.requested, seconds);

        // The game: camera with the manager, sounds, turbo bar, the player with its truck, two props.
        Engine.Clear();
        GameObject gameCamera = Make("Main Camera", "MainCamera", 0f, 0f);
        gameCamera.AddComponent<Camera>();
        gameCamera.AddComponent<Animator>();
        gameCamera.AddComponent<AudioSource>();
        // Kept so the score can be read after each tap.
        IManager manager = gameCamera.AddComponent<IManager>();
        GameObject audio = Make("Audio", "GameController", 0f, 0f);
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioManager>();
        Make("TurboBar", "TurboBar", 0f, 4f).AddComponent<Animator>();
        GameObject truck = Make("truck", "Untagged", 0f, 0f);
        truck.AddComponent<GAFMovieClip>();
        GameObject player = Make("player", "Player", 0.8f, -2.2f);
        // 0.009 is the player's normal scale. The printed scale shows whether the character is
        // hidden (0) or back.
        player.transform.localScale = new Vector3(0.009f, 0.009f, 0.009f);
        player.AddComponent<Mechanic>().line = 4;
        Engine.SetField(player.AddComponent<Male>(), "truck", truck);
        string[] props = { "clock", "x2" };
        for (int mode = 0; mode < 2; mode++)
        {
            // The clock goes at x = -3 and the x2 prop at x = 3, both at y = 1, so Tap(-3, 1) and
            // Tap(3, 1) hit their one-unit boxes.
            GameObject prop = Make(props[mode], "Untagged", -3f + 6f * mode, 1f);
            prop.AddComponent<BoxCollider2D>();
            prop.AddComponent<GAFMovieClip>();
            Objects objects = prop.AddComponent<Objects>();
            // Loop index 0 gives _mode 0 and index 1 gives _mode 2.
            objects._mode = mode * 2;
            objects.singleAnimation = true;
            objects.onTimer = 5f;
            objects.Male = true;
            Engine.SetField(objects, "icoBonus", Make(props[mode] + "_icon", "Untagged", prop.transform.position.x, 2f));
        }
        // Two frames before tapping, so Start has run on every script and the props are ready.
        Engine.Frame(Step);
        Engine.Frame(Step);
        Tap(-3f, 1f);
        Console.WriteLine("game: tapped the clock, score {0}", manager.score);
        Tap(3f, 1f);
        Console.WriteLine("game: tapped the x2 prop, score {0}", manager.score);
        bool riding = false;
        // At most 600 frames, with seconds counting from the end of the taps.
        for (seconds = 0f; seconds < 60f; seconds += Step)
        {
            Engine.Frame(Step);
            // Prints once, on the first frame the truck is active. The next branch then prints and
            // returns on the first frame it is inactive again.
            if (!riding && truck.activeSelf)
            {
                riding = true;
                Console.WriteLine("game: the truck run starts, the character is hidden (scale {0})", player.transform.localScale.x);
            }
            if (riding && !truck.activeSelf)
            {
                Console.WriteLine("game: after {0:0.0} s the character is back (scale {1}, lane control {2})", seconds, player.transform.localScale.x, player.GetComponent<Mechanic>().enabled ? "on" : "off");
                return;
            }
        }
        Console.WriteLine("game: the truck run did not end");
    }
}
