// The host's part: builds each level in code with the real components wired as the scene would wire them
// (engine scenes are not written). Objects that a field holds are named after the field.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reached through Host.BuildLevel, which Game.Start points at Build. Each GameObject made here
/// joins the scene from its own constructor, so the builders only create objects and wire them
/// together.
/// </summary>
public static class Levels
{
    // Viewport positions of the on-screen HUD; every other GUITexture of guiMain starts off screen.
    static readonly Dictionary<string, Vector2> hud = new Dictionary<string, Vector2>
    {
        ["Menuu"] = new Vector2(.96f, .94f), ["miniCamButton"] = new Vector2(.9f, .94f), ["miniCamBG2"] = new Vector2(-4, .55f),
        ["Inventoryy"] = new Vector2(.2f, .94f), ["Genderr"] = new Vector2(.26f, .94f), ["jumpB"] = new Vector2(.92f, .35f),
        ["Attackk"] = new Vector2(.96f, .05f), ["bowAttackk"] = new Vector2(.75f, .05f),
        ["heall"] = new Vector2(.06f, .35f), ["noHealing"] = new Vector2(.06f, .35f),
        ["lightningg"] = new Vector2(.06f, .45f), ["noLightning"] = new Vector2(.06f, .45f),
        ["fireBallAttack"] = new Vector2(.06f, .55f), ["NOfireBallAttack"] = new Vector2(.06f, .55f),
        ["lifeDrainAttack"] = new Vector2(.06f, .65f), ["NOlifeDrainAttack"] = new Vector2(.06f, .65f),
        ["skillsArrow"] = new Vector2(22, .15f), ["diedButtonAd"] = new Vector2(.5f, -5),
        ["goldd"] = new Vector2(.1f, .88f), ["theText"] = new Vector2(-2, .5f), ["skillsTextt"] = new Vector2(.11f, .22f),
        ["levelD1"] = new Vector2(.4f, .8f), ["skillsText"] = new Vector2(.55f, .8f), ["skillsGroup0"] = new Vector2(.5f, .85f),
    };

    // The skills panel: each page group holds its buttons at these places.
    static readonly string[][] pages =
    {
        new[] { "strengthI", "stamI", "wisdomI", "focusI" },
        new[] { "regenI", "resistI", "luckI", "skillPointI" },
        new[] { "flameSkillUse", "poisonSkillUse", "rapidBowUse", "pierceBowUse", "iceBowUse" },
        new[] { "paralyzingBowUse", "criticalBowUse", "doubleStrikeUse", "powerStrikeUse" },
        new[] { "furiousStrike", "bleedStrike", "stunningStrike", "cofusionStrike", "vampireStrike" },
    };

    /// <summary>
    /// Only the exact, case-sensitive name Menu gives the menu; every other name builds the same
    /// world.
    /// </summary>
    public static void Build(string level)
    {
        if (level == "Menu") BuildMenu(); else BuildWorld();
    }

    static void BuildMenu()
    {
        var gui = new GameObject("guiMain").AddComponent<guiMain>();
        gui.Goo = Tex("Goo", .5f, .6f);
        gui.Exitt = Tex("Exitt", .5f, .4f);
        gui.loadingg = Tex("loadingg", .5f, .2f);
        // Disabled so that at first only Goo and Exitt can be tapped, since Game.Do's tap refuses
        // a texture whose enabled is false.
        gui.loadingg.enabled = false;
    }

