using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the start does: the example's scene on the engine stand-in's frames.
static class Play
{
    static GameServer.Server server;

    public static GameServer.Server Server
    {
        get
        {
            if (server == null)
            {
                server = new GameServer.Server(0, 3);
                server.Start();
            }
            return server;
        }
    }

    public static string NewFolder()
    {
        return Directory.CreateTempSubdirectory("game").FullName;
    }

    // A new run of the program with its saved data in the given folder, one second in.
    public static void NewRun(string dataPath = null, string serverUrl = null)
    {
        EngineHost.Reset();
        Application.persistentDataPath = dataPath ?? NewFolder();
        GameTouch.OpenTouch = true;
        Scene.Build(serverUrl ?? Server.Url);
        EngineHost.Run(1);
    }

    public static void Do(params string[] lines)
    {
        foreach (string _line in lines)
        {
            Scene.Play(_line);
        }
    }

    public static bool Shown(string path)
    {
        Transform _t = Scene.Find(path);
        return _t != null && _t.gameObject.activeInHierarchy;
    }

    public static string Text(string path)
    {
        return Scene.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    // Calls a private member of the game, as the engine's messages do.
    public static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    public static object Field(object target, string field)
    {
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    public static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    // Runs frames until the condition holds, at most the given seconds.
    public static void Until(Func<bool> condition, float seconds = 5)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++)
        {
            System.Threading.Thread.Sleep(1);
            EngineHost.Step(1f / 60);
        }
        Assert.True(condition());
    }

    public const string Land = "drag 540 900 440 585";
    public const string Miss = "drag 540 900 740 800";
}
