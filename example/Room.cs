// The host's part, which in Unity is the scene and the player: builds the room in code, hands the
// game its touches and prints what the screen shows. Art is blank.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a whole scene in its constructor, then turns text commands into touches and loop steps
/// through Play, and summarizes the result as one line through Screen.
/// </summary>
public class Room
{
    public GameObject player;
    public Touch_move move;
    public item1 items;
    public select SELECT;
    public Down finger;
    /// <summary>
    /// Holds the scenery by object name. Play looks names up here, and Screen reads the painting
    /// and the three doors from it.
    /// </summary>
    public Dictionary<string, GameObject> things = new Dictionary<string, GameObject>();

    public Room()
    {
        player = new GameObject("player");
        player.transform.localScale = new Vector3(1.597f, 1.597f, 1);
        move = player.AddComponent<Touch_move>();
        move.player = player;
        move.anim = player.AddComponent<Animator>();
        move.text_frame = new GameObject("text_frame");
        move.text_frame.SetActive(false);
        move.txt = move.text_frame.AddComponent<Text>();
        // The chained assignment gives Room and move the same item1, so Screen reads the slots
        // that the game fills.
        items = move.Item1 = new GameObject("item1").AddComponent<item1>();
        items.item = Images("slot");
        // These are bare sprites that only carry a name. Screen prints a slot's sprite by that
        // name.
        items.item_sprite = new[] { "hand", "planeRed3", "playerShip1_red", "hud_keyBlue" }.Select(n => new Sprite { name = n }).ToArray();
        SELECT = move.SELECT = new GameObject("select").AddComponent<select>();
        SELECT.select_item = Images("highlight");
        string[] names = { "zombie_frame", "hand", "hud_keyBlue", "planeRed3", "playerShip1_red", "painting", "door_opening0001@3x", "door1", "finger_door" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject thing = things[names[i]] = new GameObject(names[i]);
            // Index 0 goes to x=-4 and the rest to x=3*i. For example, hand lands at 3,
            // hud_keyBlue at 6, door1 at 21 and finger_door at 24.
            thing.transform.position = new Vector3(i == 0 ? -4 : 3 * i, 0, 0);
            // Raycast hits this box when the ray lies within 0.5 of the object's x and within 1 of
            // its y.
            thing.AddComponent<Collider>().size = new Vector3(1, 2, 1);
        }
        // The sprite starts null, which Screen prints as "blank".
        things["painting"].AddComponent<SpriteRenderer>();
        foreach (string door in new[] { "door_opening0001@3x", "door1", "finger_door" })
        {
            // Screen reports a door as open by whether its Animator is enabled, so every door
            // starts shut.
            things[door].AddComponent<Animator>().enabled = false;
        }
        move.animdoor = things["door_opening0001@3x"].GetComponent<Animator>();
        finger = things["finger_door"].AddComponent<Down>();
        finger.player = player;
        finger.move = move;
        // The finger script writes into the same text and frame as move, so both show in Screen's
        // text field.
        finger.txt = move.txt;
        finger.text_frame = move.text_frame;
        // Screen prints "gone" once this object tests false, for example after it is destroyed.
        finger.laser = new GameObject("laser");
        finger.laser.SetActive(false);
        GameObject wall = new GameObject("wall");
        wall.transform.position = new Vector3(0, 0, 1);
        // Raycast keeps the collider whose front face, p.z - size.z/2, is smallest. Things at z=0
        // give -0.5 and the wall gives 0.5, so things win, and a tap anywhere else hits the wall.
        wall.AddComponent<Collider>().size = new Vector3(1000, 1000, 1);
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        // Camera.main must be set before any Play call, because both the loop's picking and
        // WorldToScreenPoint use it.
        Camera.main = camera.AddComponent<Camera>();
        camera.AddComponent<pos_cam>().poscam = player.transform;
    }

