/*
 * Drives the engine from text commands, one per line, read from standard input or from the file
 * named as the first argument. Start registers the scenes, loads Boot and runs one 1/30 s frame,
 * and each Run then feeds in input and advances frames. The loop stops at the end of input or once
 * the engine reports that it has quit. An unknown command or a bad number prints "? " with the
 * line, and reading goes on.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: registers the scenes, starts the boot scene and runs frames from typed commands, read
/// from standard input or from the file named as the argument.
/// </summary>
public static class Program
{
    const float frame = 1f / 30;

    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Start();
        string line;
        while (!Engine.Quitted && (line = input.ReadLine()) != null)
        {
            try
            {
                Console.Write(Run(line));
            }
            catch (FormatException)
            {
                Console.WriteLine("? " + line);
            }
        }
        return 0;
    }

    public static void Start()
    {
        Scenes.Register();
        Engine.Start("Boot");
        Engine.Frame(frame);
    }

    /// <summary>
    /// Runs one command; returns what it prints.
    /// </summary>
    public static string Run(string line)
    {
        // Splitting into at most two parts keeps the inner spaces of the argument, so "move 10 20"
        // gives "move" and "10 20".
        string[] w = line.Trim().Split(new[] { ' ' }, 2);
        string arg = w.Length > 1 ? w[1] : "";
        switch (w[0])
        {
            case "click":
                // Press, run one frame, then release. The frame after the switch then runs with
                // the button up.
                Mouse(arg, true);
                Engine.Frame(frame);
                Mouse(arg, false);
                break;
            case "move":
                Mouse(arg, false);
                break;
            case "type":
                // Turns the two characters \ and b into a backspace character.
                Engine.TypeText(arg.Replace("\\b", "\b"));
                break;
            case "key":
                if (arg != "escape")
                    throw new FormatException();
                Engine.PressKey(KeyCode.Escape);
                break;
            case "wait":
                // Rounds seconds to frames and runs one fewer here, because the frame after the
                // switch adds one. For example, wait 1 gives 30, which is 29 frames here plus 1.
                for (int i = (int)Math.Round(Num(arg) / frame); i > 1; i--)
                    Engine.Frame(frame);
                break;
            case "screen":
                return Engine.Listing();
            case "quit":
                Application.Quit();
                return "";
            case "":
                return "";
            default:
                throw new FormatException();
        }
        Engine.Frame(frame);
        return "";
    }

    static void Mouse(string arg, bool down)
    {
        string[] xy = arg.Split(' ');
        // The first and last tokens give x and y, so repeated spaces are ignored. An empty
        // argument makes float.Parse throw FormatException.
        Engine.SetMouse(Num(xy[0]), Num(xy[xy.Length - 1]), down);
    }

    static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
