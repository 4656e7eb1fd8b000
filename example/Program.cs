/*
 * Builds the scene and drives it from standard input, one command per line. "mouse x y" places the
 * pointer, "press name" holds a button for one frame, and "wait s" runs s seconds of fixed-length
 * frames. After each line it prints "name: text" for every text that changed since it was last
 * printed. Lines naming no known command are ignored.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        var scene = Scene.Build();
        // Starting from empty strings means every text that is non-empty after the first frame
        // gets printed once.
        var shown = scene.texts.ConvertAll(text => string.Empty);
        FrameLoop.RunFrame();
        // The loop starts with an empty line, which matches no command, so the first pass only
        // prints the texts set while the scripts woke.
        for (var line = string.Empty; line != null; line = Console.ReadLine())
        {
            var words = line.Split(' ');
            switch (words[0])
            {
                case "mouse":
                    Input.mousePosition = new Vector3(Parse(words[1]), Parse(words[2]));
                    break;
                case "press":
                    Input.PressButton(words[1]);
                    FrameLoop.RunFrame();
                    break;
                case "wait":
                    FrameLoop.Run(Parse(words[1]));
                    break;
            }
            for (int i = 0; i < shown.Count; i++)
            {
                if (scene.texts[i].text != shown[i])
                {
                    shown[i] = scene.texts[i].text;
                    Console.WriteLine(scene.texts[i].gameObject.name + ": " + shown[i]);
                }
            }
        }
    }

    static float Parse(string number)
    {
        // Invariant culture makes "0.5" parse the same under any machine locale.
        return float.Parse(number, CultureInfo.InvariantCulture);
    }
}
