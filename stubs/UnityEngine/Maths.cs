// Stand-in for Unity's maths types (Unity itself is not rebuilt): only the members that the game calls.
using System;

namespace UnityEngine
{
  public struct Vector3
  {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 left => new Vector3(-1, 0, 0);
    public static Vector3 down => new Vector3(0, -1, 0);
    internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
    public float sqrMagnitude => x * x + y * y + z * z;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

    internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a - b).sqrMagnitude);
    public static float Angle(Vector3 from, Vector3 to)
    {
      double d = Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
      return d == 0 ? 0 : (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y + from.z * to.z) / d, -1, 1)) * 180 / Math.PI);
    }
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

    // A critically damped spring that reaches the target in about smoothTime seconds.
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
    {
      // No maxSpeed, no floor on smoothTime and no guard against passing the target: Unity's
      // SmoothDamp limits the speed, keeps smoothTime at least 0.0001 and stops at the target when
      // a step would overshoot it.
      float omega = 2 / smoothTime, step = omega * Time.deltaTime;
      float decay = 1 / (1 + step + 0.48f * step * step + 0.235f * step * step * step);
      Vector3 change = current - target;
      Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
      currentVelocity = (currentVelocity - temp * omega) * decay;
      return target + (change + temp) * decay;
    }

    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
  }

  public struct Vector2
  {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    public static float Angle(Vector2 from, Vector2 to) => Vector3.Angle(from, to);
    public static float Distance(Vector2 a, Vector2 b) => Vector3.Distance(a, b);
    public override string ToString() => $"({x:0.##}, {y:0.##})";
  }

  public struct Quaternion
  {
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
      double half = angle * Math.PI / 360, length = Math.Sqrt(axis.sqrMagnitude);
      float s = (float)(Math.Sin(half) / length);
      return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
    }

    // Unity's order: around z, then x, then y.
    public static Quaternion Euler(float x, float y, float z) =>
      AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
      a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
      a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
      a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
      a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
      Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
      return new Vector3(r.x, r.y, r.z);
    }

    public Vector3 eulerAngles
    {
      get
      {
        Vector3 f = this * Vector3.forward, u = this * new Vector3(0, 1, 0), r = this * new Vector3(1, 0, 0);
        return new Vector3(Degrees(Math.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(Math.Atan2(f.x, f.z)), Degrees(Math.Atan2(r.y, u.y)));
      }
    }

    static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);
  }

  public static class Mathf
  {
    public static float Abs(float f) => Math.Abs(f);
    public static float Round(float f) => (float)Math.Round(f);
    public static int FloorToInt(float f) => (int)Math.Floor(f);
    /// <summary>
    /// This uses a fixed absolute tolerance of 1e-6, while Unity's Approximately scales its
    /// tolerance with the larger of the two magnitudes, so large nearly equal values can compare
    /// differently.
    /// </summary>
    public static bool Approximately(float a, float b) => Math.Abs(a - b) < 1e-6f;
  }

  public struct Color
  {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

    public static Color black => new Color(0, 0, 0);
    public static Color white => new Color(1, 1, 1);
    public static Color gray => new Color(0.5f, 0.5f, 0.5f);
    public static Color yellow => new Color(1, 0.92f, 0.016f);
    public static Color cyan => new Color(0, 1, 1);
    public static Color red => new Color(1, 0, 0);
    public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
  }

  public struct Bounds
  {
    public Vector3 center, size;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
  }

  public struct Ray
  {
    public Vector3 origin, direction;
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
  }
}
