// The start: loads scene 0 and plays the game by typed commands, one a line, printing after each the loaded
// scene and what the screen shows. End of input or Application.Quit ends it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// Start and a first Update run before the first screen prints.
Scenes.register();
Application.LoadLevel(0);
Engine.frame(Play.step);
Console.Write(Play.screen());
// quit is checked before each read, so a command that quits ends play at once; ReadLine gives null
// at end of input.
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
{
    try
    {
        Play.command(line);
    }
    catch (Exception e)
    {
        // As in Unity, an error is logged and play goes on.
        Console.WriteLine($"{e.GetType().Name}: {e.Message}");
    }
    if (!Engine.quit)
        Console.Write(Play.screen());
}

public static class Play
{
    /// <summary>The length of a frame, in seconds.</summary>
    public const float step = 0.02f;
    const string usage = "commands: wait S | tap NAME | send NAME METHOD [ARG] | key Escape|Home|Menu | drag X1 Y1 X2 Y2";

    public static void command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case "wait":
                // With the closing frame this makes Round(S / step) frames, and never fewer than
                // one: wait 1 runs 49 here and one more after the switch.
                for (int f = (int)Math.Round(float.Parse(w[1]) / step); f > 1; f--)
                    Engine.frame(step);
                break;
            case "tap":
                // Find sees only active objects. A disabled button is not clicked, but the frame
                // still runs.
                Button button = GameObject.Find(w[1])?.GetComponent<Button>();
                if (button == null)
                    Console.WriteLine("no active button " + w[1]);
                else if (button.enabled)
                    button.onClick.Invoke();
                break;
            case "send":
                GameObject target = GameObject.Find(w[1]);
                // send is false when no script on the object has a method by that name; with no
                // fourth word, null is passed as the argument.
                if (target == null || !Engine.send(target, w[2], w.ElementAtOrDefault(3)))
                    Console.WriteLine($"no active {w[1]} takes {w[2]}");
                break;
            case "key":
                Engine.press(Enum.Parse<KeyCode>(w[1], true));
                break;
            case "drag":
                float[] p = w.Skip(1).Take(4).Select(float.Parse).ToArray();
                // The first frame reads Began at X1 Y1. Each Moved at X2 Y2 is read by the next
                // frame, and the last one by the closing frame. So a drag spans 50 frames, one
                // second, and never sends Ended.
                Engine.touch(new Touch { position = new Vector2(p[0], p[1]), phase = TouchPhase.Began });
                for (int f = 1; f < (int)Math.Round(1 / step); f++)
                {
                    Engine.frame(step);
                    Engine.touch(new Touch { position = new Vector2(p[2], p[3]), phase = TouchPhase.Moved });
                }
                break;
            default:
                Console.WriteLine(usage);
                // return skips the closing frame, so an unknown or empty line changes nothing.
                return;
        }
        Engine.frame(step);
    }

    /// <summary>Each active text, image and button, an object a line.</summary>
    public static string screen()
    {
        var s = new StringBuilder($"== scene {Application.loadedLevel} {Application.loadedLevelName}\n");
        // Only transforms of objects active in the hierarchy are listed, in creation order, so
        // inactive windows and their children are left out.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            var parts = new List<string>();
            Text text = t.GetComponent<Text>();
            Image image = t.GetComponent<Image>();
            Button button = t.GetComponent<Button>();
            if (text)
                parts.Add('"' + text.text + '"');
            if (image)
                parts.Add((image.sprite ? image.sprite.name + " " : "") + image.color);
            if (button)
                parts.Add(button.enabled ? "button" : "button (disabled)");
            if (parts.Count > 0)
                s.AppendLine($"  {t.name}: {string.Join(", ", parts)}");
        }
        return s.ToString();
    }
}
