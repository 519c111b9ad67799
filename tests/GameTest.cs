// Base for the tests: a fresh host, the game's scenes from MainMenu, with what it prints captured.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();
    protected readonly Host host;

    protected GameTest()
    {
        Console.SetOut(printed);
        host = new Host();
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            host.Do(command);
        }
    }

    /// <summary>
    /// Goes to a scene through the Controller's own transition.
    /// </summary>
    protected void Enter(SceneType scene)
    {
        Controller.Instance.LoadSceneAsync(scene);
        Play("wait 3.1");
    }

    /// <summary>
    /// From the origin: walks to face the item at (x, y), y being 2 or -2, presses Submit and,
    /// where input is still on, walks back.
    /// </summary>
    protected void Visit(int x, int y)
    {
        if (x != 0)
        {
            Play("hold Horizontal " + Math.Sign(x) + " " + Math.Abs(x));
        }
        Play("hold Vertical " + Math.Sign(y) + " 1.5", "press Submit", "hold Vertical " + -Math.Sign(y) + " 1.5");
        if (x != 0)
        {
            Play("hold Horizontal " + -Math.Sign(x) + " " + Math.Abs(x));
        }
    }

    /// <summary>
    /// What was printed since the last call.
    /// </summary>
    protected string Printed()
    {
        string text = printed.ToString();
        printed.GetStringBuilder().Clear();
        return text;
    }

    protected static void InOrder(string text, params string[] lines)
    {
        int at = 0;
        foreach (string line in lines)
        {
            int found = text.IndexOf(line, at, StringComparison.Ordinal);
            Assert.True(found >= 0, "missing in order: " + line + "\n" + text);
            at = found + line.Length;
        }
    }

    protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
    protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    protected static int ActiveScene => SceneManager.GetActiveScene().buildIndex;
    protected static bool InputOn => Player.GetComponent<PlayerMovement>().enabled && Player.GetComponent<PlayerInteraction>().enabled;
}
