// The start: the engine player's part. It builds the scenes of the build list in code, wired as the
// scenes would wire them, runs frames, takes the typed commands on standard input and prints a text
// view of the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    static void Main(string[] args)
    {
        // With no argument the prefs file is playerprefs.txt in the working directory. The loop
        // stops when Application.Quit sets Player.Quit or when standard input ends. Quit is
        // checked before each read, so a quit command's line is the last one taken.
        Launch(args.Length > 0 ? args[0] : "playerprefs.txt");
        string line;
        while (!Player.Quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    // Starts the game at build index 0, with PlayerPrefs kept in the file at prefsPath.
    public static void Launch(string prefsPath)
    {
        PlayerPrefs.Open(prefsPath);
        // Build indices are 0 for Intro, 1 for MenuScene, and 2 to 11 for Level001 to Level010, so
        // LevelN sits at index N + 1; for example, index 4 is Level003. The "000" format pads each
        // level number to three digits.
        Player.BuildList = new[] { "Intro", "MenuScene" }.Concat(Enumerable.Range(1, 10).Select(i => "Level" + i.ToString("000"))).ToArray();
        // Player calls this with the scene's name each time it loads a scene, before any Awake is
        // sent.
        Player.Build = Build;
        // Input.touches is static and outlives a relaunch, so it is emptied here; otherwise
        // touchCount would still report a touch held in the previous run.
        Input.touches = new Touch[0];
        // Player.Launch loads index 0 at once, so Intro's objects exist and have had Awake before
        // the first frames command.
        Player.Launch();
    }

    public static void Run(string line)
    {
        // RemoveEmptyEntries turns an empty or all-space line into an empty array, whose
        // FirstOrDefault is null, and that falls to the case that does nothing.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.FirstOrDefault())
        {
            case "frames" when word.Length > 1:
                // The count is parsed again on each pass. A count that isn't a number throws
                // FormatException out of Run, and zero or a negative count runs no frame.
                for (int i = 0; i < int.Parse(word[1]); i++)
                {
                    Player.Frame();
                }
                break;
            case "touch" when word.Length > 1:
                float x = float.Parse(word[1]);
                // The touch has y 0 and stays held across frames until a release command, or the
                // next touch, replaces it.
                Input.touches = new[] { new Touch { position = new Vector2(x, 0) } };
                // The pointer-down of the touched half of the screen.
                GameObject thrust = GameObject.Find("ThrustBubbles");
                // Screen.width / 2 is integer division, giving 540, and only x below it counts as
                // the left half: touch 100 gives Left, while touch 540 and touch 1000 give Right.
                // Outside a level there is no ThrustBubbles object, so Find gives null and the
                // call is skipped.
                thrust?.GetComponent<SpawnThrust>().ThrustParticlesSpawn(x < Screen.width / 2 ? "Left" : "Right");
                break;
            case "release":
                Input.touches = new Touch[0];
                break;
            case "click" when word.Length > 2:
                // Words after the fourth are dropped, and with only three words the argument is
                // null.
                Click(word[1], word[2], word.Skip(3).FirstOrDefault());
                break;
            case "show":
                Show();
                break;
            case null:
                break;
            default:
                Console.WriteLine("commands: frames N, touch X, release, click PATH METHOD [ARG], show");
                break;
        }
    }

    // The object at PATH: a name, or Parent/Child, active or not.
    public static GameObject At(string path)
    {
        // Putting a slash before both sides makes the match end on whole names: Count matches
        // Canvas/Count but not Canvas/MyCount. The first match in Player.Objects order wins, so
        // when two objects share a name the one created earlier is picked.
        return Player.Objects.FirstOrDefault(o => ("/" + PathOf(o)).EndsWith("/" + path));
    }

    static string PathOf(GameObject obj)
    {
        Transform parent = obj.transform.parent;
        // Builds the path from the root down by recursing up through the parents; for example,
        // Level001/stars is the stars child of Level001.
        return parent == null ? obj.name : PathOf(parent.gameObject) + "/" + obj.name;
    }

    static void Click(string path, string methodName, string arg)
    {
        GameObject target = At(path);
        // A missing object and a hidden one get the same message, and an object counts as hidden
        // when it or any parent is inactive.
        if (target == null || !target.activeInHierarchy)
        {
            Console.WriteLine(path + " is not active");
            return;
        }
        // Only the first MonoBehaviour on the object is searched. Image and AudioSource are not
        // MonoBehaviours, so on Sound this finds MuteAudioListner.
        MonoBehaviour behaviour = target.GetComponent<MonoBehaviour>();
        // GetMethod without binding flags finds public methods only.
        var method = behaviour?.GetType().GetMethod(methodName);
        if (method == null)
        {
            Console.WriteLine(path + " has no " + methodName);
            return;
        }
        // Every parameter gets the same ARG, parsed with int.Parse when the parameter is an int
        // and passed as a string otherwise; click Level001/btn LoadByIndex 4 passes 4. An int
        // parameter with no ARG makes int.Parse throw, and a method with no parameters ignores
        // ARG.
        method.Invoke(behaviour, method.GetParameters().Select(p => p.ParameterType == typeof(int) ? int.Parse(arg) : (object)arg).ToArray());
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        // Walks the active objects in creation order and prints one line for each that has at
        // least one of the listed components. An object with none of them, such as an empty
        // parent, prints nothing.
        foreach (GameObject obj in Player.Objects.Where(o => o.activeInHierarchy))
        {
            var seen = new List<string>();
            Text text = obj.GetComponent<Text>();
            if (text != null)
            {
                seen.Add("\"" + text.text + "\"");
            }
            if (obj.GetComponent<Slider>() != null)
            {
                seen.Add("value " + obj.GetComponent<Slider>().value);
            }
            if (obj.GetComponent<Image>() != null)
            {
                Sprite sprite = obj.GetComponent<Image>().overrideSprite;
                seen.Add("sprite " + (sprite == null ? "none" : sprite.name));
            }
            if (obj.GetComponent<AudioSource>() != null)
            {
                seen.Add(obj.GetComponent<AudioSource>().mute ? "muted" : "playing");
            }
            ParticleSystem particles = obj.GetComponent<ParticleSystem>();
            // Positions are given only for objects with a body, a renderer or particles, as x and
            // y to one decimal.
            if (obj.GetComponent<Rigidbody>() != null || obj.GetComponent<MeshRenderer>() != null || particles != null)
            {
                Vector3 p = obj.transform.position;
                seen.Add(string.Format("at ({0:0.0}, {1:0.0})", p.x, p.y));
            }
            if (particles != null)
            {
                seen.Add(particles.particleCount + " particles");
            }
            if (seen.Count > 0)
            {
                // A line reads, for example, Canvas/Count: "1/4".
                Console.WriteLine(PathOf(obj) + ": " + string.Join(", ", seen));
            }
        }
    }

    /// <summary>
    /// Every scene name other than Intro and MenuScene, which means all ten levels, gets the same
    /// layout. Nothing built here has had Awake yet: Player.Load sends it after this returns, so
    /// fields wired after AddComponent are already set when Awake runs.
    /// </summary>
    static void Build(string scene)
    {
        if (scene == "Intro")
        {
            Add<VideoPlayer>("Video");
        }
        else if (scene == "MenuScene")
        {
            Menu();
        }
        else
        {
            Level();
        }
    }

    static void Menu()
    {
        AudioSource music = Add<AudioSource>("Music");
        music.gameObject.AddComponent<AudioMain>();
        LevelManager levels = Add<LevelManager>("Levels");
        levels.Levels = new GameObject[10];
        levels.StarSprites = Sprites("Stars", 4);
        Make("BG", levels.transform);
        for (int i = 1; i <= 10; i++)
        {
            // Each of Level001 to Level010 gets a Lock image showing the Lock sprite, plus a stars
            // image and a btn, and the last two are built inactive.
            Transform level = Make("Level" + i.ToString("000"), levels.transform).transform;
            Add<Image>("Lock", level).overrideSprite = new Sprite { name = "Lock" };
            Add<Image>("stars", level).gameObject.SetActive(false);
            Add<SceneOnLoad>("btn", level).gameObject.SetActive(false);
        }
        // Sound carries an Image so Show can print its sprite, and its mute script is given this
        // menu's own Music source.
        MuteAudioListner sound = Add<Image>("Sound").gameObject.AddComponent<MuteAudioListner>();
        sound.audio = music;
        sound.VolumeON = new Sprite { name = "VolumeON" };
        sound.VolumeOFF = new Sprite { name = "VolumeOFF" };
        Add<QuitOnClick>("Quit");
    }

    static void Level()
    {
        // The ring prefab is a solid 10-unit box under gravity, with a Hole child whose 4-unit
        // trigger box carries RingTrigger.
        GameObject ring = Make("Ring");
        ring.tag = "Ring";
        ring.AddComponent<Rigidbody>();
        ring.AddComponent<Collider>().size = new Vector3(10, 10, 10);
        ring.AddComponent<MeshRenderer>();
        Collider hole = Add<Collider>("Hole", ring.transform);
        hole.size = new Vector3(4, 4, 4);
        hole.isTrigger = true;
        hole.gameObject.AddComponent<RingTrigger>();
        GameObject fish = Add<MeshRenderer>("Fish").gameObject;
        fish.AddComponent<fishMovement>();
        GameObject bubbles = Add<ParticleSystem>("Bubbles").gameObject;
        // The prefabs above stay out of the scene.
        Player.Objects.Clear();

        // The clear above dropped Ring, Hole, Fish and Bubbles from Player.Objects. They therefore
        // get no Awake, Start or Update, Find doesn't see them and physics skips them. The fields
        // below still hold them as originals for Instantiate, whose copies register themselves.
        Add<AudioSource>("Music").gameObject.AddComponent<AudioMain>();
        InGameUI ui = Add<InGameUI>("Canvas");
        ui.count = Add<Text>("Count", ui.transform);
        ui.SL = Add<Slider>("Progress", ui.transform);
        ui.Timer = Add<Text>("Timer", ui.transform);
        ui.WinPanel = Add<Text>("WinPanel", ui.transform).gameObject;
        ui.LoosePanel = Add<Text>("LoosePanel", ui.transform).gameObject;
        ui.PausePanel = Add<Text>("PausePanel", ui.transform).gameObject;
        foreach (Text panel in new[] { ui.WinPanel, ui.LoosePanel, ui.PausePanel }.Select(p => p.GetComponent<Text>()))
        {
            // Each panel shows its own name, so Show prints WinPanel, LoosePanel or PausePanel
            // while that panel is active.
            panel.text = panel.name;
        }
        RingController rc = Add<RingController>("GameController");
        ui.rc = rc;
        rc.UI = ui;
        rc.spawnLimit = 4;
        rc.SpawnPrefab = ring;
        rc.starSprite = Add<Image>("Stars", ui.transform).gameObject;
        rc.StarSprites = Sprites("Stars", 4);
        Make("Rings");
        // The peg is not a trigger, so physics never pairs it with a ring's solid box and the ring
        // falls through. Only a ring's Hole trigger raises OnTriggerEnter on it. Its box spans x
        // from -3 to 3 and y from -55 to -45.
        Collider peg = Add<Collider>("Peg");
        peg.gameObject.tag = "R_Trigger";
        peg.size = new Vector3(6, 10, 6);
        peg.transform.position = new Vector3(0, -50, 0);
        FishSpawn spawner = Add<FishSpawn>("FishSpawner");
        spawner.enemy = fish;
        spawner.spawnPoints = new[] { Make("Top", spawner.transform).transform, Make("Bottom", spawner.transform).transform };
        // The positions are set after parenting, and the setter turns them into local offsets, so
        // in world space they stay (80, 20) and (80, -20).
        spawner.spawnPoints[0].position = new Vector3(80, 20, 0);
        spawner.spawnPoints[1].position = new Vector3(80, -20, 0);
        Add<ParticleSystem>("Bubbles").gameObject.AddComponent<BubbleController>();
        Add<SpawnThrust>("ThrustBubbles").BubblesPrefab = bubbles;
    }

    static Sprite[] Sprites(string name, int count)
    {
        // Names run from 0 upwards; for example, Sprites("Stars", 4) gives Stars0 to Stars3, one
        // sprite for each star count from zero to three.
        return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
    }

    static GameObject Make(string name, Transform parent = null)
    {
        GameObject obj = new GameObject(name);
        // The parent setter keeps the world position, which is the origin here, and adds the
        // object to the parent's children; a null parent leaves it at the root.
        obj.transform.parent = parent;
        return obj;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        // Makes one new object for each component, named and parented as given.
        return Make(name, parent).AddComponent<T>();
    }
}
