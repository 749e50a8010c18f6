// Stand-in for Unity's value types and small engine services (vectors, colours, Rect, Screen,
// Time, Mathf, Debug, Random, LayerMask, Camera, sound and the TextAsset), written from the
// calls the game's scripts make. The sound device is not rebuilt: a clip that plays is logged.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => string.Format("({0}, {1})", x, y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => string.Format("({0}, {1}, {2})", x, y, z);
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString() => string.Format("(x:{0:F3}, y:{1:F3}, width:{2:F3}, height:{3:F3})", x, y, width, height);
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
    }

    /// <summary>The host sets the screen's size.</summary>
    public static class Screen
    {
        /// <summary>
        /// Unity's Screen.width and height are read-only properties that report the real window;
        /// here they are plain static fields that start at 1280 by 720 and keep whatever was last
        /// assigned.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double last;

        /// <summary>Real time since the last frame, at most a third of a second, as Unity caps it.</summary>
        public static float deltaTime { get; private set; }

        internal static void NextFrame()
        {
            double now = clock.Elapsed.TotalSeconds;
            deltaTime = (float)Math.Min(now - last, 1.0 / 3);
            last = now;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class LayerMask
    {
        /// <summary>
        /// Layer names come from this fixed table, not from the project's settings as in Unity, so
        /// only these names map to an index (for example "2d" to 8) and any other non-null name
        /// gives -1.
        /// </summary>
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "2d", "3d" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    public class Camera : MonoBehaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class Animation : MonoBehaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : MonoBehaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("AudioSource plays " + (clip == null ? "nothing" : clip.name));
        }
    }

    public class TextAsset : Object
    {
        public string text;

        public override string ToString() => text;
    }
}
