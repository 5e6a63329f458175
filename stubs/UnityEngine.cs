// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement and the
// social platform API): a plain engine that runs the game's scripts on .NET, with only the members
// that src/, the start and the tests call. Engine is the stand-in's own: the frame step, and the
// hooks through which the start does the engine's part (prefabs, resources, touches).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>
	/// The frame loop and the scene: Start, physics, Update, coroutines, then the destroys that are due.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// The file that PlayerPrefs keeps its values in; the setting PLAYER_PREFS names another.
		/// </summary>
		public static string prefsFile = Environment.GetEnvironmentVariable ("PLAYER_PREFS") ?? "PlayerPrefs.txt";

		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static Dictionary<GameObject, double> destroys = new Dictionary<GameObject, double> ();
		internal static Dictionary<string, Object[]> resources = new Dictionary<string, Object[]> ();
		internal static List<Touch> nextTouches = new List<Touch> ();
		internal static Touch[] touches = new Touch[0];
		internal static int frame;
		static HashSet<Tuple<CircleCollider2D, CircleCollider2D>> overlaps = new HashSet<Tuple<CircleCollider2D, CircleCollider2D>> ();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo> ();

		/// <summary>
		/// Empties the scene, the resources and the clock, so that a scene can be built anew.
		/// </summary>
		public static void Clear()
		{
			scene.Clear ();
			coroutines.Clear ();
			destroys.Clear ();
			resources.Clear ();
			nextTouches.Clear ();
			overlaps.Clear ();
			frame = 0;
			Time.now = 0;
			AudioListener.pause = false;
			PlayerPrefs.loadedFrom = null;
		}

		/// <summary>
		/// A template object in no scene: never found nor updated, copied by Object.Instantiate.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			return new GameObject (name, false);
		}

		/// <summary>
		/// What Resources.Load and LoadAll give for that path.
		/// </summary>
		public static void Register(string path, params Object[] assets)
		{
			resources [path] = assets;
		}

		/// <summary>
		/// A touch that begins at that pixel in the next frame, and lasts that frame.
		/// </summary>
		public static void Touch(Vector2 position)
		{
			nextTouches.Add (new Touch { phase = TouchPhase.Began, position = position });
		}

		public static void Step(float deltaTime)
		{
			frame++;
			Time.now += deltaTime;
			touches = nextTouches.ToArray ();
			nextTouches.Clear ();

			List<MonoBehaviour> behaviours = scene.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (!behaviour.started && behaviour.gameObject.activeInHierarchy) {
					behaviour.started = true;
					Call (behaviour, "Start", null);
				}
			}

			Simulate (deltaTime);

			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.started && behaviour.gameObject.activeInHierarchy) {
					Call (behaviour, "Update", null);
				}
			}

			foreach (Coroutine coroutine in coroutines.ToArray ()) {
				if (coroutine.owner.gameObject.destroyed) {
					coroutine.done = true;
				}
				else if (coroutine.frame < frame && Time.now >= coroutine.resumeAt - 1e-6) {
					coroutine.Next ();
				}
			}
			coroutines.RemoveAll (c => c.done);

			foreach (KeyValuePair<GameObject, double> destroy in destroys.ToArray ()) {
				if (Time.now >= destroy.Value - 1e-6) {
					destroys.Remove (destroy.Key);
					Remove (destroy.Key);
				}
			}
			touches = new Touch[0];
		}

		// Rigidbody2D velocity and gravity move their objects; colliders that come to overlap are told once.
		static void Simulate(float deltaTime)
		{
			List<GameObject> active = scene.Where (o => o.activeInHierarchy).ToList ();
			foreach (Rigidbody2D body in active.Select (o => o.GetComponent<Rigidbody2D> ()).Where (b => b != null)) {
				body.velocity.y += -9.81f * body.gravityScale * deltaTime;
				body.transform.position += (Vector3)body.velocity * deltaTime;
			}
			List<CircleCollider2D> colliders = active.Select (o => o.GetComponent<CircleCollider2D> ()).Where (c => c != null).ToList ();
			HashSet<Tuple<CircleCollider2D, CircleCollider2D>> now = new HashSet<Tuple<CircleCollider2D, CircleCollider2D>> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Vector2 a = colliders [i].center, b = colliders [j].center;
					float dx = a.x - b.x, dy = a.y - b.y, reach = colliders [i].radius + colliders [j].radius;
					if (dx * dx + dy * dy < reach * reach) {
						now.Add (Tuple.Create (colliders [i], colliders [j]));
					}
				}
			}
			foreach (Tuple<CircleCollider2D, CircleCollider2D> pair in now.Where (p => !overlaps.Contains (p)).ToList ()) {
				pair.Item1.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D (), SendMessageOptions.DontRequireReceiver);
				pair.Item2.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D (), SendMessageOptions.DontRequireReceiver);
			}
			overlaps = now;
		}

		static void Remove(GameObject gameObject)
		{
			gameObject.destroyed = true;
			scene.Remove (gameObject);
			foreach (Transform child in gameObject.transform.children) {
				Remove (child.gameObject);
			}
		}

		/// <summary>
		/// Calls the method of that name as the engine does: private ones and those of base classes too.
		/// With a value, a method that takes no parameter is called without it. Null when there is none.
		/// </summary>
		internal static object Call(MonoBehaviour target, string name, object value)
		{
			Tuple<Type, string> key = Tuple.Create (target.GetType (), name);
			MethodInfo method;
			if (!methods.TryGetValue (key, out method)) {
				for (Type type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType) {
					method = type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (m => m.Name == name && m.GetParameters ().Length <= 1);
				}
				methods [key] = method;
			}
			if (method == null) {
				return null;
			}
			object[] arguments = method.GetParameters ().Length == 0 ? null : new object[] { value };
			return method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}
	}

	public static class Time
	{
		internal static double now;

		public static float time { get { return (float)now; } }
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Puts a copy of the original's object, with all its components and their field values, into the scene.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			copy.components.Clear ();
			foreach (Component component in source.components) {
				Component clone = (Component)component.MemberwiseClone ();
				clone.gameObject = copy;
				MonoBehaviour behaviour = clone as MonoBehaviour;
				if (behaviour != null) {
					behaviour.started = false;
				}
				copy.components.Add (clone);
			}
			copy.transform = copy.GetComponent<Transform> ();
			copy.transform.children = new List<Transform> ();
			copy.transform.parent = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (original is GameObject) {
				return copy as T;
			}
			return copy.components [source.components.IndexOf (original as Component)] as T;
		}

		/// <summary>
		/// Takes the object out of the scene at the end of the frame, or once t seconds of game time have passed.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			GameObject gameObject = (GameObject)obj;
			double due;
			if (!Engine.destroys.TryGetValue (gameObject, out due) || Time.now + t < due) {
				Engine.destroys [gameObject] = Time.now + t;
			}
		}
	}

	public enum SendMessageOptions
	{
		DontRequireReceiver = 1
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; internal set; }
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject(string name) : this (name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			if (inScene) {
				Engine.scene.Add (this);
			}
		}

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T> () ?? transform.children.Select (c => c.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		/// <summary>
		/// Calls that method on the object's behaviours, with the value where the method takes one.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Call (behaviour, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.scene.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentInChildren<T> ();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent { get; internal set; }
		internal List<Transform> children = new List<Transform> ();

		public Transform GetChild(int index)
		{
			return children [index];
		}

		public void SetParent(Transform parent)
		{
			this.parent = parent;
			parent.children.Add (this);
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
		/// Runs the routine at once up to its first yield; the frame step goes on with it from there.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			coroutine.Next ();
			if (!coroutine.done) {
				Engine.coroutines.Add (coroutine);
			}
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine ((IEnumerator)Engine.Call (this, methodName, null));
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double resumeAt;
		internal bool done;

		// `yield return null` goes on next frame, WaitForSeconds once that much game time has passed.
		internal void Next()
		{
			if (!routine.MoveNext ()) {
				done = true;
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			frame = Engine.frame;
			resumeAt = Time.now + (wait == null ? 0 : wait.seconds);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
	}

	public class Collider2D : Component
	{
		public Vector2 offset;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal Vector2 center { get { return new Vector2 (transform.position.x + offset.x, transform.position.y + offset.y); } }
	}

	public class Collision2D
	{
	}

	public struct RaycastHit2D
	{
		public Transform transform;
		public Vector2 point;

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.transform != null;
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// With a zero direction, as the game casts it: the collider under the point.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			foreach (CircleCollider2D collider in Engine.scene.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<CircleCollider2D> ()).Where (c => c != null)) {
				float dx = origin.x - collider.center.x, dy = origin.y - collider.center.y;
				if (dx * dx + dy * dy <= collider.radius * collider.radius) {
					return new RaycastHit2D { transform = collider.transform, point = origin };
				}
			}
			return new RaycastHit2D ();
		}
	}

	/// <summary>
	/// An orthographic camera looking along z, over a screen of pixelWidth by pixelHeight pixels.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public int pixelWidth = 540;
		public int pixelHeight = 960;

		/// <summary>
		/// The active camera tagged "MainCamera".
		/// </summary>
		public static Camera main { get { return GameObject.FindGameObjectsWithTag ("MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null); } }

		float halfWidth { get { return orthographicSize * pixelWidth / pixelHeight; } }

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3 (eye.x + (position.x - 0.5f) * 2 * halfWidth, eye.y + (position.y - 0.5f) * 2 * orthographicSize, eye.z + position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint (new Vector3 (position.x / pixelWidth, position.y / pixelHeight, position.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3 (((position.x - eye.x) / (2 * halfWidth) + 0.5f) * pixelWidth, ((position.y - eye.y) / (2 * orthographicSize) + 0.5f) * pixelHeight, position.z - eye.z);
		}
	}

	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// The touches that the start passed on, for one frame.
	/// </summary>
	public static class Input
	{
		public static int touchCount { get { return Engine.touches.Length; } }

		public static Touch[] touches { get { return Engine.touches; } }
	}

	/// <summary>
	/// Values kept in the file that Engine.prefsFile names, one "key TAB value" a line.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static string loadedFrom;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (loadedFrom != Engine.prefsFile) {
					loadedFrom = Engine.prefsFile;
					values = new Dictionary<string, int> ();
					if (File.Exists (loadedFrom)) {
						foreach (string line in File.ReadAllLines (loadedFrom)) {
							string[] parts = line.Split ('\t');
							values [parts [0]] = int.Parse (parts [1]);
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey (key);
		}

		public static int GetInt(string key)
		{
			int value;
			Values.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			Values [key] = value;
			File.WriteAllLines (loadedFrom, values.Select (p => p.Key + "\t" + p.Value));
		}
	}

	/// <summary>
	/// Gives what the start registered with Engine.Register under that path.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			return LoadAll<Object> (path).FirstOrDefault ();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			Object[] assets;
			Engine.resources.TryGetValue (path, out assets);
			return (assets ?? new Object[0]).OfType<T> ().ToArray ();
		}
	}

	/// <summary>
	/// A blank placeholder with a name.
	/// </summary>
	public class Sprite : Object
	{
	}

	/// <summary>
	/// A blank placeholder with a name.
	/// </summary>
	public class AudioClip : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	/// <summary>
	/// Keeps the parameters that are set, so that the start can show them.
	/// </summary>
	public class Animator : Behaviour
	{
		Dictionary<string, int> integers = new Dictionary<string, int> ();
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetInteger(string name, int value)
		{
			integers [name] = value;
		}

		public int GetInteger(string name)
		{
			int value;
			integers.TryGetValue (name, out value);
			return value;
		}

		public void SetBool(string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			bools.TryGetValue (name, out value);
			return value;
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Prints the clip's name, unless the listener is paused.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (!AudioListener.pause) {
				Console.WriteLine ("Sound: " + clip.name);
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		/// <summary>
		/// The upper bound is left out.
		/// </summary>
		public static int Range(int min, int max)
		{
			return random.Next (min, max);
		}

		/// <summary>
		/// Both bounds are in.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * (random.Next (0, (1 << 24) + 1) / (float)(1 << 24));
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		public static Vector2 up { get { return new Vector2 (0, 1); } }

		public static Vector2 down { get { return new Vector2 (0, -1); } }

		public static Vector2 operator -(Vector2 v)
		{
			return new Vector2 (-v.x, -v.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2 (v.x, v.y);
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

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 v, float f)
		{
			return new Vector3 (v.x * f, v.y * f, v.z * f);
		}
	}

	/// <summary>
	/// Kept as its Euler angles, each within 0 to 360 as the engine gives them back.
	/// </summary>
	public struct Quaternion
	{
		Vector3 angles;

		public Vector3 eulerAngles { get { return angles; } }

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { angles = new Vector3 (Wrap (euler.x), Wrap (euler.y), Wrap (euler.z)) };
		}

		static float Wrap(float angle)
		{
			angle %= 360f;
			return angle < 0 ? angle + 360f : angle;
		}
	}

	/// <summary>
	/// Reports go to the platform that is active, as PlayGamesPlatform.Activate sets it.
	/// </summary>
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore (score, board, callback);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportScore(long score, string board, Action<bool> callback);
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Only so that the scripts' using lines compile; the start builds the one scene.
	/// </summary>
	public static class SceneManager
	{
	}
}
