// The Unity player's part: builds each scene in code and turns typed commands into input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    /// <summary>
    /// Start must run first. Each line read from standard input is then run as one command until
    /// input ends.
    /// </summary>
    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        // Engine calls this with the scene index at the end of a frame in which a load is pending,
        // so it must be set before the first load.
        Engine.build = Build;
        Input.mouseButton = false;
        // This only marks scene 0 as pending. The wait below runs six frames, and the scene is
        // built at the end of the first.
        SceneManager.LoadScene(0);
        Run("wait 0.1");
    }

    public static void Run(string line)
    {
        var word = (line + " ").Split(' ');
        // Every command except show runs this long afterwards. A third of a second is 20 frames.
        float seconds = 1 / 3f;
        switch (word[0])
        {
            case "down":
            case "move":
                // down presses the button and move leaves it as it was, so a move between down and
                // up drags.
                Input.mouseButton |= word[0] == "down";
                Input.mousePosition = Camera.main.WorldToScreenPoint(new(float.Parse(word[1]), float.Parse(word[2])));
                break;
            case "up":
                Input.mouseButton = false;
                break;
            case "key":
                // The key counts as released for one frame only, since Engine clears the set at
                // the end of each frame.
                Input.keysUp.Add(Enum.Parse<KeyCode>(word[1]));
                break;
            case "wait":
                seconds = float.Parse(word[1]);
                break;
            case "show":
                Engine.objects.ForEach(o => Console.WriteLine($"{o.name}: at {o.transform.position.x:0.##} {o.transform.position.y:0.##}, rotation "
                    + $"{o.transform.rotation.angle:0.#;-0.#;0}, scale {o.transform.localScale.x:0.##}, {(o.activeSelf ? "shown" : "hidden")}"));
                return;
        }
        // Seconds become whole 60 Hz frames, with at least one: wait 3.5 runs 210 frames and wait
        // 0.001 runs one.
        for (int i = Math.Max(1, (int)MathF.Round(seconds * 60)); i > 0; i--)
        {
            Engine.Frame(1 / 60f);
        }
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null, bool collider = false)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new(x, y);
        if (collider)
        {
            o.AddComponent<BoxCollider2D>();
        }
        return o;
    }

    static AudioClip Clip(string name) => new() { name = name };

    static T Lock<T>(string name, float x) where T : clock, new()
    {
        var lk = Make(name, x, 0, null, true).AddComponent<T>();
        lk.gameObject.tag = "lock";
        // Layer 8 matches the mask 1 << 8 that each key gets below.
        lk.gameObject.layer = 8;
        lk.failSound = Clip("fail");
        lk.unclockSound = Clip("unlock");
        return lk;
    }

    static key Key(int id, float x, float y)
    {
        var o = Make("key " + id, x, y, null, true);
        o.AddComponent<Animator>();
        o.AddComponent<SpriteRenderer>().sortingOrder = 5;
        var k = o.AddComponent<key>();
        k.keyId = id;
        k.keyPos = o.transform;
        k.keyImage = o;
        k.keyRadius = 0.3f;
        k.clockLayer = new() { value = 1 << 8 };
        k.clickSound = Clip("click");
        k.dropSound = Clip("drop");
        return k;
    }

    static void Build(int index)
    {
        // The tests look for this line to see which scene was built. Every index gets the same
        // layout.
        Console.WriteLine("scene " + index);
        var loader = Make("level", 0, 0).AddComponent<LevelLorder>();
        loader.gameObject.AddComponent<Animator>();
        loader.vectory = Clip("victory");
        loader.reload = Clip("reload");
        loader.winText = Make("win text", 0, 3);
        loader.winText.SetActive(false);

        var blue = Lock<clock>("blue heart", -1);
        // Sets the private field clockID to 4, the id also given to the key placed on the red
        // heart below.
        typeof(clock).GetField("clockID", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(blue, 4);
        var red = Lock<RandomLock>("red heart", 1);
        red.lockCores = Enumerable.Range(0, 4).Select(i => Make("core " + i, 0, 0, red.gameObject)).ToArray();
        // All four cores start hidden, and the tests expect exactly one to be shown once the scene
        // runs.
        Array.ForEach(red.lockCores, core => core.SetActive(false));
        red.locker = Make("locker", 0, 2, red.gameObject);
        // Key 4 sits at (1, 2), the world position of the locker, because the red heart is at x 1.
        red.keyUnder = Key(4, 1, 2).gameObject;
        red.keyUnder.GetComponent<key>().moveable = false;

        var hearts = Make("hearts", 0, 0).AddComponent<move>();
        hearts.heartBlue = blue.gameObject;
        hearts.heartRed = red.gameObject;
        hearts.posBlue = -3;
        hearts.posRed = 3;
        for (int id = 0; id < 4; id++)
        {
            // Keys 0 to 3 lie in a row at x -3, -1, 1 and 3, with y -2.
            Key(id, id * 2 - 3, -2);
        }
        Make("drag", -3, 3, null, true).AddComponent<drag>().clickSound = Clip("click");
        Make("zoom", 3, 3, null, true).AddComponent<zoom>().zoomSize = 2;
    }
}
