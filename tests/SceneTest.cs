using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh stand-in scene for each test, with the save folder in a temporary home and
/// Application.dataPath at src/Assets, as the game's host would leave them.
/// </summary>
public abstract class SceneTest : IDisposable
{
    public static readonly string Assets = FindAssets();
    /// <summary>One persistent-data folder for the whole run: Logger fixes its file there once.</summary>
    protected static readonly string Persistent = Directory.CreateTempSubdirectory("chess-tests-data").FullName;
    protected readonly string Home;
    protected readonly Camera MainCamera;

    protected SceneTest()
    {
        Home = Path.Combine(Path.GetTempPath(), "chess-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(Home, "Documents"));
        Environment.SetEnvironmentVariable("HOME", Home);
        ResetStatics();
        Host.Reset();
        Application.dataPath = Assets;
        Application.persistentDataPath = Persistent;
        var camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        MainCamera = camera.GetComponent<Camera>();
        MainCamera.orthographic = true;
        MainCamera.orthographicSize = 5;
        camera.transform.position = new Vector3(0, 0, -10);
    }

    public virtual void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(Home, true); } catch (IOException) { }
    }

    /// <summary>A new run of the program: every singleton of the game's code is forgotten, the
    /// save file is read again on first use.</summary>
    protected static void ResetStatics()
    {
        foreach (var type in typeof(GamePreferences).Assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition) continue;
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly &&
                    (field.FieldType == type || typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)))
                    field.SetValue(null, null);
            }
        }
    }

    /// <summary>Adds a component as a scene file does: its fields are set before it wakes.</summary>
    protected static T Add<T>(GameObject go, params object[] fieldsAndValues) where T : Component
    {
        bool active = go.activeSelf;
        go.SetActive(false);
        var component = go.AddComponent<T>();
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
            Host.SetField(component, (string)fieldsAndValues[i], fieldsAndValues[i + 1]);
        go.SetActive(active);
        return component;
    }

    /// <summary>Presses and releases the mouse over a world point, one frame each.</summary>
    protected void Click(Vector3 worldPoint)
    {
        var screen = MainCamera.WorldToScreenPoint(worldPoint);
        Host.Mouse(screen, true);
        Host.Step();
        Host.Mouse(screen, false);
        Host.Step();
    }

    protected void Click(GameObject target)
    {
        Click(target.transform.position);
    }

    protected static void AssertNoErrors()
    {
        Assert.Empty(Host.Exceptions);
    }

    private static string FindAssets()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "src", "Assets")))
            dir = dir.Parent;
        return Path.Combine(dir.FullName, "src", "Assets");
    }
}
