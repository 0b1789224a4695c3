// The start: builds the scene, then reads typed lines (a button's label, "hover NAME", "leave NAME")
// and prints each thing on screen when it changes. Sounds and Debug.Log print from the stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Program
{
    readonly SceneBuilder scene;
    Dictionary<string, string> shown = new Dictionary<string, string>();

    public Program(SceneBuilder scene)
    {
        this.scene = scene;
        // Plays the opening frames at once, so scripts get Awake and Start and the first screen
        // prints before any line is read.
        scene.Play(afterFrame: PrintChanges);
    }

    // One typed line: a click or pointing, then the frames after it
    public void Type(string line)
    {
        if (!scene.Send(line))
        {
            Console.WriteLine(line + ": not on screen");
            return;
        }
        scene.Play(afterFrame: PrintChanges);
    }

    void PrintChanges()
    {
        Dictionary<string, string> now = scene.Screen();
        foreach (KeyValuePair<string, string> item in now)
        {
            // Hidden items (null) never print; shown keeps the null, so an item prints again when
            // it reappears, even with the value it had before.
            if (item.Value != null && (!shown.TryGetValue(item.Key, out string old) || old != item.Value))
            {
                Console.WriteLine(item.Key + ": " + item.Value);
            }
        }
        shown = now;
    }

    public static void Main()
    {
        bool quit = false;
        // Ends the loop after the current line, not in the middle of it.
        Application.quitting += () => quit = true;
        Program host = new Program(new SceneBuilder());
        string line;
        while (!quit && (line = Console.ReadLine()?.Trim()) != null)
        {
            // With piped input, echoing each line makes the output read as a transcript.
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            host.Type(line);
        }
    }
}
