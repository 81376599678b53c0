// Stand-in for the Unity engine: its static services, value types and attributes, as the game's scripts call them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Writes to the console, warnings and errors marked as such.
    /// </summary>
    public static class Debug
    {
        /// <summary>Writes a message.</summary>
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>Writes a warning.</summary>
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        /// <summary>Writes an error.</summary>
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>
    /// Random numbers.
    /// </summary>
    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>A whole number from min up to max, max excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        /// <summary>A number between min and max.</summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    /// <summary>
    /// The frame's time.
    /// </summary>
    public static class Time
    {
        /// <summary>The frame's length times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        /// <summary>The length of a FixedUpdate step.</summary>
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>How fast game time runs; 0 pauses it.</summary>
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>
    /// Keys the scripts read.
    /// </summary>
    public enum KeyCode
    {
        Escape
    }

    /// <summary>
    /// The player's input: keys released in a frame and axes held, set by the host.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> releasedKeys = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static bool isReset;

        /// <summary>Whether the key was released in this frame.</summary>
        public static bool GetKeyUp(KeyCode key) => !isReset && releasedKeys.Contains(key);
        /// <summary>The axis' value, from -1 to 1.</summary>
        public static float GetAxisRaw(string axisName) => !isReset && axes.TryGetValue(axisName, out float value) ? value : 0f;
        /// <summary>Input reads as none until the frame ends.</summary>
        public static void ResetInputAxes() => isReset = true;

        /// <summary>Host: the key is released in the next frame.</summary>
        public static void ReleaseKey(KeyCode key) => releasedKeys.Add(key);
        /// <summary>Host: the axis is held at this value until changed.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            releasedKeys.Clear();
            isReset = false;
        }
    }

    /// <summary>
    /// Maths on floats.
    /// </summary>
    public static class Mathf
    {
        /// <summary>The smallest float above zero.</summary>
        public static readonly float Epsilon = float.Epsilon;

        /// <summary>The absolute value.</summary>
        public static float Abs(float f) => Math.Abs(f);
    }

    /// <summary>
    /// A colour with alpha.
    /// </summary>
    public struct Color
    {
        /// <summary>Red, green, blue and alpha, from 0 to 1.</summary>
        public float r, g, b, a;

        /// <summary>Makes the colour.</summary>
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    /// <summary>
    /// A rectangle, as a share of the screen for a camera.
    /// </summary>
    public struct Rect
    {
        /// <summary>Position and size.</summary>
        public float x, y, width, height;

        /// <summary>Makes the rectangle.</summary>
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        /// <inheritdoc/>
        public override string ToString() => FormattableString.Invariant($"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})");
    }

    /// <summary>
    /// A 2D vector.
    /// </summary>
    public struct Vector2
    {
        /// <summary>The coordinates.</summary>
        public float x, y;

        /// <summary>Makes the vector.</summary>
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>The vector with length 1, or zero for a zero vector.</summary>
        public Vector2 normalized
        {
            get
            {
                float length = MathF.Sqrt(x * x + y * y);
                return length > 1e-5f ? new Vector2(x / length, y / length) : new Vector2(0f, 0f);
            }
        }

        /// <summary>Adds two vectors.</summary>
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        /// <summary>Scales a vector.</summary>
        public static Vector2 operator *(float d, Vector2 a) => new Vector2(d * a.x, d * a.y);

        /// <inheritdoc/>
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2})");
    }

    /// <summary>
    /// The screen's size, set by the host.
    /// </summary>
    public static class Screen
    {
        /// <summary>Width in pixels.</summary>
        public static int width { get; private set; } = 1920;
        /// <summary>Height in pixels.</summary>
        public static int height { get; private set; } = 1080;

        /// <summary>Sets the screen's size.</summary>
        public static void SetResolution(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>
    /// The running application.
    /// </summary>
    public static class Application
    {
        /// <summary>Host: whether Quit was called.</summary>
        public static bool quitCalled { get; set; }

        /// <summary>Asks the application to quit.</summary>
        public static void Quit() => quitCalled = true;
    }

    /// <summary>Marks a private field that the scene sets.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>Names an asset type in the editor's menu.</summary>
    public class CreateAssetMenuAttribute : Attribute
    {
        /// <summary>The new asset's file name.</summary>
        public string fileName { get; set; }
        /// <summary>The menu entry.</summary>
        public string menuName { get; set; }
        /// <summary>The entry's place in the menu.</summary>
        public int order { get; set; }
    }

    /// <summary>Says which component a script needs beside it.</summary>
    public class RequireComponent : Attribute
    {
        /// <summary>Names the needed component.</summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    /// <summary>Allows one such component an object.</summary>
    public class DisallowMultipleComponent : Attribute
    {
    }
}
