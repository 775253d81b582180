// The host's part, which a Unity scene and the engine's input would do: builds the house from the
// scripts in src/, sets their serialized fields as Unity's loader does, and plays the commands
// typed on standard input on the engine stand-in (stubs/UnityEngine), printing what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static fields hold what Build made, so Screen and the tests can read it. A second Build
/// overwrites them, and Host still holds the first house unless Host.Unload ran between the two
/// builds.
/// </summary>
public static class House
{
    public static GameObject player, camera, panel;
    public static GameObject[] rooms;
    /// <summary>
    /// These are in creation order, which puts the slots at x 2, 0 and 1. Screen sorts them by x
    /// before listing them.
    /// </summary>
    public static Slot[] slots;

    /// <summary>
    /// Runs one frame, then prints the screen. After that each non-blank line of standard input is
    /// played, echoed only when input is redirected, and followed by the screen when the command is
    /// known.
    /// </summary>
    static void Main()
    {
        Build();
        // Start runs only inside Host.Step, so the first screen has to come after this frame.
        Host.Step();
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            if (Play(line)) Console.WriteLine(Screen());
        }
    }

    public static void Build()
    {
        // AddComponent wakes a script on an active object at once. The manager's Awake therefore
        // runs before the fields below are set, and only Start and later calls see them.
        DialogueManager manager = new GameObject("DialogueManager").AddComponent<DialogueManager>();
        panel = Make("Panel", manager.gameObject, 0, 0);
        manager.dialoguePanel = panel;
        manager.dialogueText = Make("Text", panel, 0, 0).AddComponent<Text>();
        manager.dialogueImageOther = Make("Other", panel, 0, 0).AddComponent<Image>();
        manager.dialogueImagePlayer = Make("Player", panel, 0, 0).AddComponent<Image>();

        GameObject hall = Make("Hall", null, 0, 0), attic = Make("Attic", null, 0, 8);
        rooms = new[] { hall, attic };
        // Box widths of 1 and 1 mean the player overlaps this door only while |x − 6| < 1, so the
        // walk must pass x 5. Each door's spawn point lies in the other room, at world
        // coordinates.
        Thing("Door", "Door", hall, 6, 0, 1, 2).AddComponent<DoorController>().spawnPoint = Make("Spawn", attic, -4, 8);
        Thing("Door", "Door", attic, -6, 8, 1, 2).AddComponent<DoorController>().spawnPoint = Make("Spawn", hall, 4, 0);
        // The player is 2 high and the item 1, so they overlap while |x + 4| < 1 and |y| < 1.5.
        Thing("Teddy", "Item", hall, -4, 0, 1, 1).AddComponent<Item>();
        Thing("Key", "Item", attic, 4, 8, 1, 1).AddComponent<Item>();
        // Ten units high: with the player's height of 2 the two overlap while |y| < 6 and |x − 2|
        // < 1.
        Thing("Ladder", "Ladder", hall, 2, 0, 1, 10);
        GameObject grandfather = Thing("Grandfather", "NPC", hall, -7, 0, 1, 2);
        grandfather.AddComponent<PastPresentController>().isPresent = false;
        grandfather.AddComponent<DialogueTrigger>().Conversation = Conversation.YearsAgo37;
        // Built with Make rather than Thing, so it has no tag and no trigger box, only a sprite
        // and its era.
        GameObject television = Make("Television", hall, -1, 1);
        television.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "television" };
        television.AddComponent<PastPresentController>().isPresent = true;

        GameObject canvas = new GameObject("Canvas");
        InventoryUI inventoryUI = canvas.AddComponent<InventoryUI>();
        slots = new[] { 2f, 0f, 1f }.Select(x =>
        {
            GameObject slot = Make("Slot", canvas, x, -4);
            // A disabled image is an empty slot, which Screen shows as "-".
            slot.AddComponent<Image>().enabled = false;
            return slot.AddComponent<Slot>();
        }).ToArray();

        // The Prompt must be the player's first child, because Screen reads it with GetChild(0).
        player = Make("Player", null, 0, 0);
        player.tag = "Player";
        Make("Prompt", player, 0, 1.5f).AddComponent<SpriteRenderer>().enabled = false;
        player.AddComponent<Rigidbody2D>();
        // This 1 by 2 box is the size the overlap figures above use.
        player.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        player.AddComponent<Animator>();
        // Added after the body, collider and animator, so its Awake, which AddComponent runs at
        // once, comes after they exist.
        player.AddComponent<Player>();

        camera = Make("Main Camera", null, 0, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        CameraController follow = camera.AddComponent<CameraController>();
        // These fields are set by name through Set, public or not. A misspelt name makes GetField
        // return null, and SetValue then throws.
        Set(follow, "player", player);
        Set(follow, "inventoryUI", inventoryUI);

        // Rooms last, so that their Start hides the other era's children after those have started.
        for (int layer = 0; layer < rooms.Length; layer++)
        {
            GameObject room = rooms[layer];
            SpriteRenderer art = room.AddComponent<SpriteRenderer>();
            art.sprite = new Sprite { name = room.name.ToLower() + "_present" };
            // The hall gets order 0 and the attic 1, and only the hall starts as the current room.
            art.sortingOrder = layer;
            RoomController controller = room.AddComponent<RoomController>();
            controller.layer = layer;
            Set(controller, "current", layer == 0);
            Set(controller, "presentSprite", art.sprite);
            Set(controller, "pastSprite", new Sprite { name = room.name.ToLower() + "_past" });
        }
    }

    // One typed command; false, with a word, when it is not known.
    public static bool Play(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        float seconds = 0;
        bool timed = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
        // The command word is matched without regard to case, but only a number in invariant form
        // counts as timed.
        switch (words[0].ToLowerInvariant())
        {
            case "e": Press(KeyCode.E); break;
            case "x": Press(KeyCode.X); break;
            case "b": Press(KeyCode.B); break;
            case "left" when timed: Hold("Horizontal", -1, seconds); break;
            case "right" when timed: Hold("Horizontal", 1, seconds); break;
            case "up" when timed: Hold("Vertical", 1, seconds); break;
            case "down" when timed: Hold("Vertical", -1, seconds); break;
            case "wait" when timed: Run(seconds); break;
            case "intro" when words.Length == 2:
                // The rest of the line becomes a one-line Dialogue spoken by Speaker.NONE.
                DialogueManager.Instance.StartIntro(new Dialogue(new List<SubDialogue> { new SubDialogue(Speaker.NONE, words[1]) }));
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                return false;
        }
        return true;
    }

    /// <summary>
    /// Builds the screen text: positions and the camera size, the era, and each room's alpha,
    /// sprite and visible children. It then adds the slots, the dialogue line when the panel is
    /// active, and "paused" when time is stopped.
    /// </summary>
    public static string Screen()
    {
        Vector3 p = player.transform.position, c = camera.transform.position;
        var lines = new List<string>
        {
            $"player ({p.x:0.00}, {p.y:0.00}), prompt {(player.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled ? "shown" : "hidden")}; " +
            $"camera ({c.x:0.00}, {c.y:0.00}), size {camera.GetComponent<Camera>().orthographicSize:0.00}",
            "era: " + (CameraController.Instance.present ? "present" : "past"),
        };
        foreach (GameObject room in rooms)
        {
            SpriteRenderer art = room.GetComponent<SpriteRenderer>();
            var seen = new List<string>();
            // Only direct children that are themselves active and have a SpriteRenderer are
            // listed, so spawn points never appear. "(talk due)" marks a child with an enabled
            // DialogueTrigger.
            foreach (Transform child in room.transform)
            {
                SpriteRenderer sprite = child.GetComponent<SpriteRenderer>();
                DialogueTrigger trigger = child.GetComponent<DialogueTrigger>();
                if (child.gameObject.activeSelf && sprite) seen.Add($"{child.name} {sprite.color.a:0.0}{(trigger && trigger.enabled ? " (talk due)" : "")}");
            }
            lines.Add($"{room.name}: alpha {art.color.a:0.0}, sprite {art.sprite.name}; {string.Join(", ", seen)}");
        }
        // Sorting by x turns creation order 2, 0, 1 into left-to-right order. A filled slot shows
        // its sprite's name.
        lines.Add("slots: " + string.Join(", ", slots.OrderBy(s => s.transform.position.x).Select(s => s.Image.enabled ? s.Image.sprite.name : "-")));
        DialogueManager manager = DialogueManager.Instance;
        if (panel.activeSelf)
        {
            // The player's portrait wins when both are enabled. With neither enabled, portrait is
            // null and the line reads "no portrait".
            Image portrait = manager.dialogueImagePlayer.enabled ? manager.dialogueImagePlayer : manager.dialogueImageOther.enabled ? manager.dialogueImageOther : null;
            lines.Add($"dialogue [{(portrait ? portrait.sprite?.name : "no portrait")}] {manager.dialogueText.text}");
        }
        if (Time.timeScale == 0) lines.Add("paused");
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// The key counts as down for this one Step only, since Step clears Input.down at its end.
    /// </summary>
    static void Press(KeyCode key)
    {
        Host.Press(key);
        Host.Step();
    }

    // The stick held for that long, then let go.
    static void Hold(string axis, float value, float seconds)
    {
        Host.SetAxis(axis, value);
        Run(seconds);
        Console.WriteLine("direction " + player.GetComponent<Animator>().GetFloat("direction"));
        Host.SetAxis(axis, 0);
        Host.Step();
    }

    static void Run(float seconds)
    {
        // Frames are the seconds divided by 0.02 and rounded, so 1.2 gives 60 frames and 0.005
        // gives none.
        for (int frame = 0; frame < Math.Round(seconds / Host.FrameSeconds); frame++) Host.Step();
    }

    static GameObject Make(string name, GameObject parent, float x, float y)
    {
        var made = new GameObject(name);
        // The parent is set before the position, and the position given is the world position.
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(x, y);
        return made;
    }

    // A tagged object of a room with its sprite and a trigger box.
    static GameObject Thing(string name, string tag, GameObject room, float x, float y, float width, float height)
    {
        GameObject thing = Make(name, room, x, y);
        thing.tag = tag;
        thing.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name.ToLower() };
        thing.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return thing;
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
