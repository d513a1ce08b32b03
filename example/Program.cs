/*
 * Runs a text-driven session of the game. Main registers the scene builders, loads scene 0, then
 * hands each console line to Execute until input ends or Application.Quit raises quitting. The
 * mouse, click, key, hold, release and scroll commands only queue device state in Input. Those
 * commands, and button, hover and unhover, are followed by one frame of FrameTime. wait runs
 * several frames, while show, look and find only print what the scene holds and never advance
 * time. An exception from any command is printed, and the loop goes on with the next line.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part: loads scene 0 as the player does, then reads one command a line, feeds it to
/// the stand-in's input and runs a frame. README lists the commands.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds each simulated frame lasts; wait divides its argument by it, so "wait 1" runs 50
    /// frames.
    /// </summary>
    public const float FrameTime = 0.02f;
    static bool quit;
    /// <summary>
    /// Object named by the last hover, kept so unhover calls HoverOff on that same slot; null when
    /// nothing is hovered.
    /// </summary>
    static GameObject hovered;

    public static void Main()
    {
        // Invariant culture makes float.Parse read "0.5" with a dot, and printed numbers use one
        // too, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Quit from the game sets this flag, which stops the loop before the next line is read.
        Application.quitting += () => quit = true;
        Scenes.Register();
        // No frame is running yet, so the stub SceneManager builds the menu at once rather than
        // deferring it.
        SceneManager.LoadScene(0);
        string line;
        // Stops when input ends (ReadLine gives null) or once quit is set.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                // A bad argument shows up here as an exception: too few numbers, an unknown key
                // name, or a child index past the end.
                Console.WriteLine($"Could not do \"{line}\": {e.Message}");
            }
        }
    }

    public static void Execute(string line)
    {
        // Splits only at the first space, so an argument with spaces such as "Shop Window" stays
        // whole.
        var words = line.Trim().Split(' ', 2);
        // A command without an argument gets an empty string, and the commands that parse one then
        // throw.
        var argument = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            case "mouse":
                // Expects at least two numbers; repeated spaces are dropped and any third number
                // is ignored.
                var xy = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
                Input.MovePointer(new Vector3(xy[0], xy[1], 0));
                break;
            case "click":
                // The argument is counted from Mouse0, so "click 1" presses Mouse1, held and down
                // for the next frame only.
                Input.Press(KeyCode.Mouse0 + int.Parse(argument));
                break;
            case "key":
                Input.Press(Enum.Parse<KeyCode>(argument));
                break;
            case "hold":
                // Stays held across frames until release, but counts as down only in the first
                // frame after.
                Input.Hold(Enum.Parse<KeyCode>(argument));
                break;
            case "release":
                Input.Release(Enum.Parse<KeyCode>(argument));
                break;
            case "scroll":
                Input.Scroll(float.Parse(argument));
                break;
            case "button":
                var button = Find(argument)?.GetComponent<Button>();
                // A missing object or a button that is not interactable invokes nothing, though
                // the frame below still runs.
                if (button && button.interactable) button.onClick.Invoke();
                break;
            case "hover":
                hovered = Find(argument);
                // Marks the pointer as over the UI even when no object was found.
                GameManager.Instance.Interaction.OverUi(true);
                hovered?.GetComponent<InventorySlot>()?.HoverOn();
                hovered?.GetComponent<ShopSlot>()?.HoverOn();
                break;
            case "unhover":
                hovered?.GetComponent<InventorySlot>()?.HoverOff();
                hovered?.GetComponent<ShopSlot>()?.HoverOff();
                GameManager.Instance.Interaction.OverUi(false);
                hovered = null;
                break;
            case "wait":
                // Rounds seconds to whole frames: "wait 0.5" runs 25, and 0.01 seconds or less
                // runs none. It returns, so no extra frame follows.
                for (var frames = Math.Round(float.Parse(argument) / FrameTime); frames > 0; frames--) PlayerLoop.Frame(FrameTime);
                return;
            case "show":
                // Covers only active direct children of Canvas; a hidden window prints nothing.
                foreach (Transform widget in GameObject.Find("Canvas").transform) Show(widget);
                return;
            case "look":
                Look(argument.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray());
                return;
            case "find":
                // The angle is taken modulo 360 because the stub's eulerAngles is a plain sum of
                // rotations; a zero angle is left out.
                foreach (var found in Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name == argument))
                {
                    Console.WriteLine($"{argument} at {found.position}" + (found.eulerAngles.z != 0 ? $", turned {found.eulerAngles.z % 360:0.#} degrees" : string.Empty));
                }
                return;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                return;
        }
        // Input, button and hover commands fall through to here, so scripts see the change in one
        // frame's update.
        PlayerLoop.Frame(FrameTime);
    }

    /// <summary>
    /// An object's name, or Name/i for the i-th child of Name.
    /// </summary>
    static GameObject Find(string path)
    {
        var parts = path.Split('/');
        var found = GameObject.Find(parts[0]);
        // "Name/2" gives the third child of Name; the text after the slash must be a number, and
        // an index past the child count throws.
        if (found && parts.Length > 1) found = found.transform.GetChild(int.Parse(parts[1])).gameObject;
        // Names only the first part, even when a child index was given.
        if (!found) Console.WriteLine("Nothing active is called " + parts[0]);
        return found;
    }

    /// <summary>
    /// One line a widget; the slots of the inventory and of the shop's lists are widgets, the shop
    /// window's parts too.
    /// </summary>
    static void Show(Transform widget, string label = null)
    {
        var name = widget.gameObject.name;
        if (!widget.gameObject.activeSelf) return;
        // These containers print one line per child. The label is Name/index, counted over all
        // children, inactive ones included, so it matches what Find takes. Shop Window's parts
        // print under their own names, and its Buy and Sell children recurse as containers.
        if (name == "Inventory" || name == "Buy" || name == "Sell" || name == "Shop Window")
        {
            var index = 0;
            foreach (Transform part in widget) Show(part, name == "Shop Window" ? null : name + "/" + index++);
            return;
        }
        // A widget whose subtree yields nothing prints no line.
        var parts = Describe(widget).ToList();
        if (parts.Count > 0) Console.WriteLine((label ?? name) + ": " + string.Join(", ", parts));
    }

    static System.Collections.Generic.IEnumerable<string> Describe(Transform part)
    {
        var image = part.GetComponent<Image>();
        // A fully transparent image reports neither its sprite, its fill nor its colour.
        if (image && image.color.a > 0)
        {
            if (image.sprite) yield return image.sprite.name;
            // Fill shown as a whole percent: fillAmount 0.456 prints 46%.
            if (part.gameObject.name.EndsWith("Bar")) yield return $"{image.fillAmount * 100:0}%";
            // Colour tests are exact, so a colour only near red or black prints neither word.
            if (image.color.r == 1 && image.color.g == 0) yield return "red";
            if (image.color.r == 0 && image.color.g == 0) yield return "selected";
        }
        var text = part.GetComponent<Text>();
        if (text && text.text.Length > 0) yield return '"' + text.text + '"';
        var button = part.GetComponent<Button>();
        if (button && !button.interactable) yield return "off";
        foreach (Transform child in part)
        {
            // Inactive children and their subtrees are skipped; the widget itself was checked by
            // Show.
            if (!child.gameObject.activeSelf) continue;
            foreach (var description in Describe(child)) yield return description;
        }
    }

    /// <summary>
    /// The sprites drawn at a world point, back to front; a placeholder sprite is a unit square.
    /// </summary>
    static void Look(float[] point)
    {
        // Treats each sprite as a box of its localScale centred on its position, edges included,
        // which is the placeholder unit square scaled. Renderers without a sprite or fully
        // transparent ones are left out.
        var drawn = Object.FindObjectsOfType<SpriteRenderer>()
            .Where(s => s.sprite && s.color.a > 0 && Math.Abs(s.transform.position.x - point[0]) <= Math.Abs(s.transform.localScale.x) / 2
                && Math.Abs(s.transform.position.y - point[1]) <= Math.Abs(s.transform.localScale.y) / 2)
            .OrderBy(s => s.sortingOrder).ThenByDescending(s => s.transform.position.z);
        foreach (var sprite in drawn)
        {
            // Tint is printed only when RGB is not white, and scale only when x is not 1.
            Console.WriteLine($"{sprite.sprite.name} (order {sprite.sortingOrder}"
                + (sprite.color.r == 1 && sprite.color.g == 1 && sprite.color.b == 1 ? string.Empty : $", tinted {sprite.color}")
                + (sprite.transform.localScale.x == 1 ? string.Empty : $", scale {sprite.transform.localScale.x:0.##}") + ")");
        }
    }
}
