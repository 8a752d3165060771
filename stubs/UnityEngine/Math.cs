// Stand-in for Unity: the maths types, Time, Random, Screen and Debug that the scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);

        public float this[int index]
        {
            get { return index == 0 ? x : index == 1 ? y : z; }
            set { if (index == 0) x = value; else if (index == 1) y = value; else z = value; }
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        // As in Unity: vectors closer than 1e-5 are equal.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 l_Other && this == l_Other;
        public override int GetHashCode() => HashCode.Combine(x, y, z);

        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        /// <summary>
        /// Each axis is rounded to at most two decimals with trailing zeros dropped, for example
        /// (1, 2.5, 0), whereas Unity prints a fixed number of decimals.
        /// </summary>
        public override string ToString() => "(" + Debug.Number(x) + ", " + Debug.Number(y) + ", " + Debug.Number(z) + ")";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        static Quaternion Axis(Vector3 axis, float degrees)
        {
            float l_Half = degrees * Mathf.Deg2Rad / 2;
            Vector3 l_Axis = axis * (float)Math.Sin(l_Half);
            return new Quaternion(l_Axis.x, l_Axis.y, l_Axis.z, (float)Math.Cos(l_Half));
        }

        // Unity's order: around z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z);
        }

        public Vector3 eulerAngles
        {
            get
            {
                float l_SinX = Mathf.Clamp(2 * (w * x - y * z), -1, 1);
                float l_X = (float)Math.Asin(l_SinX);
                float l_Y = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                float l_Z = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Wrap(l_X * Mathf.Rad2Deg), Wrap(l_Y * Mathf.Rad2Deg), Wrap(l_Z * Mathf.Rad2Deg));
            }
        }

        static float Wrap(float degrees)
        {
            degrees %= 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 l_Forward = forward.normalized;
            Vector3 l_Right = Vector3.Cross(Vector3.up, l_Forward).normalized;
            if (l_Right.magnitude < 1e-5f)
                l_Right = new Vector3(1, 0, 0);
            Vector3 l_Up = Vector3.Cross(l_Forward, l_Right);
            float l_Trace = l_Right.x + l_Up.y + l_Forward.z;
            if (l_Trace > 0)
            {
                float l_S = (float)Math.Sqrt(l_Trace + 1) * 2;
                return new Quaternion((l_Up.z - l_Forward.y) / l_S, (l_Forward.x - l_Right.z) / l_S, (l_Right.y - l_Up.x) / l_S, l_S / 4);
            }
            if (l_Right.x > l_Up.y && l_Right.x > l_Forward.z)
            {
                float l_S = (float)Math.Sqrt(1 + l_Right.x - l_Up.y - l_Forward.z) * 2;
                return new Quaternion(l_S / 4, (l_Up.x + l_Right.y) / l_S, (l_Forward.x + l_Right.z) / l_S, (l_Up.z - l_Forward.y) / l_S);
            }
            if (l_Up.y > l_Forward.z)
            {
                float l_S = (float)Math.Sqrt(1 + l_Up.y - l_Right.x - l_Forward.z) * 2;
                return new Quaternion((l_Up.x + l_Right.y) / l_S, l_S / 4, (l_Forward.y + l_Up.z) / l_S, (l_Forward.x - l_Right.z) / l_S);
            }
            float l_T = (float)Math.Sqrt(1 + l_Forward.z - l_Right.x - l_Up.y) * 2;
            return new Quaternion((l_Forward.x + l_Right.z) / l_T, (l_Forward.y + l_Up.z) / l_T, l_T / 4, (l_Right.y - l_Up.x) / l_T);
        }

        public Quaternion inverse => new Quaternion(-x, -y, -z, w);

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                                  a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                                  a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                                  a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 l_Axis = new Vector3(q.x, q.y, q.z);
            Vector3 l_T = Vector3.Cross(l_Axis, v) * 2;
            return v + l_T * q.w + Vector3.Cross(l_Axis, l_T);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1);

        // As in Unity: colours closer than 1e-5 are equal.
        public static bool operator ==(Color x, Color y)
        {
            float l_R = x.r - y.r, l_G = x.g - y.g, l_B = x.b - y.b, l_A = x.a - y.a;
            return l_R * l_R + l_G * l_G + l_B * l_B + l_A * l_A < 1e-10f;
        }
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object other) => other is Color l_Other && this == l_Other;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        /// <summary>
        /// Uses the same trimmed number format, for example (1, 0.5, 0, 1), unlike Unity's
        /// RGBA(...) text with fixed decimals.
        /// </summary>
        public override string ToString() => "(" + Debug.Number(r) + ", " + Debug.Number(g) + ", " + Debug.Number(b) + ", " + Debug.Number(a) + ")";
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit { }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Abs(float f) => Math.Abs(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s, whereas Unity measures each frame's real duration.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Random
    {
        static System.Random c_Random = new System.Random();

        public static int Range(int min, int max) => c_Random.Next(min, max);
        /// <summary>
        /// NextDouble stays below 1, so max itself is never returned, unlike Unity's float Range,
        /// which includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)c_Random.NextDouble() * (max - min);
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed whatever the display, whereas Unity reports the real window
        /// size.
        /// </summary>
        public static int width => 1024;
        public static int height => 768;
    }

    public static class Debug
    {
        public static void Log(object message) => Player.Print(message == null ? "Null" : message.ToString());

        internal static string Number(float f) => (Math.Round(f, 2) + 0.0).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
    }
}
