// Stand-in for Unity's value types (Vector2, Vector3, Color, Rect, Bounds, Mathf, AnimationCurve):
// not Unity, only the members the game's scripts call.
using System;
using System.Linq;

namespace UnityEngine
{
  public struct Vector2
  {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 zero { get { return new Vector2(0, 0); } }
    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
    public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? new Vector2(x / m, y / m) : zero; } }
    public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }

    public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
    public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    /// <summary>
    /// Unity prints vector components with fixed decimals, while this stub drops trailing zeros, so
    /// (1, 2) prints as "(1, 2)" here.
    /// </summary>
    public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ")"; }
  }

  public struct Vector3
  {
    public float x, y, z;
    public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    /// <summary>
    /// Unity's Vector3.Lerp clamps t to 0..1; this stub does not, so it behaves like LerpUnclamped.
    /// </summary>
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
    public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
  }

  public struct Color
  {
    public float r, g, b, a;
    public Color(float r, float g, float b) : this(r, g, b, 1f) { }
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

    public static Color black { get { return new Color(0, 0, 0); } }
    public static Color clear { get { return new Color(0, 0, 0, 0); } }
    public static Color cyan { get { return new Color(0, 1, 1); } }
    public static Color green { get { return new Color(0, 1, 0); } }
    public static Color red { get { return new Color(1, 0, 0); } }
    public static Color white { get { return new Color(1, 1, 1); } }
    public static Color LerpUnclamped(Color x, Color y, float t)
    {
      return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
    }
  }

  public struct Rect
  {
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
  }

  public struct Bounds
  {
    public Vector3 center, size;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

    public Vector3 extents { get { return size * 0.5f; } }
    public Vector3 min { get { return center - extents; } }
    public Vector3 max { get { return center + extents; } }
    public bool Intersects(Bounds other)
    {
      // Unity also tests z; this overlap check uses only x and y.
      return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y;
    }
  }

  public static class Mathf
  {
    public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
    public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    public static float Clamp01(float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    public static int Max(int a, int b) { return Math.Max(a, b); }
    public const float PI = (float)Math.PI;
    public const float Rad2Deg = 180f / PI;
    public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    public static float Sin(float f) { return (float)Math.Sin(f); }
    public static float Cos(float f) { return (float)Math.Cos(f); }
    public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
  }

  public struct Keyframe
  {
    public float time, value;
    public Keyframe(float time, float value) { this.time = time; this.value = value; }
  }

  /// <summary>Keys (time, value), evaluated by linear interpolation and clamped at the ends.</summary>
  public class AnimationCurve
  {
    public Keyframe[] keys = new Keyframe[0];
    public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

    /// <summary>
    /// Unity evaluates curves with tangent-based cubic segments, so values between keys differ from
    /// this linear form.
    /// </summary>
    public float Evaluate(float time)
    {
      if (keys.Length == 0)
        return 0;
      Keyframe[] k = keys.OrderBy(x => x.time).ToArray();
      if (time <= k[0].time)
        return k[0].value;
      for (int i = 1; i < k.Length; i++)
        if (time <= k[i].time)
          return k[i - 1].value + (k[i].value - k[i - 1].value) * (time - k[i - 1].time) / (k[i].time - k[i - 1].time);
      return k[k.Length - 1].value;
    }
  }
}

namespace UnityEngine
{
  /// <summary>Range's int form excludes max.</summary>
  public static class Random
  {
    static System.Random random = new System.Random();
    public static int Range(int minInclusive, int maxExclusive) { return maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive); }
    /// <summary>
    /// Unity's Random.value can return 1.0; NextDouble never does.
    /// </summary>
    public static float value { get { return (float)random.NextDouble(); } }
  }
}
