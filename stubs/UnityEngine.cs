// Stand-in for the Unity engine (UnityEngine): its objects, components and player loop, with only the
// members that the game's scripts, the example and the tests call. It draws and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		static bool Alive (Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		// As in Unity, a destroyed object tests false and equals null.
		public static implicit operator bool (Object o)
		{
			return Alive (o);
		}

		public static bool operator == (Object a, Object b)
		{
			return Alive (a) ? (object)a == (object)b : !Alive (b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return base.Equals (o);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static void Destroy (Object o)
		{
			Engine.destroyed.Add (o);
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any string may be set as a tag in this stub, whereas Unity throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public string name, tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		// The object's own components and those of its active descendants, depth first.
		public T[] GetComponentsInChildren<T> () where T : Component
		{
			return components.OfType<T> ().Concat (transform.children.Where (c => c.gameObject.activeSelf)
				.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }

		public T[] GetComponentsInChildren<T> () where T : Component
		{
			return gameObject.GetComponentsInChildren<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// In this stub a coroutine keeps running after its object is deactivated or destroyed,
		/// except across a scene load. Unity stops it in both cases.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (routine);
		}
	}

	// Positions, rotations and scales are world values; a parent only places the object in the hierarchy.
	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public int GetChildCount ()
		{
			return children.Count;
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void Rotate (float x, float y, float z)
		{
			rotation = rotation * Quaternion.Euler (x, y, z);
		}

		public void LookAt (Transform target)
		{
			rotation = Quaternion.LookRotation (target.position - position);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Animation : Behaviour
	{
		public string playing;

		public void Play (string clip)
		{
			playing = clip;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName)
		{
		}
	}

	public struct Color
	{
		public static Color magenta, cyan;
	}

	public enum KeyCode { Escape }

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Time
	{
		public static float deltaTime, timeScale = 1f;
	}

	public static class Input
	{
		internal static KeyCode? down;

		public static bool GetKeyDown (KeyCode key)
		{
			return down == key;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void DrawLine (Vector3 start, Vector3 end, Color color)
		{
		}
	}

	public static class Handheld
	{
		public static void Vibrate ()
		{
			Console.WriteLine ("Vibrate");
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		/// <summary>
		/// The platform is fixed at Android here. In Unity it reports the platform the player runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static void LoadLevel (int index)
		{
			Engine.nextLevel = index;
		}

		public static void LoadLevel (string name)
		{
			// A scene name that is not registered gives index -1, which silently loads nothing in
			// this stub. Unity reports an error for it.
			LoadLevel (Array.FindIndex (Engine.scenes, s => s.name == name));
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL " + url);
		}

		public static void Quit ()
		{
			Engine.quitting = true;
		}
	}

	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int> ();
		static string file;

		// Called by the host: the file that Save writes, read now; null keeps them in memory only.
		public static void Open (string path)
		{
			file = path;
			values.Clear ();
			if (path != null && File.Exists (path)) {
				foreach (string line in File.ReadAllLines (path)) {
					string[] pair = line.Split ('=');
					values [pair [0]] = int.Parse (pair [1]);
				}
			}
		}

		public static int GetInt (string key)
		{
			int value;
			values.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static void Save ()
		{
			if (file != null)
				File.WriteAllLines (file, values.Select (v => v.Key + "=" + v.Value));
		}
	}

	/// <summary>
	/// The player loop, driven by the host one frame at a time, and the host's hand: key presses,
	/// contacts between objects, and the app going to the background, coming back and quitting.
	/// </summary>
	public static class Engine
	{
		public static (string name, Action build)[] scenes;
		public static bool quitting;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> destroyed = new List<Object> ();
		internal static int nextLevel = -1;
		static KeyCode? pressed;
		static readonly List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>> ();

		public static IEnumerable<GameObject> Objects { get { return objects; } }
		public static bool loading { get { return nextLevel >= 0; } }

		public static void Press (KeyCode key)
		{
			pressed = key;
		}

		public static void Frame (float seconds)
		{
			if (nextLevel >= 0) {
				foreach (GameObject o in objects)
					o.destroyed = true;
				objects.Clear ();
				routines.Clear ();
				Application.loadedLevel = nextLevel;
				nextLevel = -1;
				scenes [Application.loadedLevel].build ();
			}
			Input.down = pressed;
			pressed = null;
			Time.deltaTime = seconds * Time.timeScale;
			foreach (MonoBehaviour b in Running ().Where (b => !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
			foreach (MonoBehaviour b in Running ().Where (b => b.started))
				Send (b, "Update");
			foreach (var routine in routines.ToArray ()) {
				routines.Remove (routine);
				if (routine.Value > Time.deltaTime)
					routines.Add (new KeyValuePair<IEnumerator, float> (routine.Key, routine.Value - Time.deltaTime));
				else
					Resume (routine.Key);
			}
			foreach (MonoBehaviour b in Running ().Where (b => b.started))
				Send (b, "LateUpdate");
			foreach (Object o in destroyed) {
				o.destroyed = true;
				if (o is Component c)
					c.gameObject.components.Remove (c);
				else
					objects.Remove ((GameObject)o);
			}
			destroyed.Clear ();
			Input.down = null;
		}

		// Runs a coroutine to its next yield; a WaitForSeconds holds it for that much scaled time.
		internal static void Resume (IEnumerator routine)
		{
			try {
				if (routine.MoveNext ()) {
					WaitForSeconds wait = routine.Current as WaitForSeconds;
					routines.Add (new KeyValuePair<IEnumerator, float> (routine, wait == null ? 0 : wait.seconds));
				}
			} catch (Exception e) {
				Console.WriteLine (e);
			}
		}

		// Two objects touch or part: triggers where either collider is one, else a collision.
		public static void Contact (GameObject a, GameObject b, bool touch)
		{
			// Unlike Unity, this needs a collider on both objects but no Rigidbody on either.
			// Parting without a trigger sends nothing, where Unity would send OnCollisionExit.
			bool trigger = a.collider.isTrigger || b.collider.isTrigger;
			foreach (var pair in new[] { (a, b), (b, a) }) {
				foreach (MonoBehaviour script in pair.Item1.components.OfType<MonoBehaviour> ().ToArray ()) {
					if (trigger)
						Send (script, touch ? "OnTriggerEnter" : "OnTriggerExit", pair.Item2.collider);
					else if (touch)
						Send (script, "OnCollisionEnter", new Collision { gameObject = pair.Item2 });
				}
			}
		}

		public static void Broadcast (string message, params object[] args)
		{
			foreach (MonoBehaviour script in objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ())
				Send (script, message, args);
		}

		static MonoBehaviour[] Running ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ())
				.Where (b => b.enabled && !b.destroyed).ToArray ();
		}

		static void Send (MonoBehaviour script, string message, params object[] args)
		{
			MethodInfo method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			try {
				method.Invoke (script, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
		}
	}
}
