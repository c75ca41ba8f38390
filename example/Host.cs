// The host's frame driver and typed commands, which the tests use too.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives frames and turns text commands into input, clicks, method calls and a text listing of the
/// scene. StartGame and StartTweens reset the engine and build a scene. Run splits a command line,
/// picks a handler by its first word and its word count, and returns any message as a string, so
/// Program and the tests read results the same way. Wait and Swipe advance frames through
/// Engine.Step, and RealTime decides whether Wait keeps pace with the wall clock.
/// </summary>
public static class Host
{
    /// <summary>
    /// Run returns this text for an unknown command or a wrong number of words.
    /// </summary>
    public const string Help = "commands: wait S | tap X Y | swipe X1 Y1 X2 Y2 | click PATH | call PATH METHOD [ARG] | show [PATH]";

    /// <summary>
    /// A new game scene, with PlayerPrefs kept in the given file.
    /// </summary>
    public static void StartGame(string prefsFile, string serverUrl)
    {
        Engine.Reset();
        // The prefs file is chosen before the scene is built, so the PlayerPrefs reads in the
        // scene's Start methods use it.
        PlayerPrefs.UseFile(prefsFile);
        GameScene.Build(serverUrl);
    }

    public static void StartTweens()
    {
        Engine.Reset();
        GameScene.BuildTweens();
    }

    /// <summary>
    /// With RealTime the frames keep to the clock, 60 a second, as on a device.
    /// </summary>
    public static bool RealTime;

