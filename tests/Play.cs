// Each test starts from empty PlayerPrefs in a temporary file and plays through the example's
// scenes and its typed commands. The engine's state is global, so tests never run in parallel.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    readonly string prefs = Path.GetTempFileName();

    protected Play()
    {
        PlayerPrefs.Path = prefs;
        Time.timeScale = 1;
        UnityEngine.Random.InitState(7);
        Scenes.Register();
    }

    public void Dispose() => File.Delete(prefs);

    protected static string Do(params string[] commands) => string.Concat(commands.Select(Program.Run));

    // What the commands print to the console, such as a script's exception or a log line.
    protected static string Printed(params string[] commands)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Do(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // The game scene, past the tutorial unless the test wants it.
    protected static void Game(bool tutorDone = true)
    {
        if (tutorDone)
            PlayerPrefs.SetInt("tutor", 1);
        Engine.Load("game");
        Do("frames 1");
    }

    protected static GameObject Find(string name) => Engine.Objects.First(g => g.name == name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static GameManager gm => Get<GameManager>("GameManager");
    protected static PlayerController pc => Get<PlayerController>("GameManager");
    protected static Transform player => Find("Player").transform;
}