    /// <summary>
    /// Order matters here. The player comes before everything that links to playerMain, and the HUD
    /// overlays come before the selectionManager, whose inV is found by name.
    /// </summary>
    static void BuildWorld()
    {
        // The ground: terrain, the road, the raised square under the respawn point and the ground at the teleport's end.
        Box("terrain", new Vector3(0, -1, 0), new Vector3(400, 2, 400), "terrain");
        // A Box's collider is centred on its position, so the road covers x 4 to 8 and z -10 to
        // 30, with its top at y 0.1.
        Box("road", new Vector3(6, .05f, 10), new Vector3(4, .1f, 40), "Walkable");
        Box("square", new Vector3(-14, 5.5f, -37), new Vector3(6, 1, 6), "Walkable");
        Box("knightGround", new Vector3(-864.5f, -82.2f, -346.4f), new Vector3(20, 2, 20), "terrain");
        Box("goldPile", new Vector3(3, .25f, 3), new Vector3(.5f, .5f, .5f), "gold").AddComponent<goldAmount>().amountofGold = 100;
        Box("trap", new Vector3(-3, .05f, 3), new Vector3(1.5f, .1f, 1.5f), "Trap");
        Box("respawn", new Vector3(3, .05f, -3), new Vector3(1, .1f, 1), "Respawn");
        Box("res", new Vector3(-3, .05f, -3), new Vector3(1, .1f, 1), "Res");
        Box("dungeon", new Vector3(8, .05f, -8), new Vector3(2, .1f, 2), null);
        Box("Knighttele", new Vector3(-8, .05f, -8), new Vector3(2, .1f, 2), null);
        Box("thefirstMessage", new Vector3(4, 1, 8), new Vector3(1, 2, 1), "quest");
        Box("thesecondMessage", new Vector3(-4, 1, 8), new Vector3(1, 2, 1), "quest");

        // The player, with the camera following behind and above it, 60 degrees down.
        var player = Thing("Player", new Vector3(0, 1, 0), "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        player.AddComponent<AudioSource>();
        var oldShader = new Shader("normal");
        var ghostShader = new Shader("ghost");
        // Thing already gave the player a Renderer, so GetComponent finds it. Show prints this
        // shader's name, normal, for the player.
        player.GetComponent<Renderer>().material.shader = oldShader;
        var pm = player.AddComponent<playerMain>();
        player.AddComponent<playerQuest>();
        pm.ani = player.AddComponent<Animation>();
        pm.oldshader = oldShader;
        pm.ghostShader = ghostShader;
        Child("rightHandPoint", player, new Vector3(.4f, .2f, .4f));
        pm.transformArrow = Child("arrowPoint", player, new Vector3(0, .2f, .8f));
        // Child adds no Renderer, unlike Thing, so the map needs its own to carry the ghost
        // shader.
        var map = Child("playerMap", player, new Vector3(0, 0, 0));
        map.AddComponent<Renderer>().material.shader = ghostShader;
        // The offset is 34.64 up and 20 back, and 34.64 / 20 ≈ 1.732 = tan 60°. The 60° downward
        // pitch set below therefore aims the camera straight at the player's centre from about 40
        // units away.
        var cam = Child("MainCamera", player, new Vector3(0, 34.64f, -20));
        // This is the tag Unity's Camera.main looks for; the click command projects through
        // Camera.main and says there is nothing to click when it is null.
        cam.tag = "MainCamera";
        cam.transform.rotation = Quaternion.Euler(new Vector3(60, 0, 0));
        cam.AddComponent<Camera>();
        cam.AddComponent<camshake>();

        // The prefabs that the scripts fire or load.
        var goldPrefab = Box("GoldPrefab", Vector3.zero, new Vector3(.5f, .5f, .5f), "gold");
        goldPrefab.AddComponent<Rigidbody>();
        goldPrefab.AddComponent<goldAmount>();
        Host.RegisterPrefab("GoldPrefab", goldPrefab);
        // Arrow types 0 to 7 are passed as floats, and each field receives the arrow's Rigidbody,
        // not its GameObject.
        pm.arrowZ = Arrow("arrowZ", 0); pm.arrowZ2 = Arrow("arrowZ2", 1); pm.arrowZ3 = Arrow("arrowZ3", 2); pm.arrowZ4 = Arrow("arrowZ4", 3);
        pm.arrowZ5 = Arrow("arrowZ5", 4); pm.arrowZ6 = Arrow("arrowZ6", 5); pm.fireBall = Arrow("fireBall", 6); pm.lifeDrain = Arrow("lifeDrain", 7);

        // The HUD: every GUITexture and GUIText that guiMain names, named after its field.
        var hudObject = new GameObject("HUD");
        var gui = hudObject.AddComponent<guiMain>();
        hudObject.AddComponent<ensure>();
        gui.audioo = hudObject.AddComponent<AudioSource>();
        // The panel's y of -9 plus each group's local y of 9 puts the groups at world (22, 0, 1).
        // An x of 22 lies far right of the 0 to 1 range the hud entries use.
        var panel = new GameObject("skillsPanel");
        panel.transform.position = new Vector3(0, -9, 0);
        // GetFields() returns only public fields. Fields of types other than the three below are
        // set further down or not at all.
        foreach (FieldInfo f in typeof(guiMain).GetFields())
        {
            // A name missing from hud lands at x -1, left of the 0 to 1 range used by the
            // on-screen entries, so renaming a guiMain field moves its object off screen.
            Vector2 at = hud.TryGetValue(f.Name, out Vector2 p) ? p : new Vector2(-1, .56f);
            if (f.FieldType == typeof(GUITexture)) f.SetValue(gui, Tex(f.Name, at.x, at.y));
            else if (f.FieldType == typeof(GUIText)) f.SetValue(gui, Text(f.Name, at.x, at.y));
            else if (f.FieldType == typeof(Texture)) f.SetValue(gui, new Texture(f.Name));
        }
        // Each of these shares its place with a skill button (noHealing and heall are both at
        // 0.06, 0.35), so disabling it leaves only the button drawn there.
        foreach (var overlay in new[] { gui.noHealing, gui.noLightning, gui.NOfireBallAttack, gui.NOlifeDrainAttack }) overlay.enabled = false;
        // Kept in step with pages: group g takes the buttons named in pages[g], so both arrays
        // need five entries. skillsGroup0 is not in this list and keeps its hud place.
        GUITexture[] groups = { gui.skillsGroup1, gui.skillsGroup2, gui.skillsGroup3, gui.skillsGroup4, gui.skillsGroup5 };
        for (int g = 0; g < groups.Length; g++)
        {
            groups[g].transform.parent = panel.transform;
            groups[g].transform.localPosition = new Vector3(22, 9, 1);
            groups[g].pixelInset = new Rect(330, 250, 300, 200);
            for (int b = 0; b < pages[g].Length; b++)
            {
                // Each name in pages must exactly match a public GUITexture field of guiMain
                // created above; for any other name, GetField gives null and this line throws.
                var button = (GUITexture)typeof(guiMain).GetField(pages[g][b]).GetValue(gui);
                button.transform.parent = groups[g].transform;
                // Buttons go three to a row. For example, button 4 sits in column 4 % 3 = 1 and
                // row 4 / 3 = 1, at local (0.5, 0.45).
                button.transform.localPosition = new Vector3(.4f + .1f * (b % 3), .6f - .15f * (b / 3), 0);
            }
        }
        // skillsArrowz is a GameObject field, which the reflection loop skips, so it is made here
        // at x 22 beside the groups. The two page arrows hang 0.08 to either side of it.
        gui.skillsArrowz = Tex("skillsArrowz", 22, .15f).gameObject;
        gui.skillspage1.transform.parent = gui.skillsArrowz.transform;
        gui.skillspage1.transform.localPosition = new Vector3(.08f, 0, 0);
        gui.skillspage2.transform.parent = gui.skillsArrowz.transform;
        gui.skillspage2.transform.localPosition = new Vector3(-.08f, 0, 0);
        gui.miniCam = new GameObject("miniCam");
        var miniCam = gui.miniCam.AddComponent<Camera>();
        miniCam.orthographicSize = 25;
        miniCam.enabled = false;
        gui.miniCamBG = Tex("miniCamBG", -4, .701f).gameObject;
        gui.page = 1;
        // This is guiMain's own pages field, set to 5 to match the five groups, not the static
        // pages array.
        gui.pages = 5;
        gui.playerScript = pm;
        var adsShow = new GameObject("adsShow");
        gui.diedButtonAd1 = adsShow.transform;
        pm.adsShow = adsShow;
        pm.diedButtonAd = gui.diedButtonAd.transform;
        var blood = Overlay("bloodEffect", .5f, 1);
        blood.enabled = false;
        Overlay("deadGrey", .5f, 0);
        Overlay("InventoryGUI", .5f, 0);
        // Game's Frames watches the GUIText named statusText and prints it whenever its text
        // changes.
        pm.statusText = Text("statusText", .5f, .3f);
        pm.statusText1 = Tex("statusText1", .5f, .3f);
        pm.statusText1.enabled = false;
        var animated = Tex("animatedTexture", .32f, .94f).gameObject.AddComponent<texture>();
        animated.ki = new Texture("ki");
        animated.texture1 = new Texture("texture1"); animated.texture2 = new Texture("texture2");
        animated.texture3 = new Texture("texture3"); animated.texture4 = new Texture("texture4");

        // The scene parts that are not in this code stand as plain objects that `place` moves.
        pm.healingStone = Thing("healingStone", new Vector3(5, 0, 5), null);
        pm.thisthing = new GameObject("thisthing");
        pm.diedAd = new GameObject("diedAd");
        var attackType = new GameObject("attackType");

        // Selection rides on the player, so its distances are the player's.
        var sm = Child("selectionManager", player, Vector3.zero).AddComponent<selectionManager>();
        sm.player = pm;
        pm.selectionScript = sm;
        sm.GUII = gui;
        gui.selectionManager = sm;
        sm.attackType = attackType.transform;
        // Parked at y -50, well under the terrain, whose top is at y 0.
        sm.selection = Thing("selection", new Vector3(0, -50, 0), null);
        sm.textAble = Text("textAble", .8f, .8f);
        sm.textAble2 = Tex("textAble2", .8f, .8f);
        sm.textAble3 = Tex("textAble3", .8f, .6f);
        sm.textAble4 = Text("textAble4", .8f, .6f);
        sm.textAble2.enabled = sm.textAble3.enabled = false;
        // Find gives the first live object with that name, here the overlay built above; if none
        // existed, .transform would throw.
        sm.inV = GameObject.Find("InventoryGUI").transform;

        // Enemies in front of the player, beyond their look-at distance, and a spawner behind it.
        Enemy("goblin", 0, new Vector3(0, 1, 30));
        Enemy("orc", 1, new Vector3(10, 1, 40));
        Enemy("demon", 2, new Vector3(-10, 1, 50));
        Enemy("ghoul", 0, new Vector3(20, 1, 30));
        Enemy("chicken", 0, new Vector3(-20, 1, 30));
        Enemy("cyclops", 1, new Vector3(0, 1, 60));
        var monster = Enemy("monster", 0, Vector3.zero);
        Host.KeepAsPrefab(monster);
        var spawner = Thing("spawner", new Vector3(0, 1, -60), null).AddComponent<spawner>();
        spawner.monsterPrefab = monster;
        spawner.spawnAmount = 8;
        spawner.lookatDistance = 20;
        // spawnPoint1 to spawnPoint10 go at x = -15 + 3i, from -12 to 15, along z -65. Each name
        // must be a public field of spawner, or GetField gives null and SetValue throws.
        for (int i = 1; i <= 10; i++)
        {
            var point = new GameObject("spawnPoint" + i);
            point.transform.position = new Vector3(-15 + 3 * i, 1, -65);
            typeof(spawner).GetField("spawnPoint" + i).SetValue(spawner, point);
        }
    }

    /// <summary>
    /// A tag is set only when one is given, so null keeps Untagged. Every Thing gets a Renderer but
    /// no collider.
    /// </summary>
    static GameObject Thing(string name, Vector3 at, string tag)
    {
        var g = new GameObject(name);
        if (tag != null) g.tag = tag;
        g.transform.position = at;
        g.AddComponent<Renderer>();
        return g;
    }

    static GameObject Box(string name, Vector3 at, Vector3 size, string tag)
    {
        var g = Thing(name, at, tag);
        g.AddComponent<BoxCollider>().size = size;
        return g;
    }

    static GameObject Child(string name, GameObject parent, Vector3 local)
    {
        var g = new GameObject(name);
        g.transform.parent = parent.transform;
        g.transform.localPosition = local;
        return g;
    }

    static Rigidbody Arrow(string name, float type)
    {
        var g = Box(name, Vector3.zero, new Vector3(.2f, .2f, .2f), null);
        var body = g.AddComponent<Rigidbody>();
        body.useGravity = false;
        g.AddComponent<arrowMain>().arrowType = type;
        Host.KeepAsPrefab(g);
        return body;
    }

    /// <summary>
    /// Every enemy gets the same stats, with nested ranges of attackRange 2.5 &lt; chaseRange 10
    /// &lt; lookatDistance 20; only name, boss and position differ.
    /// </summary>
    static GameObject Enemy(string name, float boss, Vector3 at)
    {
        var g = Thing(name, at, "npc");
        g.AddComponent<CharacterController>();
        g.AddComponent<Animation>();
        g.AddComponent<AudioSource>();
        var e = g.AddComponent<enemyMain>();
        e.enemyName = name;
        e.boss = boss;
        e.Damping = 5;
        e.lookatDistance = 20;
        e.chaseRange = 10;
        e.attackRange = 2.5f;
        e.moveSpeed = 3;
        e.attackSpeed = 1.5f;
        e.attackParticle = "attackBlood";
        e.charSize = 20;
        return g;
    }

    static GUITexture Tex(string name, float x, float y)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        var t = g.AddComponent<GUITexture>();
        t.texture = new Texture(name);
        return t;
    }

    // A full-width panel that is on screen at y 1 and below it at y 0.
    static GUITexture Overlay(string name, float x, float y)
    {
        var t = Tex(name, x, y);
        // The inset spans x -480 to 480 and y -640 to 0 pixels, so the panel is 960 wide, centred
        // on x, and hangs down from its anchor.
        t.pixelInset = new Rect(-480, -640, 960, 640);
        return t;
    }

    static GUIText Text(string name, float x, float y)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        return g.AddComponent<GUIText>();
    }
}
