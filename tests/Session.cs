using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// A new start of the example host, with its own PlayerPrefs file holding the given keys
// ("coinsum=900 openlevel=3"); Run plays commands and returns what they printed.
sealed class Session
{
    readonly StringWriter output = new StringWriter();
    int read;

    public Session(string prefs = "", int seed = 1)
    {
        // Each session sends Console to its own writer. Run returns only the part after `read`.
        Console.SetOut(output);
        // Every session shares this file, which is cleared and refilled, so tests must not run in
        // parallel.
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "tests-playerprefs.txt");
        PlayerPrefs.DeleteAll();
        foreach (var p in prefs.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')))
            PlayerPrefs.SetInt(p[0], int.Parse(p[1]));
        PlayerPrefs.Save();
        // A fixed seed makes random spawns repeat between runs.
        UnityEngine.Random.InitState(seed);
        // These statics outlive a session, so they are reset before the host starts.
        UIStartGame.indexChoosePanel = 0;
        GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
        Host.Start();
    }

    // What the commands printed, and what was printed since the last Run.
    public string Run(params string[] commands)
    {
        foreach (var c in commands) Host.Execute(c);
        var text = output.ToString().Substring(read);
        read += text.Length;
        return text;
    }

    public static int Pref(string key) => PlayerPrefs.GetInt(key);
}
