// A plain stand-in for the Unity engine: only what src/ calls, and a frame loop that runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
	{
		var o = (GameObject)original;
		// Components are copied shallowly with MemberwiseClone, so fields that point at other
		// objects still point at the original's targets, whereas Unity remaps references that lie
		// inside the cloned object.
		var g = new GameObject (o.name, o.components.Select (c => (Component)c.MemberwiseClone ()).ToArray ());
		(g.transform.position, g.transform.rotation) = (position, rotation);
		return g;
	}

	/// <summary>
	/// Only a GameObject is removed, and at once; a component passed here is ignored, while Unity
	/// also destroys components and puts destruction off until after the current frame's updates.
	/// </summary>
	public static void Destroy (Object obj) => Application.live.Remove (obj as GameObject);
}

public class GameObject : Object
{
	public string name;
	internal List<Component> components;

	public GameObject (string name, params Component[] components)
	{
		this.name = name;
		this.components = (components.OfType<Transform> ().Any () ? components : components.Prepend (new Transform ())).ToList ();
		this.components.ForEach (c => c.gameObject = this);
		Application.live.Add (this);
	}

	public Transform transform => GetComponent<Transform> ();

	public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

	public static GameObject Find (string name) => Application.live.Find (g => g.name == name);
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;

	public T GetComponent<T> () => gameObject.GetComponent<T> ();
}

public class MonoBehaviour : Component
{
	internal bool started;

	internal object Send (string message, object arg = null)
	{
		var m = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		return m?.Invoke (this, m.GetParameters ().Length > 0 ? new[] { arg } : null);
	}

	public void StartCoroutine (string methodName)
	{
		var routine = (IEnumerator)Send (methodName);
		if (routine.MoveNext ()) {
			Application.routines.Add (routine);
		}
	}
}

public class Transform : Component
{
	public Vector3 position, localPosition;
	public Quaternion rotation = Quaternion.identity;

	static float Degrees (float radians) => (radians / Quaternion.radian + 360) % 360;

	public Vector3 eulerAngles {
		get {
			var m = N.Matrix4x4.CreateFromQuaternion (rotation.q);
			return new (Degrees (MathF.Asin (Math.Clamp (-m.M32, -1, 1))), Degrees (MathF.Atan2 (m.M31, m.M33)), Degrees (MathF.Atan2 (m.M12, m.M22)));
		}
	}

	public void Translate (float x, float y, float z) => position = position.n + N.Vector3.Transform (new (x, y, z), rotation.q);

	public void Rotate (float x, float y, float z) => rotation.q *= Quaternion.Euler (x, y, z).q;
}

public class RectTransform : Transform
{
	public Vector2 anchoredPosition;
}

// A box of this size; every collider is a trigger.
public class Collider : Component
{
	public Vector3 size;

	internal bool Overlaps (Collider other) => N.Vector3.LessThanAll (N.Vector3.Abs (transform.position.n - other.transform.position.n) * 2, size.n + other.size.n);
}

public class AudioSource : Component
{
	public static List<string> played = new ();

	public void Play () => played.Add (gameObject.name);
}

public class ParticleSystem : Component
{
	public float startSpeed;
}

public struct Vector2 (float x, float y)
{
	public float x = x, y = y;
}

public struct Vector3 (float x, float y, float z)
{
	public float x = x, y = y, z = z;

	public static Vector3 zero => default;

	internal N.Vector3 n => new (x, y, z);

	public static implicit operator Vector3 (N.Vector3 v) => new (v.X, v.Y, v.Z);

	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => N.Vector3.Lerp (a.n, b.n, Math.Clamp (t, 0, 1));

	public static Vector3 operator + (Vector3 a, Vector3 b) => a.n + b.n;

	public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion
{
	internal const float radian = MathF.PI / 180;
	internal N.Quaternion q;

	public static Quaternion identity => new () { q = N.Quaternion.Identity };

	public static Quaternion Euler (float x, float y, float z) => new () { q = N.Quaternion.CreateFromYawPitchRoll (y * radian, x * radian, z * radian) };
}

public record struct Rect (float x, float y, float width, float height);

public enum KeyCode { Escape }

public class WaitForSeconds (float seconds)
{
	internal float until = Time.time + seconds;
}

public static class Mathf
{
	public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);
}

public static class Random
{
	public static int Range (int min, int max) => System.Random.Shared.Next (min, max);
}

public static class Time
{
	/// <summary>
	/// Every frame lasts a fixed 0.02 s, unlike Unity, which measures each frame's time.
	/// </summary>
	public static float deltaTime = 0.02f, time;
}

public static class Input
{
	public static Vector3 acceleration;
	public static int touchCount;
	public static KeyCode? down;

	public static bool GetKeyDown (KeyCode key) => down == key;
}

public static class GUI
{
	public static List<string> labels = new ();

	public static void Label (Rect position, string text) => labels.Add (text);
}

public static class PlayerPrefs
{
	/// <summary>
	/// Each key is stored as a file of that name in the working directory, so values outlast a run
	/// and carry from test to test, unlike Unity's own preference store.
	/// </summary>
	public static int GetInt (string key, int defaultValue) => File.Exists (key) ? int.Parse (File.ReadAllText (key)) : defaultValue;

	public static void SetInt (string key, int value) => File.WriteAllText (key, value.ToString ());
}

public static class Application
{
	public static Action[] levels;
	public static bool quit;
	public static List<GameObject> live = new ();
	internal static List<IEnumerator> routines = new ();
	static HashSet<(Collider, Collider)> touching = new ();
	static int next = -1;

	public static void LoadLevel (int index) => next = index;

	public static void Quit () => quit = true;

	static void Send (string message, bool started = true)
	{
		foreach (var script in live.SelectMany (g => g.components).OfType<MonoBehaviour> ().Where (s => s.started == started).ToList ()) {
			script.started = true;
			script.Send (message);
		}
	}

	static void Tell (IEnumerable<(Collider, Collider)> pairs, string message)
	{
		foreach (var (a, b) in pairs) {
			foreach (var script in a.gameObject.components.OfType<MonoBehaviour> ()) {
				script.Send (message, b);
			}
		}
	}

	// One physics step and one frame; true when a scene was loaded at its end.
	public static bool Frame ()
	{
		Send ("Start", false);
		Send ("FixedUpdate");
		var colliders = live.SelectMany (g => g.components).OfType<Collider> ().ToList ();
		var now = colliders.SelectMany (a => colliders.Where (b => b != a && a.Overlaps (b)).Select (b => (a, b))).ToHashSet ();
		Tell (now.Except (touching), "OnTriggerEnter");
		Tell (touching.Except (now), "OnTriggerExit");
		touching = now;
		Send ("Update");
		routines.RemoveAll (r => !(r.Current is WaitForSeconds wait && wait.until > Time.time) && !r.MoveNext ());
		GUI.labels.Clear ();
		Send ("OnGUI");
		Time.time += Time.deltaTime;
		if (next < 0) {
			return false;
		}
		live.Clear ();
		routines.Clear ();
		touching.Clear ();
		levels[next] ();
		next = -1;
		return true;
	}
}
