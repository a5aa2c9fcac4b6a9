// A plain stand-in for the Unity engine: objects, messages, coroutines and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static System.Reflection.BindingFlags;

namespace UnityEngine;

public class Object {
	public string name;
	internal bool destroyed;

	// As in Unity, a destroyed object compares equal to null.
	public static bool operator ==(Object a, Object b) {
		return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
	}

	public static bool operator !=(Object a, Object b) { return !(a == b); }

	/// <summary>
	/// Unity destroys at the end of the current frame; here the flag is set at once, so the object
	/// compares equal to null straight after this call.
	/// </summary>
	public static void Destroy(Object obj) {
		obj.destroyed = true;
		if(!(obj is GameObject go)) return;
		Engine.objects.Remove(go);
		foreach(Component c in go.components) c.destroyed = true;
	}

	/// <summary>
	/// Unlike Unity, the clone is put in play even when the original was set inactive, and its
	/// components are copied field by field, so they share any arrays or objects the originals
	/// hold.
	/// </summary>
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject go = (GameObject)original, copy = new GameObject(go.name + "(Clone)");
		copy.tag = go.tag;
		copy.components.Clear();
		foreach(Component c in go.components)
		{
			Component k = (Component)c.MemberwiseClone();
			k.gameObject = copy;
			k.started = false;
			copy.components.Add(k);
		}
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}

	public static Object FindObjectOfType(Type type) {
		return Engine.objects.SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	internal List<Component> components = new List<Component>();

	public GameObject(string name, params Type[] components) {
		this.name = name;
		AddComponent(typeof(Transform));
		foreach(Type t in components) AddComponent(t);
		Engine.objects.Add(this);
	}

	public Transform transform { get { return GetComponent<Transform>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

	public T GetComponent<T>() where T : Component { return components.Find(c => c is T) as T; }
	public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
	public T AddComponent<T>() where T : Component { return AddComponent(typeof(T)) as T; }
	public Component AddComponent(string type) { return AddComponent(Type.GetType("UnityEngine." + type)); }

	Component AddComponent(Type type) {
		Component c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public void SendMessage(string methodName, object value) {
		foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Send(methodName, value);
	}

	// A prefab is kept out of play: no messages, and no find sees it.
	public void SetActive(bool value) {
		Engine.objects.Remove(this);
		if(value) Engine.objects.Add(this);
	}
}

public class Component : Object {
	public GameObject gameObject;
	internal bool started;
	public Transform transform { get { return gameObject.transform; } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
}

public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;
}

public class MonoBehaviour : Component {
	// Finds a message by name whatever its access, a base class's private one too.
	internal void Send(string methodName, object value = null) {
		for(Type t = GetType(); t != typeof(MonoBehaviour) && !destroyed; t = t.BaseType)
		{
			var m = t.GetMethod(methodName, Instance | Public | NonPublic | DeclaredOnly);
			if(m == null) continue;
			if(m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine) StartCoroutine(routine);
			return;
		}
	}

	public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }
}

public class WaitForSeconds {
	public float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

// Stand-in only: the host's part steps frames and draws through it.
public static class Engine {
	// The objects in play.
	public static List<GameObject> objects = new List<GameObject>();
	static List<(MonoBehaviour owner, IEnumerator it, float at)> routines = new();
	static float clock;

	static List<MonoBehaviour> Behaviours() { return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList(); }

	// Runs the routine up to its next yield, unless its object is gone.
	internal static void Run(MonoBehaviour owner, IEnumerator it) {
		if(owner.destroyed || !it.MoveNext()) return;
		WaitForSeconds wait = it.Current as WaitForSeconds;
		routines.Add((owner, it, clock + (wait == null ? 0 : wait.seconds)));
	}

	public static void Step(float deltaTime) {
		Time.deltaTime = deltaTime;
		clock += deltaTime;
		List<MonoBehaviour> fresh = Behaviours().FindAll(b => !b.started);
		fresh.ForEach(b => b.started = true);
		// Awake waits for the next step here, while Unity calls it as soon as an object is created
		// or cloned.
		fresh.ForEach(b => b.Send("Awake"));
		fresh.ForEach(b => b.Send("Start"));
		Behaviours().FindAll(b => b.started).ForEach(b => b.Send("Update"));
		foreach(var r in routines.ToArray())
		{
			if(clock < r.at) continue;
			routines.Remove(r);
			Run(r.owner, r.it);
		}
	}

	public static void Draw() {
		Behaviours().ForEach(b => { b.Send("OnGUI"); b.Send("OnDrawGizmos"); });
	}
}
