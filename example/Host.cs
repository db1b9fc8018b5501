using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part of starting the game: registers a build's scenes, loads scene 0 and runs
/// frames for the commands read from standard input, one a line: key NAME, click NAME,
/// wait SECONDS, look. After each command every Text whose text changed is printed.
/// </summary>
public static class Host
{
    private static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "desktop", args.Length > 1 ? int.Parse(args[1]) : (int?)null);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    // build: desktop, mobile, test1 or test2; a seed makes Random repeatable.
    public static void Start(string build, int? seed = null)
    {
        Engine.Reset();
        shown.Clear();
        if (seed.HasValue)
        {
            UnityEngine.Random.InitState(seed.Value);
        }
        Scenes.Register(build);
        Engine.Load(0);
        ShowTexts();
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return;
                case "key":
                    Engine.Press(Enum.Parse<KeyCode>(words[1]));
                    Engine.Step();
                    break;
                case "click":
                    Click(words[1]);
                    Engine.Step();
                    break;
                case "wait":
                    for (int i = (int)Math.Round(double.Parse(words[1]) / Engine.step); i > 0 && !Engine.quit; i--)
                    {
                        Engine.Step();
                    }
                    break;
                case "look":
                    foreach (Transform t in Object.FindObjectsOfType<Transform>())
                    {
                        Console.WriteLine(t.name + " " + t.position);
                    }
                    break;
                default:
                    Console.WriteLine("commands: key NAME, click NAME, wait SECONDS, look");
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("can't read: " + line);
        }
        ShowTexts();
    }

    // A UI button: the public method of that name on the scene's behaviour that has it.
    private static void Click(string method)
    {
        MonoBehaviour target = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(method) != null);
        if (target == null)
        {
            Console.WriteLine("no button " + method);
            return;
        }
        target.GetType().GetMethod(method).Invoke(target, null);
    }

    private static void ShowTexts()
    {
        foreach (Text t in Object.FindObjectsOfType<Text>())
        {
            if (shown.GetValueOrDefault(t) != t.text)
            {
                shown[t] = t.text;
                Console.WriteLine(t.name + ": " + t.text);
            }
        }
    }
}
