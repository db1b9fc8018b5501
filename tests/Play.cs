using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example host's scenes with the commands a player would type.
/// </summary>
public static class Play
{
    public static readonly string[] Buttons = { "ButtonClassicPressed", "ButtonWaterPressed", "ButtonCrackPressed", "ButtonMousePressed", "ButtonEndlessPressed", "ButtonSpeedPressed" };

    // Opens a level from the menu and runs the game's first frame, in which the head takes its first step.
    public static void Desktop(int level, int seed = 1)
    {
        Host.Start("desktop", seed);
        Run("key Space", "click " + Buttons[level - 1], "wait 0.02");
    }

    public static void Mobile(int level, int seed = 1)
    {
        Host.Start("mobile", seed);
        Run("click " + Buttons[level - 1], "wait 0.02");
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Command(command);
        }
    }

    public static string Output(Action play)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static Transform[] All(string name) => Object.FindObjectsOfType<Transform>().Where(t => t.name == name).ToArray();

    public static Transform One(string name) => All(name).Single();

    public static Vector3 At(string name) => One(name).position;

    public static string Text(string name) => One(name).GetComponent<Text>().text;

    // Puts the object on the head, which meets it in the next frame.
    public static void Feed(string name)
    {
        All(name)[0].position = At("SnakeHead");
        Run("wait 0.02");
    }

    // Keeps the head on the cells (1,0) (1,-1) (2,-1) (2,0), of 1 unit on the desktop and 100 on
    // mobile, by pressing the next turn every frame, as long as the game lasts.
    public static void Circle(double seconds)
    {
        bool mobile = One("SnakeHead").GetComponent<RectTransform>() != null;
        for (int frame = 0; frame < Math.Round(seconds / Engine.step) && All("SnakeHead").Length > 0; frame++)
        {
            Vector3 p = At("SnakeHead") * (mobile ? 0.01f : 1);
            string way = p.x < 1.5f ? (p.y > -0.5f ? "Down" : "Right") : (p.y < -0.5f ? "Up" : "Left");
            Run(mobile ? "click Buttton" + way : "key " + way + "Arrow");
        }
    }
}
