// Starts the game's scene (or with "tweens", the Basics and Sequences scene) and reads commands,
// one a line, till the input ends. Settings: SCORE_SERVER or --server URL (the score server's base
// address, default this machine), PLAYERPREFS_FILE or --prefs FILE (default playerprefs.txt).
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        string server = Environment.GetEnvironmentVariable("SCORE_SERVER") ?? "http://127.0.0.1:18080";
        string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
        bool tweens = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--server" && i + 1 < args.Length)
            {
                server = args[++i];
            }
            else if (args[i] == "--prefs" && i + 1 < args.Length)
            {
                prefs = args[++i];
            }
            else
            {
                tweens = args[i] == "tweens";
            }
        }
        if (tweens)
        {
            Host.StartTweens();
        }
        else
        {
            Host.StartGame(prefs, server);
        }
        Host.RealTime = true;
        Console.WriteLine(Host.Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Host.Run(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
        }
    }
}
