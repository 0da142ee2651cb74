using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine is one static state: each test starts from cleared prefs, loads a scene of the
/// example and acts as its player does.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        Scenes.Register();
        PlayerPrefs.Saved.Clear();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Engine.Stopped = false;
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Player.Run(command);
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType(typeof(T)) as T;

    protected static void Start(int level, int bus = 0) =>
        Do("pref PlayerIndex " + bus, "pref LevelNumber " + level, "pref TotalScore 1000", "load MainScene");
}
