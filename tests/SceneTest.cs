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

    protected static GameObject SpriteObject(string name, float w, float h)
    {
        var go = new GameObject(name, typeof(SpriteRenderer));
        go.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D((int)(w * 100), (int)(h * 100)), new Rect(0, 0, w * 100, h * 100), new Vector2(.5f, .5f));
        return go;
    }

    /// <summary>The voice manager as a scene holds it: text and bubble factories with their prefabs.</summary>
    protected static visual_manager VoiceManager(GameObject holder = null)
    {
        var f = new GameObject("factories");
        var text = Host.Prefab(new GameObject("text", typeof(TextMesh), typeof(TextArea)));
        var texts = Add<TextFactory>(f, "font", new Font("f"), "textMeshPrefab", text);
        var corners = Add<CornerFactory>(f, "TopLeftCornerPrefab", Host.Prefab(SpriteObject("corner", .2f, .2f)));
        var edges = Add<EdgeFactory>(f, "LeftEdgePrefab", Host.Prefab(SpriteObject("edge", .2f, .01f)));
        var bubbles = Add<BubbleFactory>(f, "FillerPrefab", Host.Prefab(SpriteObject("filler", .01f, .01f)), "CornerFactory", corners, "EdgeFactory", edges);
        return Add<visual_manager>(holder ?? new GameObject("vm"), "textFactory", texts, "bubbleFactory", bubbles);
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
