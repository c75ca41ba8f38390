using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the host as a player would: taps, swipes, clicks and waits, each test
/// from its own PlayerPrefs file.
/// </summary>
static class Play
{
    public const float Up = 1500f, Middle = 1050f, Down = 600f;
    static readonly string[] soaps = { "up", "middle", "down", "bomb", "gift1", "gift2" };
    static string prefs;

    /// <summary>
    /// The same random draws, and a new PlayerPrefs file holding these "key=i:value" or "key=s:value" entries.
    /// </summary>
    public static void NewPrefs(params string[] entries)
    {
        UnityEngine.Random.InitState(1);
        prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        File.WriteAllLines(prefs, Array.ConvertAll(entries, e => e.Replace('=', '\t')));
    }

    /// <summary>
    /// Starts the game (again) on the current PlayerPrefs file and waits for the menu.
    /// </summary>
    public static void Launch(float wait = 1.2f, string server = "http://127.0.0.1:1")
    {
        Host.StartGame(prefs, server);
        Host.Wait(wait);
    }

    public static void Cmd(string line)
    {
        Assert.Equal("", Host.Run(line));
    }

    public static T Get<T>(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, path + " is not shown");
        return go.GetComponent<T>();
    }

    public static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    public static string Label(string path)
    {
        return Get<UnityEngine.UI.Text>(path).text;
    }

    /// <summary>
    /// From the menu: the start button, then the tap that starts the run.
    /// </summary>
    public static void StartRun()
    {
        Cmd("click Canvas/start");
        Cmd("tap 540 1000");
    }

    /// <summary>
    /// Waits till a bar is in flight at this point of its clip, and gives its name.
    /// </summary>
    public static string Soap(float at = 0.75f)
    {
        for (int frame = 0; frame < 600; frame++)
        {
            foreach (string name in soaps)
            {
                GameObject soap = GameObject.Find("soaps/" + name);
                AnimatorStateInfo state = soap.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                if (soap.transform.localScale == Vector3.one && state.IsTag("valid") && state.normalizedTime >= at)
                {
                    return name;
                }
            }
            Host.Wait(1f / 60f);
        }
        throw new Exception("no bar came");
    }

    /// <summary>
    /// Catches the next bar in its window with the gesture it asks for, and gives its name.
    /// </summary>
    public static string Catch()
    {
        string name = Soap();
        Gesture(name);
        Host.Wait(0.1f);
        return name;
    }

    public static void Gesture(string soap)
    {
        switch (soap)
        {
            case "up":
                Cmd("tap 540 1500");
                break;
            case "middle":
                Cmd("tap 540 1050");
                break;
            case "down":
                Cmd("tap 540 600");
                break;
            case "bomb":
                Cmd("swipe 200 1000 800 1000");
                break;
            default:
                Cmd("swipe 540 700 540 1400");
                break;
        }
    }

    /// <summary>
    /// Lets the next bar go by, then waits for the end panel.
    /// </summary>
    public static void Miss()
    {
        Soap();
        Host.Wait(3f);
        Assert.True(Shown("Canvas/endPanel"));
    }

    public static PersonControl Catcher
    {
        get { return GameLogic.Instance.GetPeopleCatch.GetComponent<PersonControl>(); }
    }
}
