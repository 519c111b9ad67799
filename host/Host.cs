// The host: does the engine player's part on the engine stand-in. It registers the game's scenes,
// loads MainMenu, runs frames of 0.02 s and takes one typed command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    public static void Main()
    {
        new Host().Run(Console.In);
    }

    public Host()
    {
        Engine.Reset();
        Engine.FrameTime = 0.02f;
        Scenes.Register();
        SceneManager.LoadSceneAsync((int)SceneType.MainMenu);
        Engine.Step();
    }

    public void Run(TextReader input)
    {
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null && Do(line))
        {
        }
    }

    /// <summary>
    /// Carries out one command; false once the run is over.
    /// </summary>
    public bool Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait" when words.Length == 2:
                Wait(Seconds(words[1]));
                break;
            case "hold" when words.Length == 4:
                Engine.SetAxis(words[1], Seconds(words[2]));
                Wait(Seconds(words[3]));
                Engine.SetAxis(words[1], 0);
                break;
            case "press" when words.Length == 2:
                Engine.PressButton(words[1]);
                Engine.Step();
                break;
            case "click" when words.Length == 2:
                Click(words[1]);
                break;
            case "look":
                foreach (GameObject o in Active)
                {
                    Console.WriteLine(o.name + " " + (Vector2)o.transform.position);
                }
                break;
            case "gizmos":
                foreach (GameObject o in Active)
                {
                    o.SendMessage("OnDrawGizmos");
                }
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        return !Engine.QuitRequested;
    }

    static IEnumerable<GameObject> Active => Engine.Objects.Where(o => o.activeInHierarchy);

    static float Seconds(string word)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0;
    }

    static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0 && !Engine.QuitRequested; i--)
        {
            Engine.Step();
        }
    }

    static void Click(string name)
    {
        Button button = Active.Where(o => o.name == name)
            .Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null)
        {
            Console.WriteLine("no button " + name);
            return;
        }
        button.onClick.Invoke();
    }
}
