/*
 * Each test class built on AppTest boots the app from scratch per test instance, routing console
 * output into a private StringWriter so that every Debug.Log line can be inspected. Run feeds
 * typed command lines to Program.Run and returns only the text logged during that call. Each
 * instance gets its own temporary folder as persistentDataPath, so saved PNG files can be counted
 * with Files without seeing other tests' output. Parallel test runs are disabled for the assembly
 * because Console, PlayFabTitle and the engine's static state are shared.
 */
using System;
using System.IO;
using PlayFab;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the app afresh, as the example does, and runs typed commands, keeping the log.</summary>
public abstract class AppTest
{
    readonly StringWriter log = new StringWriter();
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "ar-app-tests", Guid.NewGuid().ToString("N"));

    protected AppTest()
    {
        // Redirecting output before Boot means the log also holds whatever booting writes.
        Console.SetOut(log);
        PlayFabTitle.Reset();
        Application.persistentDataPath = dataPath;
        Program.Boot();
    }

    /// <summary>Runs the commands and returns what they logged.</summary>
    protected string Run(params string[] lines)
    {
        // The log's current length marks where this call's output starts. For example, 120
        // characters before and 150 after returns the last 30.
        int start = log.GetStringBuilder().Length;
        foreach (string line in lines) Program.Run(line);
        return log.ToString().Substring(start);
    }

    protected string Log => log.ToString();
    protected static GameManager Game => GameManager.Instance;
    protected static GUIManager Gui => GUIManager.instance;
    protected static bool Active(string name) => GameObject.Find(name) != null;
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    /// <summary>
    /// Counts only .png files directly in the folder, and gives 0 when the folder was never
    /// created.
    /// </summary>
    protected int Files(string folder) => Directory.Exists(Path.Combine(dataPath, folder)) ? Directory.GetFiles(Path.Combine(dataPath, folder), "*.png").Length : 0;
}
