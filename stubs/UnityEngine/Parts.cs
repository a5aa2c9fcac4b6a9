// A plain stand-in for the Unity engine's physics, renderer, resources and input. No gravity,
// movement or contact detection; drawing writes a line to the console.
using System;
using static System.Buffers.Binary.BinaryPrimitives;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public enum ForceMode { Force, Impulse }

public class Rigidbody : Component {
	public float mass = 1;
	public Vector3 velocity, angularVelocity;

	// A force acts over the current frame; an impulse at once.
	public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
		velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
	}

	public void AddTorque(Vector3 torque) { angularVelocity += torque / mass * Time.deltaTime; }

	// Falls linearly to nothing at the radius; upwardsModifier lowers the point it pushes from.
	public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) {
		Vector3 away = transform.position - explosionPosition;
		float share = 1 - away.magnitude / explosionRadius;
		away.y += upwardsModifier;
		if(share > 0 && away.magnitude > 0) AddForce(away / away.magnitude * explosionForce * share);
	}
}

public class Collider : Component { }

public class Collision {
	public Rigidbody rigidbody;
	public Vector3 impactForceSum;
}

public static class Physics {
	/// <summary>
	/// Only each collider's object position is tested against the radius, unlike Unity, which tests
	/// the collider's volume.
	/// </summary>
	public static Collider[] OverlapSphere(Vector3 position, float radius) {
		return Engine.objects.SelectMany(go => go.components).OfType<Collider>()
			.Where(c => (c.transform.position - position).magnitude <= radius).ToArray();
	}
}

public class Camera : Component {
	public float orthographicSize = 5;
	public static Camera mainCamera { get { return Object.FindObjectOfType(typeof(Camera)) as Camera; } }
}

public class ExecuteInEditMode : Attribute { }

public class Mesh : Object {
	public Vector3[] vertices;
	public Vector2[] uv;
	public int[] triangles;
	public Bounds bounds;

	public void RecalculateBounds() {
		Vector3 min = vertices[0], max = min;
		foreach(Vector3 v in vertices)
		{
			min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
			max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
		}
		bounds = new Bounds { center = (min + max) / 2, size = max - min };
	}

	/// <summary>
	/// Unity fills the mesh's normals from its triangles here; this stub does nothing.
	/// </summary>
	public void RecalculateNormals() { }
	public void Optimize() { }
}

public class MeshFilter : Component {
	public Mesh mesh;
	/// <summary>
	/// In Unity, reading mesh first makes a copy for this object and leaves sharedMesh as the
	/// original; here both are the same mesh.
	/// </summary>
	public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
}

public class MeshRenderer : Component {
	public Material material;
	public Material sharedMaterial { get { return material; } set { material = value; } }
}

public class Shader : Object {
	/// <summary>
	/// Unity gives null for a shader it can't find; this stub makes one for any name.
	/// </summary>
	public static Shader Find(string name) { return new Shader { name = name }; }
}

public class Texture2D : Object {
	public int width, height;
}

public class Material : Object {
	public Shader shader;
	public Texture2D mainTexture;
	public Material(Shader shader) { this.shader = shader; }
}

public static class Resources {
	public static Object Load(string path) {
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
		if(File.Exists(file + ".png"))
		{
			byte[] png = File.ReadAllBytes(file + ".png");
			// The size stands in the PNG header.
			return new Texture2D { name = path, width = ReadInt32BigEndian(png.AsSpan(16)), height = ReadInt32BigEndian(png.AsSpan(20)) };
		}
		return File.Exists(file + ".mat") ? new Material(null) { name = path } : null;
	}
}

public enum KeyCode { UpArrow, DownArrow }

public static class Input {
	// Stand-in only: what the host's part holds down, by name.
	public static HashSet<string> held = new HashSet<string>();
	public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
	public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
}

public static class Time {
	public static float deltaTime;
}

public static class Application {
	// The host's part builds each level's scene; LoadLevel only records it.
	public static int levelCount = 1, loadedLevel;
	public static void LoadLevel(int index) { loadedLevel = index; }
}

public static class GUI {
	public static void Label(Rect position, string text) { Console.WriteLine($"GUI.Label at ({position.x}, {position.y}): {text}"); }
}

public static class Gizmos {
	public static Color color;
	public static void DrawCube(Vector3 center, Vector3 size) { Console.WriteLine($"Gizmos.DrawCube {center} size {size} {color}"); }
}
