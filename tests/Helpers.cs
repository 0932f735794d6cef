using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared helpers: each test starts from a clean engine, builds the few objects its job needs as
/// a scene would, and steps frames through the engine stand-in.
/// </summary>
public static class Scene
{
    public static StringWriter Log;

    public static readonly string[] BuildList = MakeBuildList();

    static string[] MakeBuildList()
    {
        var names = new System.Collections.Generic.List<string> { "StartGame", "LoadLevelNames" };
        for (int i = 0; i <= 5; i++) names.Add("LevelLoader" + i);
        names.AddRange(new[] { "Credits", "Settings", "StartNewGame" });
        for (int w = 0; w <= 5; w++)
        {
            for (int s = 1; s <= (w == 0 ? 5 : 10); s++) names.Add("Level_" + w + "-" + s);
        }
        return names.ToArray();
    }

    /// <summary>Resets the engine and loads the named scene, whose objects build makes; any other scene loads empty.</summary>
    public static void Load(string name, Action build)
    {
        Engine.Reset();
        Log = new StringWriter();
        Engine.log = Log;
        Engine.buildList = BuildList;
        Engine.sceneBuilder = scene => { if (scene == name) build(); };
        Application.platform = RuntimePlatform.Android;
        Application.LoadLevel(name);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step();
    }

    /// <summary>How many times the log shows the scene loading.</summary>
    public static int Loads(string scene)
    {
        return Regex.Matches(Log.ToString(), "scene loaded: " + Regex.Escape(scene) + " \\(").Count;
    }

    /// <summary>An object at a position, with a box collider of that size when one is given.</summary>
    public static GameObject Make(string name, float x, float y, float width = 0, float height = 0, string tag = "Untagged", bool trigger = false)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0);
        if (width > 0)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
        }
        return go;
    }

    public static Camera MakeCamera(string name, float x, float y)
    {
        return Make(name, x, y).AddComponent<Camera>();
    }

    /// <summary>A touch button: a JoystickSprite whose joystick is itself, with a collider, a sprite and its camera.</summary>
    public static JoystickSprite Button(string name, Camera cam, float x, float y)
    {
        GameObject go = Make(name, x, y, 1, 1, trigger: true);
        go.AddComponent<SpriteRenderer>();
        JoystickSprite button = go.AddComponent<JoystickSprite>();
        button.joystick = go;
        button.cam = cam;
        return button;
    }

    /// <summary>A new finger down on the object's screen point, as seen by the camera; returns the finger's id.</summary>
    public static int Touch(Component target, Camera cam)
    {
        return Input.BeginTouch(cam.WorldToScreenPoint(target.transform.position));
    }

    public static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>A scene fader on a black sprite.</summary>
    public static ScreenFaderInOut Fader()
    {
        GameObject go = Make("ScreenFader", 0, 0);
        go.AddComponent<SpriteRenderer>();
        return go.AddComponent<ScreenFaderInOut>();
    }
}
