using System;
using System.Globalization;
using UnityEngine;

// The start: does what Unity's player does. Loads "Main", then reads one command a line:
// click TEXT, tap, tilt X, escape, wait SECONDS, show. Ends at the end of input or when the game quits.
Scenes.Register();
Engine.LoadScene("Main");
Engine.RunFrame();
Console.WriteLine("Babynaut. Commands: click TEXT, tap, tilt X, escape, wait SECONDS, show.");

string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(new char[] { ' ' }, 2);
    string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
    float number;
    switch (words[0])
    {
        case "click":
            if (!Engine.Click(argument))
            {
                Console.WriteLine("Nothing called \"" + argument + "\" is on the screen.");
            }
            Engine.RunFrame();
            break;
        case "tap":
            Engine.Tap();
            Engine.RunFrame();
            break;
        case "escape":
            Engine.PressEscape();
            Engine.RunFrame();
            break;
        case "tilt":
            if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                Engine.Tilt(Math.Max(-1, Math.Min(1, number)));
            }
            break;
        case "wait":
            if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                Engine.Run(number);
            }
            Show();
            break;
        case "show":
            Show();
            break;
        case "":
            break;
        default:
            Console.WriteLine("Unknown command: " + line);
            break;
    }
}
Console.WriteLine(Engine.QuitRequested ? "The game quit." : "End of input.");

// Prints the screen list and, in the game, what the camera sees.
static void Show()
{
    Console.WriteLine("-- screen");
    foreach (GuiEntry entry in Engine.Screen)
    {
        Console.WriteLine("  " + entry);
    }
    if (Camera.main != null)
    {
        Console.WriteLine("-- camera sees");
        foreach (string renderer in Engine.VisibleRenderers())
        {
            Console.WriteLine("  " + renderer);
        }
    }
}
