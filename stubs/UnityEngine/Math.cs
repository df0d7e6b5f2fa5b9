// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Color, Mathf, Random): plain
// values; a Quaternion keeps its Euler angles.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public void Normalize() => this = normalized;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        Vector3 euler;

        public static Quaternion identity => new Quaternion();

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };

        /// <summary>
        /// Gives back the angles exactly as passed to Euler, negatives and values over 360
        /// included. Unity rebuilds them from the rotation into the 0 to 360 range.
        /// </summary>
        public Vector3 eulerAngles => euler;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0);
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Atan(float f) => (float)Math.Atan(f);

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        public static int Abs(int value) => Math.Abs(value);

        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>Seeds the generator (the player does, to repeat a game).</summary>
        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>From min to max, max excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

        /// <summary>
        /// Never returns max exactly, where Unity's float Range can.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }
}