    public static void Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // The frame count is seconds times 60, rounded. For example, 0.5 gives 30 frames and 2
        // gives 120.
        for (int i = 1; i <= (int)Math.Round(seconds * 60f); i++)
        {
            Engine.Step();
            // Frame i is held until i/60 seconds have passed since the start, so frame 3 waits
            // until 50 ms. Frames that fall behind run without sleeping until they catch up.
            while (RealTime && clock.ElapsedMilliseconds * 60 < i * 1000)
            {
                Thread.Sleep(1);
            }
        }
    }

    /// <summary>
    /// Press, then release a frame later; a tap is a swipe that stays in place.
    /// </summary>
    public static void Swipe(float x1, float y1, float x2, float y2)
    {
        // Exactly two frames pass: the first with the press at the start point, the second with
        // the release at the end point.
        Input.SetMouse(true, false, new Vector3(x1, y1, 0f));
        Engine.Step();
        Input.SetMouse(false, true, new Vector3(x2, y2, 0f));
        Engine.Step();
    }

    /// <summary>
    /// Runs one command line and gives back what it prints.
    /// </summary>
    public static string Run(string line)
    {
        // A null separator splits on any whitespace, and empty entries are dropped, so extra
        // spaces do no harm.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        try
        {
            // The key joins the command word with the total word count. "tap 10 20" gives "tap3",
            // while "tap 10" gives "tap2", which matches no case and returns Help.
            switch (words[0] + words.Length)
            {
                case "wait2":
                    Wait(Number(words[1]));
                    return "";
                case "tap3":
                    Swipe(Number(words[1]), Number(words[2]), Number(words[1]), Number(words[2]));
                    return "";
                case "swipe5":
                    Swipe(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
                    return "";
                case "click2":
                    return Click(words[1]);
                case "call3":
                case "call4":
                    return Call(words[1], words[2], words.Length > 3 ? words[3] : null);
                case "show1":
                case "show2":
                    return Show(words.Length > 1 ? words[1] : null);
            }
        }
        catch (Exception e)
        {
            // Reflection wraps exceptions thrown by invoked methods, so the inner exception's
            // message is returned when there is one. Parse errors return their own message.
            return (e.InnerException ?? e).Message;
        }
        return Help;
    }

    static float Number(string word)
    {
        // The invariant culture makes "1.5" parse the same way on every machine.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Clicks the Button at the path if it is active and interactable.
    /// </summary>
    public static string Click(string path)
    {
        GameObject go = GameObject.Find(path);
        Button button = go == null ? null : go.GetComponent<Button>();
        if (button == null)
        {
            return "no active button at " + path;
        }
        if (!button.interactable)
        {
            return path + " is not interactable";
        }
        button.onClick.Invoke();
        return "";
    }

    /// <summary>
    /// Calls a public method of a script on the object, as Inspector wiring would.
    /// </summary>
    static string Call(string path, string method, string arg)
    {
        GameObject go = GameObject.Find(path);
        // Scripts are searched in component order, then their public methods, including inherited
        // ones. The first method with the matching name and parameter count wins, and its return
        // value is dropped.
        foreach (MonoBehaviour script in go == null ? new MonoBehaviour[0] : go.components.OfType<MonoBehaviour>().ToArray())
        {
            foreach (MethodInfo m in script.GetType().GetMethods())
            {
                ParameterInfo[] parameters = m.GetParameters();
                if (m.Name == method && parameters.Length == (arg == null ? 0 : 1))
                {
                    // Convert.ChangeType turns the text argument into the parameter's type, for
                    // example "3" into an int. A type it cannot convert to throws, and Run reports
                    // the message.
                    object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
                    m.Invoke(script, args);
                    return "";
                }
            }
        }
        return "no script at " + path + " has " + method;
    }

    /// <summary>
    /// The renderer's stand-in: each active object with its position, text, sprite, scale other
    /// than 1, button state and animator state.
    /// </summary>
    public static string Show(string path)
    {
        StringBuilder text = new StringBuilder();
        // The ToArray copy lists roots from a snapshot of the object list.
        foreach (GameObject go in Engine.objects.ToArray())
        {
            if (go.transform.parent == null)
            {
                Show(go.transform, go.name, path, text);
            }
        }
        return text.ToString().TrimEnd();
    }

    static void Show(Transform t, string at, string path, StringBuilder text)
    {
        GameObject go = t.gameObject;
        // An inactive object hides its whole subtree, matching how the scene would be drawn.
        if (!go.activeSelf)
        {
            return;
        }
        // A path matches itself or anything below it. The "/" check keeps "Canvas/menu" from
        // matching "Canvas/menuX". Parents that do not match are still walked, so deeper matches
        // print.
        if (path == null || at == path || at.StartsWith(path + "/"))
        {
            text.Append(at).Append(' ').Append(t.position);
            Text label = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            Button button = go.GetComponent<Button>();
            Animator animator = go.GetComponent<Animator>();
            Animation animation = go.GetComponent<Animation>();
            AudioSource audio = go.GetComponent<AudioSource>();
            if (label != null)
            {
                text.Append(" text=\"").Append(label.text).Append('"');
            }
            if (image != null || sprite != null)
            {
                // If an object has both an Image and a SpriteRenderer, the Image's sprite is
                // shown.
                text.Append(" sprite=").Append((image != null ? image.sprite : sprite.sprite)?.name);
            }
            if (t.localScale != Vector3.one)
            {
                text.Append(" scale=").Append(t.localScale);
            }
            if (button != null)
            {
                text.Append(button.interactable ? " button=on" : " button=off");
            }
            if (animator != null)
            {
                text.Append(" anim=").Append(animator.StateName).Append('@').Append(animator.GetCurrentAnimatorStateInfo(0).normalizedTime.ToString("F2", CultureInfo.InvariantCulture));
            }
            if (animation != null && animation.playing != null)
            {
                text.Append(" animation=").Append(animation.playing);
            }
            if (audio != null)
            {
                text.Append(audio.isPlaying ? " audio=playing" : " audio=stopped").Append(" volume=").Append(audio.volume.ToString("F2", CultureInfo.InvariantCulture)).Append(" pitch=").Append(audio.pitch.ToString("F2", CultureInfo.InvariantCulture));
            }
            text.AppendLine();
        }
        foreach (Transform child in t.children)
        {
            Show(child, at + "/" + child.name, path, text);
        }
    }
}
