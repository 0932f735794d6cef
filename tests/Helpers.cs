using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared helpers: each test starts from a clean engine, builds the few objects its job needs as
/// a scene would, with the start's own helpers (Program.Make, Button, MakeCamera, Fader, Clip),
/// and steps frames through the engine stand-in.
/// </summary>
public static class Scene
{
    public static StringWriter Log;

    /// <summary>Resets the engine and loads the named scene, whose objects build makes; any other scene loads empty.</summary>
    public static void Load(string name, Action build)
    {
        Engine.Reset();
        Log = new StringWriter();
        Engine.log = Log;
        Engine.buildList = Program.BuildList();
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

    /// <summary>A new finger down on the object's screen point, as seen by the camera; returns the finger's id.</summary>
    public static int Touch(Component target, Camera cam)
    {
        return Input.BeginTouch(cam.WorldToScreenPoint(target.transform.position));
    }
}
