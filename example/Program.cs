// The start: does the engine's part for the scripts in src/ on the stand-in engine (stubs/UnityEngine). It builds
// the project's settings, prefabs and levels in code, loads level 1, then runs the commands of standard input.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Layer indices. Start copies the five names into LayerMask.names from index Ground on, so
    /// these numbers must stay consecutive and in that array's order: 8 ground, 9 player, 10
    /// bullet, 11 tile, 12 bonus.
    /// </summary>
    const int Ground = 8, PlayerLayer = 9, BulletLayer = 10, TileLayer = 11, BonusLayer = 12;

    /// <summary>
    /// Reads one command per line until input ends or a script calls Application.Quit, which sets
    /// Engine.quit; Start runs first so that a level exists.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
    }

    /// <summary>Settings, prefabs and level 1, with nothing held down.</summary>
    public static void Start()
    {
        // The invariant culture makes float.Parse in Command and the number formats in Show use a
        // dot, whatever the machine's settings are.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string[] layers = { "ground", "player", "bullet", "tile", "bonus" };
        layers.CopyTo(LayerMask.names, Ground);
        // Player and bullets pass through each other, tiles through tiles, and bonuses fall
        // through tiles; Physics2D checks each pair both ways round.
        Physics2D.IgnoreLayerCollision(PlayerLayer, BulletLayer);
        Physics2D.IgnoreLayerCollision(TileLayer, TileLayer);
        Physics2D.IgnoreLayerCollision(BonusLayer, TileLayer);
        Input.axes.Clear();
        Input.down.Clear();
        Input.held.Clear();
        Engine.quit = false;
        Prefabs();
        Engine.levels = new[] { "Menu", "Level 1", "Level 2" };
        // The builder is set before Load, which calls it; Load also prints levels at the same
        // index, so the array needs an entry for every level built.
        Engine.build = Build;
        Engine.Load(1);
    }

    static void Prefabs()
    {
        foreach (var path in new[] { "lightblue2", "blue-rectangle", "green-rectangle" }) Resources.Add(path, new Sprite { name = path });
        Resources.Add("tahtain", new Texture { name = "tahtain" });
        // Block puts the object into the scene, and Resources.Add takes it out again and returns
        // it, so the script lands on the prefab itself; the wake-up pass skips objects outside the
        // scene, so only clones get Awake.
        Resources.Add("maa", Block("maa", 0, -4, 2, 1, "maa", Ground)).AddComponent<maaKontrollit>();
        Resources.Add("maa2", Block("maa2", 0, 0, 1, 1, layer: Ground));
        Resources.Add("PelinReuna", Block("PelinReuna", 0, 0, 1, 30));

        var pallo = Art("pallo", 0.5f);
        Body(pallo, 0);
        // A bounciness of 1 makes Physics2D reverse the ball's speed on the axis of each solid hit
        // at full size, and with gravity 0 it keeps that speed between hits.
        pallo.AddComponent<CircleCollider2D>().sharedMaterial = new PhysicsMaterial2D { bounciness = 1 };
        Resources.Add("pallo", pallo).AddComponent<PalloKontrolli>();

        var ammus = Art("Ammus", 0.3f, "ammus", BulletLayer);
        Body(ammus, 0);
        ammus.AddComponent<CircleCollider2D>();
        ammus.AddComponent<AmmusKontrolli>();
        Resources.Add("Ammus", ammus).AddComponent<Ajastin>();
        Resources.Add("LuotiOsuma", Art("LuotiOsuma", 0.3f));

        Pickup<NopeutusBonus>("Nopeutus");
        Pickup<PalloBonus>("TriplaPallot");
        Pickup<PallonSijoittaminen>("SijoitaPallo");
        Pickup<PommiKontrolli>("Pommi").rajahti = Resources.Add("Rajahdys", Art("Rajahdys", 5)).transform;
        var aim = new GameObject("PallonSijoittaminen");
        aim.AddComponent<LineRenderer>();
        Resources.Add("PallonSijoittaminen", aim).AddComponent<UusiPallonSijainti>();
        foreach (var path in new[] { "Rajahdysaani", "sounds/OsumaAani" })
        {
            var sound = new GameObject(path);
            sound.AddComponent<AudioSource>().clip = new AudioClip { name = path };
            Resources.Add(path, sound);
        }
    }

    static GameObject Art(string name, float size, string tag = "Untagged", int layer = 0)
    {
        var g = new GameObject(name) { tag = tag, layer = layer };
        g.transform.localScale = new Vector3(size, size, 1);
        g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return g;
    }

    /// <summary>
    /// Art sets scale 1, then width and height overwrite it; the box collider has size 1, so its
    /// bounds are exactly width by height, e.g. a tile 1.8 by 0.6 centred on (x, y).
    /// </summary>
    static GameObject Block(string name, float x, float y, float width, float height, string tag = "Untagged", int layer = 0)
    {
        var g = Art(name, 1, tag, layer);
        g.transform.position = new Vector3(x, y);
        g.transform.localScale = new Vector3(width, height, 1);
        g.AddComponent<BoxCollider2D>();
        return g;
    }

    static void Body(GameObject g, float gravityScale) => g.AddComponent<Rigidbody2D>().gravityScale = gravityScale;

    /// <summary>
    /// A 0.5 by 0.5 box on the bonus layer with gravity, so a pickup falls and, since bonus ignores
    /// tile, drops through tiles until it meets something else.
    /// </summary>
    static T Pickup<T>(string path) where T : Component, new()
    {
        var g = Block(path, 0, 0, 0.5f, 0.5f, "bonus", BonusLayer);
        Body(g, 1);
        return Resources.Add(path, g).AddComponent<T>();
    }

    /// <summary>Level 0 is the menu, an empty scene; levels 1 and 2 have one and two rows of tiles.</summary>
    static void Build(int level)
    {
        // The menu builds nothing, so after Load its scene is empty.
        if (level == 0) return;
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(1, 1.5f);
        // The 600-pixel-high screen shows 15 units, so one pixel is 0.025 units: mouse (400, 300)
        // maps to the camera's own position (1, 1.5), and (800, 600) to (11, 9).
        camera.AddComponent<Camera>().orthographicSize = 7.5f;
        var mouse = camera.AddComponent<HiiriKontrolli>();
        var floor = new GameObject("maa_tiles").AddComponent<maa_tiles>();
        floor.laatatlkm = 11;
        floor.korkeus = 10;

        var player = Block("Player", 0, -3, 1, 1, "Player", PlayerLayer);
        Body(player, 1);
        player.AddComponent<Animator>();
        var character = player.AddComponent<PlatformerCharacter2D>();
        // whatIsGround is a non-public instance field, set by reflection to a mask of the ground
        // layer alone, 1 << 8 = 256; if no field of that name exists, GetField gives null and the
        // call throws.
        typeof(PlatformerCharacter2D).GetField("whatIsGround", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(character, (LayerMask)(1 << Ground));
        player.AddComponent<Platformer2DUserControl>();
        Child(player, "GroundCheck", -0.5f);
        Child(player, "CeilingCheck", 0.5f);

        // Level n gets n rows of seven tiles at x -6 to 6 in steps of 2, the rows 1.5 apart from y
        // 1; tile 3 at x 0 is tagged tileAmmuttava, tile 5 at x 4 harmaatile.
        for (int row = 0; row < level; row++)
            for (int i = 0; i < 7; i++)
            {
                string tag = i == 3 ? "tileAmmuttava" : i == 5 ? "harmaatile" : "tile";
                var tile = Block(tag, -6 + 2 * i, 1 + 1.5f * row, 1.8f, 0.6f, tag, TileLayer);
                tile.AddComponent<AudioSource>().clip = new AudioClip { name = tag };
                tile.AddComponent<TileControl>();
            }
        Object.Instantiate(Resources.Load("pallo"), new Vector3(0, -1), Quaternion.identity);
        new GameObject("pelinTarkistus").AddComponent<pelinTarkistus>().hiirikontrollit = mouse;
        var text = new GameObject("LeveliTeksti");
        text.AddComponent<LeveliTeksti>().teksti = Engine.levels[level];
        Child(text, "Teksti", 0).AddComponent<TextMesh>();
        var restarter = Block("Restarter", 9, -3, 1, 1);
        restarter.collider2D.isTrigger = true;
        restarter.AddComponent<Restarter>();
    }

    static GameObject Child(GameObject parent, string name, float y)
    {
        var g = new GameObject(name);
        g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(0, y);
        return g;
    }

    public static void Command(string line)
    {
        // Words are split on single spaces; a missing argument or a number that does not parse
        // throws, and nothing catches it.
        var w = line.Trim().Split(' ');
        switch (w[0])
        {
            case "frames":
                for (int i = int.Parse(w[1]); i > 0 && !Engine.quit; i--) Engine.Frame();
                break;
            case "axis": Input.axes[w[1]] = float.Parse(w[2]); break;
            case "button":
            case "key": Input.down.Add(w[1]); break;
            case "mouse": Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2])); break;
            case "click": Input.down.Add("mouse" + w[1]); break;
            // Hold also presses the button, so GetMouseButtonDown is true for one frame and
            // GetMouseButton until release.
            case "hold":
                Input.down.Add("mouse" + w[1]);
                Input.held.Add("mouse" + w[1]);
                break;
            case "release": Input.held.Remove("mouse" + w[1]); break;
            // Everything after "gui " is the caption, spaces included, so "gui Play again" clicks
            // the button "Play again" in the next frame.
            case "gui": GUILayout.clicked = line.Trim().Substring(4); break;
            case "seed": UnityEngine.Random.seed = int.Parse(w[1]); break;
            case "show": Show(); break;
            case "": break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    static void Show()
    {
        foreach (var g in Engine.objects)
        {
            var p = g.transform.position;
            string s = $"{g.name} [{g.tag}] {p.x:0.##} {p.y:0.##}";
            var r = g.GetComponent<SpriteRenderer>();
            if (r) s += " sprite " + r.sprite?.name;
            if (g.rigidbody2D) s += " velocity " + g.rigidbody2D.velocity;
            var line = g.GetComponent<LineRenderer>();
            // The positions are cast to Vector2, whose ToString rounds; a line with any other
            // vertex count is left out.
            if (line && line.positions.Length == 2) s += $" line {(Vector2)line.positions[0]} {(Vector2)line.positions[1]}";
            Console.WriteLine(s);
        }
        Console.WriteLine($"level {Application.loadedLevel} {Application.loadedLevelName}, timeScale {Time.timeScale}, cursor {(Screen.showCursor ? "shown" : "hidden")}");
        foreach (var d in GUI.drawn) Console.WriteLine("gui " + d);
    }
}
