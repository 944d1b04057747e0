// Stand-in for the Unity engine: its value types, math, randomness, time and logging.
using System;

namespace UnityEngine {

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }

        public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : zero; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
    }

    /// A rotation, composed with * and applied to vectors with *.
    public struct Quaternion {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion AngleAxis(float angle, Vector3 axis) {
            float half = angle * MathF.PI / 360, s = MathF.Sin(half);
            var n = axis.normalized;
            return new Quaternion(n.x * s, n.y * s, n.z * s, MathF.Cos(half));
        }

        /// Turns about z, then x, then y, as the engine reads Euler angles.
        public static Quaternion Euler(Vector3 e) {
            return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }

        /// Blends from a to b by t, clamped to 0..1.
        public static Color Lerp(Color a, Color b, float t) {
            t = Math.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString() { return $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})"; }
    }

    public struct GradientColorKey {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    /// Colors at times from 0 to 1, in order of time.
    public class Gradient {
        public GradientColorKey[] colorKeys;

        /// The color at time t, blended between the keys around it.
        public Color Evaluate(float t) {
            var prev = colorKeys[0];
            foreach (var k in colorKeys) {
                if (t <= k.time) { return k.time > prev.time ? Color.Lerp(prev.color, k.color, (t - prev.time) / (k.time - prev.time)) : k.color; }
                prev = k;
            }
            return prev.color;
        }
    }

    public static class Mathf {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// Max is never returned here; Unity's float Range can return max itself.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
        /// A whole number from min to max, max left out.
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    /// Seconds of the frame and of the physics step, set by the host.
    public static class Time {
        /// <summary>
        /// deltaTime stays 0.02 here; in Unity it is each frame's measured length and read-only.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Debug {
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    /// The editor's drawing in the scene view: here one line saying what it would draw.
    public static class Gizmos {
        public static Color color = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius) {
            Console.WriteLine($"Gizmos: {color} wire sphere at {center}, radius {radius}");
        }
    }
}