    /// <summary>
    /// Returns four game objects with a disabled Image each, named name0 to name3.
    /// </summary>
    static Image[] Images(string name)
    {
        Image[] images = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            images[i] = new GameObject(name + i).AddComponent<Image>();
            images[i].enabled = false;
        }
        return images;
    }

    /// <summary>
    /// Plays one command and returns what the screen shows, or how the commands go.
    /// </summary>
    public string Play(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x, y, seconds;
        int slot;
        GameObject thing;
        // An empty or blank line selects "" and so gets the usage text.
        switch (word.Length > 0 ? word[0] : "")
        {
            case "tap":
            case "double":
            case "hold":
                Vector3 point;
                // The invariant culture makes "1.5" parse the same on any locale.
                if (word.Length == 3 && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                    && float.TryParse(word[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                {
                    point = new Vector3(x, y, 0);
                }
                else if (word.Length == 2 && things.TryGetValue(word[1], out thing) && thing)
                {
                    // With the camera at x=0 and 108 pixels per unit, a thing at x=3 maps to the
                    // screen point (1284, 540).
                    point = Camera.main.WorldToScreenPoint(thing.transform.position);
                }
                else
                {
                    return word[0] + " takes a screen point x y or one of: " + string.Join(", ", things.Where(t => t.Value).Select(t => t.Key));
                }
                Input.touches = new[] { new Touch { position = point, tapCount = word[0] == "double" ? 2 : 1 } };
                // One step lets the loop see the new touch and send OnMouseDown to whatever it
                // picks.
                PlayerLoop.Run(PlayerLoop.stepTime);
                if (word[0] == "hold")
                {
                    break;
                }
                // A tap or double falls through to release, so it takes two steps (0.04 s) and
                // ends with OnMouseUp. A hold keeps the finger down.
                goto case "release";
            case "release":
                Input.touches = new Touch[0];
                PlayerLoop.Run(PlayerLoop.stepTime);
                break;
            // A slot that is not a number falls to the usage text. Any int, in range or not,
            // reaches selected.
            case "select" when word.Length == 2 && int.TryParse(word[1], out slot):
                SELECT.selected(slot);
                break;
            // The loop rounds the time to whole steps, so 0.64 gives 32 steps and anything under
            // 0.01 gives none.
            case "wait" when word.Length == 2 && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
                PlayerLoop.Run(seconds);
                break;
            default:
                return "commands: tap NAME or X Y, double NAME or X Y, hold NAME or X Y, release, select N, wait SECONDS";
        }
        return Screen();
    }

    /// <summary>
    /// Facing comes from the sign of the x scale, and motion from the "run" bool before "wallk".
    /// Newlines are escaped so the text stays on one line, and each slot is a sprite name or "-",
    /// with "*" when highlighted.
    /// </summary>
    public string Screen()
    {
        Transform p = player.transform;
        Sprite painting = things["painting"].GetComponent<SpriteRenderer>().sprite;
        return string.Format(CultureInfo.InvariantCulture, "player x={0:0.00} {1} {2} | camera x={3:0.00} | {4} | slots {5} | painting {6} | {7} | laser {8}",
            p.position.x, p.localScale.x < 0 ? "left" : "right",
            move.anim.GetBool("run") ? "running" : move.anim.GetBool("wallk") ? "walking" : "standing",
            Camera.main.transform.position.x,
            move.text_frame.activeSelf ? "text \"" + move.txt.text.Replace("\n", "\\n") + "\"" : "no text",
            string.Join(" ", Enumerable.Range(0, 4).Select(i => (items.item[i].enabled ? items.item[i].sprite.name : "-") + (SELECT.select_item[i].enabled ? "*" : ""))),
            painting ? painting.name : "blank",
            string.Join(", ", new[] { "door_opening0001@3x", "door1", "finger_door" }.Select(d => d + (things[d].GetComponent<Animator>().enabled ? " open" : " shut"))),
            finger.laser ? (finger.laser.activeSelf ? "on" : "off") : "gone");
    }

    /// <summary>
    /// Prints the first screen, then echoes each non-blank input line and its result until input
    /// ends.
    /// </summary>
    public static void Main()
    {
        Room room = new Room();
        Console.WriteLine(room.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.WriteLine("> " + line.Trim());
                Console.WriteLine(room.Play(line));
            }
        }
    }
}
