/*
 * Reads commands from standard input and drives the battle scene in fixed 0.1-second frames. The
 * scene is built, with gamepad input if "--gamepad" is an argument, and started first. Each line
 * then prints the screen, runs frames, sets typed text or releases keys.
 */
using System;
using UnityEngine;

/// <summary>
/// Runs the battle scene from typed input, one line a frame: key names released together,
/// "wait S", "type TEXT" or "screen". Ends when the input ends or the game quits.
/// </summary>
public static class Program
{
    const float FrameTime = 0.1f;

    public static void Main(string[] args)
    {
        BattleScene.Build(Array.IndexOf(args, "--gamepad") >= 0);
        BattleScene.Start();

        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "screen")
            {
                Console.Write(BattleScene.Screen());
            }
            else if (line.StartsWith("wait "))
            {
                // Invariant culture makes "wait 0.5" parse the same under any locale.
                float seconds = float.Parse(line.Substring(5), System.Globalization.CultureInfo.InvariantCulture);
                // Frames are counted by rounding, so "wait 0.3" runs 3 frames, and a quit stops
                // the loop early.
                for (int i = 0; i < Math.Round(seconds / FrameTime) && !Application.isQuitting; i++)
                {
                    Engine.RunFrame(FrameTime);
                }
            }
            else if (line.StartsWith("type "))
            {
                // The text is set before the frame runs so that the frame sees it.
                GUILayout.typed = line.Substring(5);
                Engine.RunFrame(FrameTime);
            }
            else
            {
                Engine.RunFrame(FrameTime, Keys(line));
            }
        }
    }

    static KeyCode[] Keys(string line)
    {
        string[] names = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        KeyCode[] keys = new KeyCode[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // An unknown name still keeps its slot, left at KeyCode's zero value.
            if (!Enum.TryParse(names[i], out keys[i]))
            {
                Console.WriteLine("No key named [" + names[i] + "]");
            }
        }
        return keys;
    }
}
