using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no saved preferences (kept in a folder of the tests' own), no boost on,
/// a 480 x 800 screen, no tilt, and the console written to <see cref="output"/>.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly string prefsFolder = Path.Combine(Path.GetTempPath(), "babynaut-tests");
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    static GameTest()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", prefsFolder);
        Scenes.Register();
    }

    protected GameTest()
    {
        if (Directory.Exists(prefsFolder))
        {
            Directory.Delete(prefsFolder, true);
        }
        foreach (Item item in ItemManager.items)
        {
            item.isEnabled = false;
        }
        Screen.SetResolution(480, 800, false);
        Engine.Tilt(0);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>Turns a boost on or off, as buying or refunding it does.</summary>
    protected static void Boost(string name, bool on)
    {
        ItemManager.items.Find(delegate(Item i) { return i.name == name; }).isEnabled = on;
    }

    /// <summary>Loads a scene and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.RunFrame();
    }

    /// <summary>Clicks what is on the screen under that name and waits for the button's action.</summary>
    protected static void Click(string name)
    {
        Assert.True(Engine.Click(name), name + " is not on the screen");
        Engine.Run(0.3f);
    }

    protected static bool Shows(string text)
    {
        return Engine.Screen.Any(delegate(GuiEntry entry) { return entry.text == text; });
    }

    protected static PlayerController Player
    {
        get { return GameObject.FindWithTag("Player").GetComponent<PlayerController>(); }
    }

    protected static GameManager Manager
    {
        get { return GameObject.FindWithTag("GameController").GetComponent<GameManager>(); }
    }

    /// <summary>Puts the player at a point with a vertical speed.</summary>
    protected static void Put(float x, float y, float speedY)
    {
        Player.cachedTransform.position = new Vector3(x, y, 0);
        Player.cachedRigidbody.velocity = new Vector3(0, speedY, 0);
    }

    /// <summary>A copy of one of the game's prefabs at a point.</summary>
    protected static GameObject Spawn(GameObject prefab, float x, float y)
    {
        return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    /// <summary>The platforms that GameManager made, in the order it made them.</summary>
    protected static List<LinearMovement> Platforms()
    {
        return UnityEngine.Object.FindObjectsOfType<LinearMovement>().Where(delegate(LinearMovement m) { return m.name == "Platform(Clone)"; }).ToList();
    }

    /// <summary>Climbs that many new screens by putting the player over the highest platform, far aside so that the camera clears none.</summary>
    protected static void Climb(int screens)
    {
        for (int i = 0; i < screens; i++)
        {
            Put(1000, Platforms().Max(delegate(LinearMovement p) { return p.cachedTransform.position.y; }) + 1, 0);
            Engine.RunFrame();
        }
    }
}
