// Stands in for Unity's maths types, handing the vector and quaternion work on to System.Numerics.
using System;
using Numerics = System.Numerics;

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

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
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

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 one => new Vector3(1, 1, 1);

        public float sqrMagnitude => numerics.LengthSquared();

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.numerics + b.numerics);

        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.numerics - b.numerics);

        public static Vector3 operator *(Vector3 v, float d) => From(v.numerics * d);

        public static Vector3 operator *(float d, Vector3 v) => v * d;

        public static float Dot(Vector3 a, Vector3 b) => Numerics.Vector3.Dot(a.numerics, b.numerics);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => From(Numerics.Vector3.Lerp(a.numerics, b.numerics, Mathf.Clamp01(t)));

        internal Numerics.Vector3 numerics => new Numerics.Vector3(x, y, z);

        internal static Vector3 From(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Unity turns about Z, then X, then Y: roll, pitch, yaw.
        public static Quaternion Euler(float x, float y, float z)
        {
            return From(Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.degreesToRadians, x * Mathf.degreesToRadians, z * Mathf.degreesToRadians));
        }

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.numerics * b.numerics);

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(Numerics.Quaternion.Slerp(a.numerics, b.numerics, Mathf.Clamp01(t)));

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => From(Numerics.Quaternion.Lerp(a.numerics, b.numerics, Mathf.Clamp01(t)));

        internal Numerics.Quaternion numerics => new Numerics.Quaternion(x, y, z, w);

        internal static Quaternion From(Numerics.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
    }

    public static class Mathf
    {
        internal const float degreesToRadians = MathF.PI / 180;

        public static float Abs(float f) => Math.Abs(f);

        public static float Pow(float f, float p) => MathF.Pow(f, p);

        public static float Sin(float f) => MathF.Sin(f);

        // Halves go to the even integer, as in Unity.
        public static float Round(float f) => MathF.Round(f);

        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Lerp(Color from, Color to, float t)
        {
            return new Color(Mathf.Lerp(from.r, to.r, t), Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), Mathf.Lerp(from.a, to.a, t));
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(new Color(1, 1, 1), 0), new GradientColorKey(new Color(1, 1, 1), 1) };

        // Keys are in time order; before the first key and after the last the end colours hold.
        public Color Evaluate(float time)
        {
            // Alpha here comes from the colour keys' own alpha, whereas Unity ignores that alpha
            // and takes it from separate alpha keys.
            for (int i = 1; i < colorKeys.Length; i++)
            {
                if (time <= colorKeys[i].time)
                {
                    GradientColorKey from = colorKeys[i - 1];
                    GradientColorKey to = colorKeys[i];
                    return Color.Lerp(from.color, to.color, (time - from.time) / (to.time - from.time));
                }
            }
            return colorKeys[colorKeys.Length - 1].color;
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>
        /// NextDouble never returns 1, so this value lies in [0, 1), while Unity's Random.value can
        /// return 1.
        /// </summary>
        public static float value => (float)source.NextDouble();
    }
}
