// A plain stand-in for the Unity engine's vectors, rotations and other small values.
using System;

namespace UnityEngine;

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public override string ToString() { return $"({x:0.###}, {y:0.###})"; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public override string ToString() { return $"({x:0.###}, {y:0.###}, {z:0.###})"; }
}

// Stands in as a turn about z alone, the one axis that this 2D game turns things about.
public struct Quaternion {
	float angle;
	public static Quaternion identity { get { return new Quaternion(); } }
	public static Quaternion Euler(Vector3 euler) { return new Quaternion { angle = euler.z }; }
	public Vector3 eulerAngles { get { return new Vector3(0, 0, (angle % 360 + 360) % 360); } }

	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
		return new Quaternion { angle = a.angle + (b.angle - a.angle) * Math.Clamp(t, 0, 1) };
	}

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		double r = q.angle * Math.PI / 180;
		return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
	}
}

public struct Rect {
	public float x, y;
	/// <summary>
	/// Width and height are dropped here, while Unity's Rect keeps both as fields.
	/// </summary>
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public override string ToString() { return $"RGBA({r}, {g}, {b}, {a})"; }
}

public struct Bounds {
	public Vector3 center, size;
}
