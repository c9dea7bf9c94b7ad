// The typed commands: what the player holds down, what a UI button or an animation event calls, and
// a look at the scene. See README.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Commands
{
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The last word is read as a number in invariant culture, so "right 1.5" gives 1.5
        // whatever the locale. An empty line gives null here and from FirstOrDefault, and the null
        // case ignores it.
        bool hasNumber = float.TryParse(words.LastOrDefault(), NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "right" or "left" or "jump" or "wait" when words.Length == 2 && hasNumber:
                Input.horizontal = words[0] == "right" ? 1 : words[0] == "left" ? -1 : 0;
                Input.jump = words[0] == "jump";
                // Holds the input for the rounded count of frames, so "right 1" runs 1 / 0.02 = 50
                // frames before releasing it. A quit ends the run early.
                for (int frames = (int)MathF.Round(number / Time.deltaTime); frames > 0 && !Application.hasQuit; frames--)
                    Host.Frame();
                (Input.horizontal, Input.jump) = (0, false);
                break;
            // GameObject.Find only sees active objects. A fourth word becomes the message's
            // argument; without one the method is called with none.
            case "send" when (words.Length == 3 || words.Length == 4 && hasNumber) && GameObject.Find(words[1]) is GameObject target:
                target.SendMessage(words[2], words.Length == 4 ? number : null);
                break;
            case "status":
                foreach (GameObject o in Host.objects)
                    Console.WriteLine($"{o.name} {(Vector2)o.transform.position} facing {o.transform.lossyScale.x} {(o.activeInHierarchy ? "shown" : "hidden")}");
                break;
            default:
                Console.WriteLine("can't read: " + line);
                break;
        }
    }
}
