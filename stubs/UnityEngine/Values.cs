// Stand-in for the Unity engine: values, time, randomness, input and the console, written from
// what src/ calls. It is not Unity and holds no code of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 back => new Vector3(0, 0, -1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    /// <summary>A turn, kept here as its Euler angles in degrees.</summary>
    public struct Quaternion {
        public Vector3 eulerAngles;
    }

    public static class Random {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) {
            generator = new System.Random(seed);
        }

        /// <summary>The upper end is left out.</summary>
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        internal static double now;
    }

    public enum KeyCode { A, D, E, S, W, Alpha0, Alpha9, Escape, Mouse0, Mouse1 }

    public static class Input {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        /// <summary>The host's: the project's input settings.</summary>
        public static readonly Dictionary<string, KeyCode[]> buttons = new Dictionary<string, KeyCode[]>();
        public static readonly Dictionary<string, (KeyCode negative, KeyCode positive)> keyAxes = new Dictionary<string, (KeyCode, KeyCode)>();
        /// <summary>The host's: axes of mouse movement, 0 for X and 1 for Y.</summary>
        public static readonly Dictionary<string, int> mouseAxes = new Dictionary<string, int>();

        /// <summary>The host's: the mouse movement of this frame.</summary>
        public static float mouseX, mouseY;

        /// <summary>The host's: a key (or mouse button) goes down or up.</summary>
        public static void SetKey(KeyCode key, bool isDown) {
            if (isDown && held.Add(key)) down.Add(key);
            if (!isDown && held.Remove(key)) up.Add(key);
        }

        internal static void EndFrame() {
            down.Clear();
            up.Clear();
            mouseX = mouseY = 0;
        }

        public static bool GetButtonDown(string buttonName) => buttons[buttonName].Any(down.Contains);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);

        public static float GetAxisRaw(string axisName) {
            if (mouseAxes.TryGetValue(axisName, out var axis)) return axis == 0 ? mouseX : mouseY;
            var keys = keyAxes[axisName];
            return (held.Contains(keys.positive) ? 1 : 0) - (held.Contains(keys.negative) ? 1 : 0);
        }

        public static float GetAxis(string axisName) => GetAxisRaw(axisName);
    }

    public static class Debug {
        /// <summary>The stand-in plays like a development build.</summary>
        public static bool isDebugBuild => true;

        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args) {
            Log(string.Format(format, args));
        }

        public static void LogWarning(object message) {
            Log("Warning: " + message);
        }

        public static void LogError(object message) {
            Log("Error: " + message);
        }
    }

    public static class Application {
        /// <summary>The host's: set by Quit, and the host's run ends.</summary>
        public static bool hasQuit;

        public static void Quit() {
            hasQuit = true;
        }
    }

    public class TooltipAttribute : Attribute {
        public TooltipAttribute(string tooltip) { }
    }

    public class SerializeField : Attribute { }

    public class RequireComponent : Attribute {
        public RequireComponent(Type requiredComponent) { }
    }
}
