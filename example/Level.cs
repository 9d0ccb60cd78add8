// The host's part in place of the Unity editor and player: the level of both scenes, the frame
// loop driven by typed input lines, and a status line after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.FormattableString;

public class Level
{
    /// <summary>
    /// Prints the status after the first frame, then answers each line read from standard input
    /// with one status line, and stops when ReadLine gives null at the end of input.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    // Loads Lvl1 and runs its first frame, so the level is awake.
    public static string Start()
    {
        // Reset empties every object, component, coroutine and contact list, clears held input and
        // unlocks the cursor before the load is asked for, so the engine works only from the scene
        // list and builder passed here.
        Engine.Reset(new[] { "Lvl1", "Lvl2" }, Build);
        SceneManager.LoadScene(0);
        return Run("1");
    }

    // A frame count, then the keys held for those frames and the mouse axes, e.g. "10 Mouse0 MouseX=3".
    public static string Run(string line)
    {
        // RemoveEmptyEntries lets words be split by several spaces; a blank line leaves no words
        // and is refused below.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        List<KeyCode> keys = new List<KeyCode>();
        float x = 0, y = 0;
        int frames;
        // A count of 0 is accepted: it sets the held keys and axes for later frames and reports
        // the status without running a frame.
        if (words.Length == 0 || !int.TryParse(words[0], out frames) || frames < 0)
        {
            return "cannot read: " + line;
        }
        for (int i = 1; i < words.Length; i++)
        {
            string w = words[i];
            KeyCode key;
            bool axis = w.StartsWith("MouseX=") || w.StartsWith("MouseY=");
            // Substring(7) drops the seven characters of "MouseX=" or "MouseY=", and w[5] is the
            // letter that picks the axis, so "MouseY=-2.5" sets y to -2.5. The invariant culture
            // reads the decimal point as a dot whatever the machine's locale. An axis word whose
            // number does not parse falls to the error branch, because axis stays true.
            if (axis && float.TryParse(w.Substring(7), NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            {
                if (w[5] == 'X') x = value; else y = value;
            }
            else if (!axis && char.IsLetter(w[0]) && Enum.TryParse(w, out key) && Enum.IsDefined(key))
            {
                keys.Add(key);
            }
            else
            {
                // One unreadable word refuses the whole line before Hold or Frame is called, so
                // input and the level stay as they were.
                return "cannot read: " + line;
            }
        }
        // Hold replaces the held set, so a key not named on this line is released and an axis not
        // named is set to 0. Keys stay held through every frame of the line, and GetKeyDown fires
        // only on a frame where the key was absent the frame before, so a key named on two lines
        // in a row is not pressed again.
        Input.Hold(keys, x, y);
        for (int i = 0; i < frames; i++)
        {
            // Each frame adds the fixed 0.02 seconds to Engine.time, so "10" advances t by 0.20.
            Engine.Frame();
        }
        return Status();
    }

    public static string Status()
    {
        // Status finds objects by name, so it relies on Build having made Player, Sword, Main
        // Camera and the other named objects in whichever scene is active.
        GameObject p = GameObject.Find("Player");
        Player2 s = p.GetComponent<Player2>();
        Animator sword = GameObject.Find("Sword").GetComponent<Animator>();
        string line = Invariant($"{SceneManager.GetActiveScene().name} t={Engine.time:0.00} player={p.transform.position} yaw={p.transform.rotation.eulerAngles.y:0} pitch={GameObject.Find("Main Camera").transform.rotation.eulerAngles.x:0}")
            + Invariant($" hp={s.hp:0.##} mana={s.mana:0.##} energy={s.energy:0.##} xp={s.xp:0.##} hud={s.hpBar.fillAmount:0.##}/{s.xpBar.fillAmount:0.##}/{s.manaBar.fillAmount:0.##}/{s.energyBar.fillAmount:0.##}");
        // Enemies are listed in the order of Engine.objects, which is creation order; a destroyed
        // enemy drops out once the frame's sweep removes it.
        foreach (GameObject g in Engine.objects)
        {
            Enemy1 melee = g.GetComponent<Enemy1>();
            Enemy2 ranged = g.GetComponent<Enemy2>();
            if (melee != null || ranged != null)
            {
                line += Invariant($" {g.name} hp={(melee != null ? melee.hp : ranged.hp)} at {g.transform.position}");
            }
        }
        return line + Invariant($" car={At("Car")} doors={At("Door1")} {At("Door2")} sword Click={sword.GetBool("Click")} Spin={sword.GetBool("Spin")} ClickRight={sword.GetBool("ClickRight")}")
            + Invariant($" body={At("Body")} drifter={At("Drifter")} v={GameObject.Find("Drifter").GetComponent<Rigidbody>().velocity} follower={At("Follower")}");
    }

    // Where the named object stands; the tests read it too.
    public static Vector3 At(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    // Both scenes have this level; the values are the inspector's.
    public static void Build(int scene)
    {
        // Layer 8 is the one the player's ground mask below selects: 1 << 8 is 256.
        GameObject ground = Make("Ground", 0, -1, 0);
        ground.layer = 8;
        Box(ground, 60, 2, 60);

        GameManager manager = Make("GameManager", 0, 0, 0).AddComponent<GameManager>();
        manager.health = 10;
        manager.mana = 100;
        manager.energy = 100;

        // The true flag keeps the fireball and the laser out of the scene as prefabs: they get no
        // messages, Find misses them, and their components enter the scene only in copies made by
        // Instantiate.
        GameObject fireball = new GameObject("Fireball", true);
        FIREBALL flame = fireball.AddComponent<FIREBALL>();
        flame.dmg = 5;
        // Bits 12 and 14 select the layers given to the melee and ranged enemies below, so a
        // fireball can hit both.
        flame.enemy = (1 << 12) | (1 << 14);
        Box(fireball, 0.5f, 0.5f, 0.5f);
        fireball.AddComponent<Rigidbody>();
        GameObject laser = new GameObject("Laser", true);
        laser.AddComponent<Lasers>().dmg = 1;
        Box(laser, 0.3f, 0.3f, 0.3f).isTrigger = true;

        GameObject player = Make("Player", 0, 1, 0);
        Box(player, 1, 2, 1);
        Player2 hero = player.AddComponent<Player2>();
        hero.rb = player.AddComponent<Rigidbody>();
        hero.speed = 2.5f;
        hero.jumpHeight = 100;
        // GroundCheck sits one unit below the player's centre, at the bottom of its two-unit box.
        hero.groundCheck = Make("GroundCheck", 0, -1, 0, player.transform).transform;
        hero.groundDistance = 0.1f;
        hero.ground = 1 << 8;
        hero.fireball = fireball;
        // The body walks against its own forward, so the camera looks back over it.
        GameObject view = Make("Main Camera", 0, 0.6f, 0, player.transform);
        view.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        hero.cam = view.transform;
        // Offsets of the camera's children are turned by its 180-degree yaw, so FireballSpawn's
        // (0, 0, 1) lands at (0, 1.6, -1) and the sword's (0.4, -0.3, 0.5) at (-0.4, 1.3, -0.5).
        // Both are on the side where Enemy1 stands, at z = -10.
        hero.fireballSpawn = Make("FireballSpawn", 0, 0, 1, view.transform).transform;
        GameObject blade = Make("Sword", 0.4f, -0.3f, 0.5f, view.transform);
        blade.AddComponent<Animator>();
        blade.AddComponent<Sword>().player = player;
        // All four bars are Image components on one HUD object; GetComponent<Image> would return
        // only the first, so each bar is reached through its own field.
        GameObject hud = Make("HUD", 0, 0, 0);
        hero.hpBar = hud.AddComponent<Image>();
        hero.xpBar = hud.AddComponent<Image>();
        hero.manaBar = hud.AddComponent<Image>();
        hero.energyBar = hud.AddComponent<Image>();

        GameObject melee = Make("Enemy1", 0, 1, -10);
        melee.layer = 12;
        // The enemies have no Rigidbody, so the physics step treats their solid boxes as walls and
        // pushes bodies such as the player back out of them.
        Box(melee, 1, 2, 1);
        melee.AddComponent<NavMeshAgent>().speed = 1;
        Enemy1 chaser = melee.AddComponent<Enemy1>();
        chaser.hp = 20;
        chaser.xp = 10;
        chaser.dmg1 = 1;
        // The same child serves both as the mesh and as the object that rays are cast from.
        chaser.mesh = chaser.raycastObj = Make("Enemy1Mesh", 0, 0, 0, melee.transform);
        chaser.originalMat = Skin(chaser.mesh);
        chaser.mesh.AddComponent<MeshAnim>().enemy = chaser.mesh.AddComponent<Animator>();

        GameObject ranged = Make("Enemy2", 8, 1, -8);
        ranged.layer = 14;
        Box(ranged, 1, 2, 1);
        // This second box is an 8 by 8 trigger around the ranged enemy. The physics step skips
        // contacts between two boxes of one object and needs a Rigidbody on one side, so this box
        // reacts only to bodies such as the player or a fireball.
        Box(ranged, 8, 2, 8).isTrigger = true;
        ranged.AddComponent<NavMeshAgent>().speed = 1;
        Enemy2 shooter = ranged.AddComponent<Enemy2>();
        shooter.hp = 20;
        shooter.xp = 20;
        shooter.bullet = laser;
        shooter.mesh = Make("Enemy2Mesh", 0, 0, 0, ranged.transform);
        shooter.originalMat = Skin(shooter.mesh);
        shooter.raycastObj = Make("Muzzle", 0, 0, 0.8f, ranged.transform).transform;

        // Layer 9 is the layer that Clicking's mask 1 << 9 picks, so both button boxes can be
        // clicked; ElevButtonCollider has no script of its own.
        GameObject button = Make("ElevButtonCollider", -4.5f, 1.6f, 0);
        button.layer = 9;
        Box(button, 0.2f, 0.5f, 0.5f);
        GameObject button2 = Make("Button2", 1.5f, 1.6f, 0);
        button2.layer = 9;
        Box(button2, 0.2f, 0.5f, 0.5f);
        Button1 press = button2.AddComponent<Button1>();
        // The pressed spot is 0.2 further along x than the rest spot.
        press.goTo1 = Make("Button2Pressed", 1.7f, 1.6f, 0).transform;
        press.goTo2 = Make("Button2Rest", 1.5f, 1.6f, 0).transform;
        GameObject door1 = Door("Door1", -1);
        GameObject door2 = Door("Door2", 1);
        GameObject car = Make("Car", -2.5f, 0, 0);
        GameObject floor = Make("ElevFloor", -2.5f, 0.25f, 0);
        Box(floor, 2, 0.5f, 2).isTrigger = true;
        ElevFloor standing = floor.AddComponent<ElevFloor>();
        standing.Player = player;
        standing.button = car;
        Button1 lift = car.AddComponent<Button1>();
        lift.UpButton = true;
        // CarDown is one unit below CarRest, which is where the car starts.
        lift.goTo1 = Make("CarDown", -2.5f, -1, 0).transform;
        lift.goTo2 = Make("CarRest", -2.5f, 0, 0).transform;
        lift.floor = floor;
        lift.gameManager = manager.gameObject;
        lift.player = player;

        Camera look = view.AddComponent<Camera>();
        look.player = player;
        // The same enemy mask as the fireball's, layers 12 and 14.
        look.enemy = (1 << 12) | (1 << 14);
        look.mouseSensitivity = 1;
        look.dmg = 10;
        look.DOOR1 = door1;
        look.DOOR2 = door2;
        look.Button1 = car;
        look.Button2 = button2;
        Clicking click = view.AddComponent<Clicking>();
        click.Clickable = 1 << 9;
        click.DOOR1 = door1;
        click.DOOR2 = door2;
        click.Button1 = car;
        click.Button2 = button2;

        // Body and Drifter stand 20 units out on both x and z, away from the elevator and the
        // enemies.
        GameObject body = Make("Body", -20, 0.4f, 20);
        Box(body, 1, 0.8f, 1);
        body.AddComponent<Rigidbody>();
        PlayerController walker = body.AddComponent<PlayerController>();
        walker.speed = 0.05f;
        walker.jumpForce = 2;
        GameObject drifter = Make("Drifter", 20, 1, 20);
        drifter.AddComponent<Rigidbody>();
        AddConstantVelocity push = drifter.AddComponent<AddConstantVelocity>();
        // A private serialized field, set as the engine's serializer would.
        typeof(AddConstantVelocity).GetField("v3Force", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(push, new Vector3(0.01f, 0, 0));
        Make("Follower", 0, 0, 0).AddComponent<NewCamera>().player = player.transform;
    }

    static GameObject Make(string name, float x, float y, float z, Transform parent = null)
    {
        // A child's offset is turned by the parent's rotation and added to the parent's position,
        // and the child takes the parent's rotation. Both are set before parenting, and the parent
        // setter keeps the world pose, so they stand. For example, Main Camera's (0, 0.6, 0) under
        // the player at (0, 1, 0) lands at (0, 1.6, 0).
        GameObject g = new GameObject(name);
        Vector3 offset = new Vector3(x, y, z);
        if (parent != null)
        {
            g.transform.position = parent.position + parent.TransformDirection(offset);
            g.transform.rotation = parent.rotation;
            g.transform.parent = parent;
        }
        else
        {
            g.transform.position = offset;
        }
        return g;
    }

    static Collider Box(GameObject g, float x, float y, float z)
    {
        // The collider is returned so that a caller can make it a trigger in the same statement.
        Collider box = g.AddComponent<Collider>();
        box.size = new Vector3(x, y, z);
        return box;
    }

    // A renderer with its own white material, which is also the original an enemy restores.
    static Material Skin(GameObject mesh)
    {
        Material white = new Material { color = new Color(1, 1, 1) };
        mesh.AddComponent<Renderer>().material = white;
        return white;
    }

    // A door beside the elevator that slides one unit further out when open.
    static GameObject Door(string name, float side)
    {
        // Door1 (side -1) is closed at z = -1 and open at z = -2; Door2 is closed at z = 1 and
        // open at z = 2.
        GameObject door = Make(name, -4, 1, side);
        ElevDoor slide = door.AddComponent<ElevDoor>();
        slide.goTo = Make(name + "Open", -4, 1, 2 * side).transform;
        slide.goTo2 = Make(name + "Closed", -4, 1, side).transform;
        return door;
    }
}
