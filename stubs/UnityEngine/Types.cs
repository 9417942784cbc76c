/*
 * Stand-in for Unity's value types (Vector2, Vector3, Quaternion, Rect, Color), KeyCode and the
 * coroutine yield instructions. The stand-in Quaternion holds Euler angles.
 */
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

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public override string ToString()
        {
            return $"({x:0.##}, {y:0.##})";
        }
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

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString()
        {
            return $"({x:0.##}, {y:0.##}, {z:0.##})";
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// This stub keeps the Euler angles as a plain field, and identity is simply zero angles.
        /// Unity's Quaternion stores x, y, z and w instead and computes eulerAngles from them.
        /// </summary>
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();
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

        public Vector2 position => new Vector2(x, y);

        public Vector2 size => new Vector2(width, height);

        public static bool operator ==(Rect a, Rect b)
        {
            return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
        }

        public static bool operator !=(Rect a, Rect b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Rect r && this == r;
        }

        public override int GetHashCode()
        {
            return (x, y, width, height).GetHashCode();
        }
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

        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// Only None and Escape are defined here; Unity's KeyCode has many more keys.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public sealed class Coroutine
    {
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
