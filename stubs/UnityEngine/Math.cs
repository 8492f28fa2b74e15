// Stands in for the Unity engine's vectors, colours and maths helpers; only the members that the
// game and its example host call are kept.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A 2D vector.
    /// </summary>
    public struct Vector2
    {
        public static readonly Vector2 zero = new Vector2(0, 0);

        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 value)
        {
            return new Vector3(value.x, value.y, 0);
        }

        public static implicit operator Vector2(Vector3 value)
        {
            return new Vector2(value.x, value.y);
        }
    }

    /// <summary>
    /// A 3D vector.
    /// </summary>
    public struct Vector3
    {
        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    /// <summary>
    /// A rotation, read back as Euler angles.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    /// <summary>
    /// A colour with one byte a channel.
    /// </summary>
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

        public override string ToString()
        {
            return "RGBA(" + this.r + ", " + this.g + ", " + this.b + ", " + this.a + ")";
        }
    }

    /// <summary>
    /// Float maths.
    /// </summary>
    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static bool Approximately(float a, float b)
        {
            return Math.Abs(a - b) < 0.00001f;
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public enum KeyCode
    {
        Tab,
        Return,
        Escape,
        KeypadEnter,
        LeftShift
    }
}
