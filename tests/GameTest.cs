using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets a fresh engine, a fresh data folder and the game's static fields as they were
// before any test ran.
public abstract class GameTest : IDisposable
{
    static Dictionary<FieldInfo, object> initialStatics;
    protected readonly string data = Directory.CreateTempSubdirectory("ballgame").FullName;

    protected GameTest()
    {
        Engine.EchoLog = false;
        var fields = new List<FieldInfo>();
        foreach (var type in typeof(GameController).Assembly.GetTypes())
        {
            if (!type.ContainsGenericParameters)
            {
                fields.AddRange(type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            }
        }
        if (initialStatics == null)
        {
            initialStatics = new Dictionary<FieldInfo, object>();
            foreach (var f in fields.FindAll(f => !f.IsLiteral && !f.IsInitOnly))
            {
                initialStatics[f] = f.GetValue(null);
            }
        }
        foreach (var kv in initialStatics)
        {
            kv.Key.SetValue(null, kv.Value);
        }
        Engine.Reset();
        Application.persistentDataPath = data;
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(data, true);
    }

    // Starts the program as the example does and runs it to the MainGame home screen.
    protected void StartGame()
    {
        Host.Start(data);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MainGame" && GameController.Instance.player != null, 600));
    }

    protected static GameObject NewObject(string name = "Test")
    {
        return new GameObject(name);
    }

    protected static bool Logged(string part) => Engine.Log.Exists(line => line.Contains(part));
}
