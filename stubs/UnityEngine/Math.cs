/*
 * Stand-in for the Unity engine, not Unity itself: vectors, rectangles and the maths helpers that the
 * game's scripts call, and nothing more.
 */
using System;

namespace UnityEngine {
    /// <summary>
    /// Vector2 here has only the members the scripts call: distance, scaling, equality and the
    /// implicit casts to and from Vector3, where z is dropped or set to 0.
    /// </summary>
    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static float Distance(Vector2 a, Vector2 b) {
            return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        public static Vector2 operator *(Vector2 v, float d) {
            return new Vector2(v.x * d, v.y * d);
        }

        public static bool operator ==(Vector2 a, Vector2 b) {
            // The comparison is exact, unlike Unity, whose Vector2 equality also treats vectors
            // within a tiny epsilon of each other as equal.
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Vector2 a, Vector2 b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return other is Vector2 v && this == v;
        }

        public override int GetHashCode() {
            return HashCode.Combine(x, y);
        }

        public static implicit operator Vector2(Vector3 v) {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v) {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0) {
        }

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion {
        public float x, y, z, w;

        // Degrees about z, then x, then y, as Unity turns them.
        public static Quaternion Euler(Vector3 euler) {
            float half = MathF.PI / 360;
            float cx = MathF.Cos(euler.x * half), sx = MathF.Sin(euler.x * half);
            float cy = MathF.Cos(euler.y * half), sy = MathF.Sin(euler.y * half);
            float cz = MathF.Cos(euler.z * half), sz = MathF.Sin(euler.z * half);
            return new Quaternion {
                x = cz * cy * sx + cx * sy * sz,
                y = cz * cx * sy - cy * sx * sz,
                z = cx * cy * sz - cz * sx * sy,
                w = cx * cy * cz + sx * sy * sz
            };
        }
    }

    // Only the alpha that the scripts fade.
    public struct Color {
        public float a;
    }

    public struct Rect {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Bounds {
        readonly Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) {
            this.center = center;
            this.size = size;
        }

        public bool Contains(Vector3 point) {
            return MathF.Abs(point.x - center.x) <= size.x / 2 && MathF.Abs(point.y - center.y) <= size.y / 2 && MathF.Abs(point.z - center.z) <= size.z / 2;
        }
    }

    // Always along +z, the way the camera looks.
    public struct Ray {
        public Vector3 origin;

        public Ray(Vector3 origin) {
            this.origin = origin;
        }
    }

    public static class Mathf {
        public const float Rad2Deg = 57.29578f;
        public const float Infinity = float.PositiveInfinity;

        public static int Clamp(int value, int min, int max) {
            return value < min ? min : value > max ? max : value;
        }

        public static float Clamp(float value, float min, float max) {
            return value < min ? min : value > max ? max : value;
        }

        public static int Min(int a, int b) {
            return Math.Min(a, b);
        }

        public static int FloorToInt(float f) {
            return (int)MathF.Floor(f);
        }

        public static int RoundToInt(float f) {
            return (int)MathF.Round(f);
        }

        public static float Atan2(float y, float x) {
            return MathF.Atan2(y, x);
        }

        // t is held between 0 and 1.
        public static float Lerp(float a, float b, float t) {
            return a + (b - a) * Clamp(t, 0f, 1f);
        }
    }

    // Seeded, so that runs repeat.
    public static class Random {
        /// <summary>
        /// Unity seeds its generator with a random value at startup, so its sequences differ
        /// between launches; this one starts from seed 1 in every process.
        /// </summary>
        static readonly System.Random generator = new System.Random(1);

        // The max is left out.
        public static int Range(int min, int max) {
            return generator.Next(min, max);
        }

        // Both ends are in.
        public static float Range(float min, float max) {
            return min + (max - min) * (float)(generator.Next() / (double)(int.MaxValue - 1));
        }
    }
}
