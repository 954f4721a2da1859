// Stand-in for the Unity engine (UnityEngine): value types, enums, Mathf, Random, Debug.
using System;

namespace UnityEngine {

public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
public enum SystemLanguage { Catalan = 4, English = 10, French = 14, Spanish = 34, Unknown = 42 }
public enum KeyCode { None = 0, Escape = 27 }
public enum iPhoneKeyboardType { Default = 0 }

public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public override string ToString () { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 back { get { return new Vector3(0, 0, -1); } }
	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public override string ToString () { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	public static Quaternion AngleAxis (float angle, Vector3 axis) {
		float len = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
		if (len == 0) return identity;
		float h = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h) / len;
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
	}
	public static Quaternion Euler (float x, float y, float z) {
		return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
	}
	public static Quaternion EulerRotation (float x, float y, float z) { return Euler(x * Mathf.Rad2Deg, y * Mathf.Rad2Deg, z * Mathf.Rad2Deg); }
	public static Quaternion operator * (Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
}

public struct Matrix4x4 {
	float[] m;
	/// <summary>
	/// A struct with no array reads as the identity matrix, so new Matrix4x4() is the identity
	/// here, unlike Unity, where the default matrix is all zeros.
	/// </summary>
	float this[int r, int c] { get { return m == null ? (r == c ? 1 : 0) : m[r * 4 + c]; } set { if (m == null) { m = new float[16]; m[0] = m[5] = m[10] = m[15] = 1; } m[r * 4 + c] = value; } }
	public static Matrix4x4 identity { get { return new Matrix4x4(); } }
	public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) {
		Matrix4x4 r = new Matrix4x4();
		float x = q.x, y = q.y, z = q.z, w = q.w;
		r[0, 0] = (1 - 2 * (y * y + z * z)) * s.x; r[0, 1] = 2 * (x * y - z * w) * s.y; r[0, 2] = 2 * (x * z + y * w) * s.z; r[0, 3] = pos.x;
		r[1, 0] = 2 * (x * y + z * w) * s.x; r[1, 1] = (1 - 2 * (x * x + z * z)) * s.y; r[1, 2] = 2 * (y * z - x * w) * s.z; r[1, 3] = pos.y;
		r[2, 0] = 2 * (x * z - y * w) * s.x; r[2, 1] = 2 * (y * z + x * w) * s.y; r[2, 2] = (1 - 2 * (x * x + y * y)) * s.z; r[2, 3] = pos.z;
		return r;
	}
	public static Matrix4x4 operator * (Matrix4x4 a, Matrix4x4 b) {
		Matrix4x4 r = new Matrix4x4();
		for (int i = 0; i < 4; i++)
			for (int j = 0; j < 4; j++) {
				float v = 0;
				for (int k = 0; k < 4; k++) v += a[i, k] * b[k, j];
				r[i, j] = v;
			}
		return r;
	}
	public Vector3 MultiplyPoint3x4 (Vector3 p) {
		return new Vector3(this[0, 0] * p.x + this[0, 1] * p.y + this[0, 2] * p.z + this[0, 3],
			this[1, 0] * p.x + this[1, 1] * p.y + this[1, 2] * p.z + this[1, 3],
			this[2, 0] * p.x + this[2, 1] * p.y + this[2, 2] * p.z + this[2, 3]);
	}
}

public struct Color {
	public float r, g, b, a;
	public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; this.a = 1; }
	public static Color black { get { return new Color(0, 0, 0, 1); } }
	public static Color white { get { return new Color(1, 1, 1, 1); } }
	public static Color red { get { return new Color(1, 0, 0, 1); } }
	public static Color green { get { return new Color(0, 1, 0, 1); } }
	public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
	public static Color cyan { get { return new Color(0, 1, 1, 1); } }
	public override string ToString () { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
}

public struct Rect {
	float m_x, m_y, m_w, m_h;
	public Rect (float x, float y, float width, float height) { m_x = x; m_y = y; m_w = width; m_h = height; }
	public float x { get { return m_x; } set { m_x = value; } }
	public float y { get { return m_y; } set { m_y = value; } }
	public float width { get { return m_w; } set { m_w = value; } }
	public float height { get { return m_h; } set { m_h = value; } }
	public float xMin { get { return m_x; } set { float xm = xMax; m_x = value; m_w = xm - m_x; } }
	public float yMin { get { return m_y; } set { float ym = yMax; m_y = value; m_h = ym - m_y; } }
	public float xMax { get { return m_x + m_w; } set { m_w = value - m_x; } }
	public float yMax { get { return m_y + m_h; } set { m_h = value - m_y; } }
	public Vector2 center { get { return new Vector2(m_x + m_w / 2, m_y + m_h / 2); } }
	public bool Contains (Vector2 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
	public bool Contains (Vector3 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
	public override string ToString () { return "(x:" + m_x.ToString("F2") + ", y:" + m_y.ToString("F2") + ", width:" + m_w.ToString("F2") + ", height:" + m_h.ToString("F2") + ")"; }
}

public class RectOffset {
	public int left, right, top, bottom;
}

public static class Mathf {
	public const float PI = (float)Math.PI;
	public const float Deg2Rad = PI / 180f;
	public const float Rad2Deg = 180f / PI;
	public static float Floor (float f) { return (float)Math.Floor(f); }
	public static float Ceil (float f) { return (float)Math.Ceiling(f); }
	public static float Round (float f) { return (float)Math.Round(f); }
	public static float Abs (float f) { return Math.Abs(f); }
	public static int Abs (int v) { return Math.Abs(v); }
	public static float Sin (float f) { return (float)Math.Sin(f); }
	public static float Cos (float f) { return (float)Math.Cos(f); }
	public static float Max (float a, float b) { return a > b ? a : b; }
	public static int Max (int a, int b) { return a > b ? a : b; }
	public static float Min (float a, float b) { return a < b ? a : b; }
	public static int Min (int a, int b) { return a < b ? a : b; }
	public static int Clamp (int value, int min, int max) { return value < min ? min : value > max ? max : value; }
	public static float Lerp (float a, float b, float t) { t = t < 0 ? 0 : t > 1 ? 1 : t; return a + (b - a) * t; }
}

public static class Random {
	internal static System.Random rnd = new System.Random();
	/// <summary>
	/// This never returns 1, since NextDouble stays below 1, unlike Unity, where value can be 1.
	/// </summary>
	public static float value { get { return (float)rnd.NextDouble(); } }
	public static int Range (int min, int max) { return max <= min ? min : rnd.Next(min, max); }
	/// <summary>
	/// The result never reaches max, unlike Unity's float Range, which can return max.
	/// </summary>
	public static float Range (float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
}

public static class Debug {
	/// <summary>
	/// Messages go to standard error, not to a Unity console.
	/// </summary>
	public static void Log (object message) { Console.Error.WriteLine(message); }
}

}
