// The start: registers the game's scenes with the engine stand-in, loads MainMenu and plays typed
// commands from standard input (see README.md). The tests drive the game through the same calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Image = UnityEngine.UI.Image;

public static class Game
{
    // Log lines not yet printed.
    public static readonly List<string> Log = new List<string>();

    static Game() => Engine.Logged += Log.Add;

    public static void Open(string scene)
    {
        Scenes.Register();
        Time.timeScale = 1;
        Engine.QuitRequested = false;
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    // The press takes one frame; the frame after it lets the item bar act on the new selection.
    public static bool Press(string button)
    {
        if (!Engine.PressButton(button)) return false;
        Engine.Frame();
        Engine.Frame();
        return true;
    }

    public static void Click(float x, float y)
    {
        Engine.MoveMouse(x, y);
        Engine.Click();
        Engine.Frame();
    }

    public static void Key(KeyCode key)
    {
        Engine.PressKey(key);
        Engine.Frame();
    }

    public static void Wait(float seconds) => Engine.Run(seconds);

    public static string Show()
    {
        var text = new StringBuilder($"scene {Engine.ActiveScene}, time scale {Time.timeScale}");
        foreach (var obj in Engine.ActiveObjects())
        {
            var at = obj.transform.position;
            text.Append($"\n{obj.name} [{obj.tag}]");
            if (obj.layer != 0) text.Append(" layer " + Engine.Layers[obj.layer]);
            text.Append($" ({at.x:0.##}, {at.y:0.##})");
            var image = obj.GetComponent<Image>();
            var sprite = obj.GetComponent<SpriteRenderer>()?.sprite ?? image?.sprite;
            if (sprite != null) text.Append(" sprite " + sprite.name);
            if (image != null) text.Append($" fill {image.fillAmount:0.##}");
            var label = obj.GetComponent<TextMeshProUGUI>();
            if (label != null) text.Append($" text \"{label.text}\"");
            var animator = obj.GetComponent<Animator>();
            if (animator != null) text.Append(string.Concat(animator.bools.Where(b => b.Value).Select(b => " " + b.Key)));
        }
        return text.ToString();
    }

    // Plays one typed command; returns what it prints besides the log lines, or null.
    public static string Execute(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return null;
        float x = 0, y = 0;
        switch (words[0])
        {
            case "press" when words.Length == 2:
                return Press(words[1]) ? null : "error: no active button is named " + words[1];
            case "click" when words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y):
                Click(x, y);
                return null;
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && key != KeyCode.None && Enum.IsDefined(key):
                Key(key);
                return null;
            case "wait" when words.Length == 2 && float.TryParse(words[1], out x) && x >= 0:
                Wait(x);
                return null;
            case "show" when words.Length == 1:
                return Show();
            default:
                return "error: not a command (press NAME, click X Y, key NAME, wait SECONDS, show): " + line.Trim();
        }
    }

    // Each distinct log line once, with (xN) when it came N times.
    static void PrintLog()
    {
        foreach (var same in Log.GroupBy(l => l))
            Console.WriteLine(same.Count() > 1 ? $"{same.Key} (x{same.Count()})" : same.Key);
        Log.Clear();
    }

    static void Main()
    {
        Open("MainMenu");
        PrintLog();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var reply = Execute(line);
            if (reply != null) Console.WriteLine(reply);
            PrintLog();
        }
    }
}
