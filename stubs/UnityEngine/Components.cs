// A plain stand-in for the Unity engine, not the engine itself: cameras, the animator, audio,
// renderers, GUI textures and text. Nothing is drawn and no sound is made: a sound played is
// written to the engine's log, and GUI draws are kept for the frame where the host can read them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>An orthographic camera: it sees orthographicSize units up and down from its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width - 0.5f) * 2 * halfWidth, c.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / (2 * halfWidth) + 0.5f, (position.y - c.y) / (2 * orthographicSize) + 0.5f, position.z - c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    /// <summary>Holds named parameters; clips and their events are not played.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }

        public void SetFloat(string name, float value) { parameters[name] = value; }

        public void SetTrigger(string name) { parameters[name] = "triggered"; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public void Play() { PlayOneShot(clip); }

        public void PlayOneShot(AudioClip clip)
        {
            Engine.Log("sound played: " + (clip == null ? "(none)" : clip.name) + " at volume " + volume);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class GUITexture : Behaviour
    {
    }

    public static class GUI
    {
        public static List<(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)> draws = new List<(Rect, Texture, ScaleMode, bool)>();

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
        {
            draws.Add((position, image, scaleMode, alphaBlend));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
}

namespace UnityEngine.Events
{
}
