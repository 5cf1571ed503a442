// Stands in for Unity's engine: its objects, components and the frame loop that runs the scripts.
// Host is the stand-in's own and does the engine's part. Only what the game's scripts call is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
	public class Object
	{
		public string name;
		bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static void Destroy (Object obj)
		{
			// Destruction takes effect at once here and removes the object from Host's list; Unity
			// defers it to the end of the current frame.
			obj.destroyed = true;
			if (obj is Component component)
				component.gameObject.components.Remove (component);
			if (obj is GameObject gameObject) {
				Host.objects.Remove (gameObject);
				foreach (var c in gameObject.components)
					c.destroyed = true;
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			Host.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public GameObject gameObject { get { return this; } }

		public Component AddComponent (Type type)
		{
			var component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			if (activeSelf)
				component.Call ("Awake");
			return component;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SetActive (bool value)
		{
			// Only the flag changes here, whereas Unity would also call OnEnable or OnDisable, and
			// Awake on a first activation.
			activeSelf = value;
		}

		public void SendMessage (string methodName)
		{
			// A message that no component defines is skipped silently here; Unity's SendMessage by
			// default logs an error when nothing receives it.
			foreach (var c in components.ToArray ())
				c.Call (methodName);
		}

		public static GameObject Find (string name)
		{
			return Host.objects.FirstOrDefault (o => o.activeSelf && o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		// Calls a method of any access by name, as the engine calls messages and the lifecycle.
		internal void Call (string methodName)
		{
			var method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null)
				method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			InvokeRepeating (methodName, time, 0f);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.invokes.Add (new Host.Invocation { target = this, method = methodName, time = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke (string methodName)
		{
			Host.invokes.RemoveAll (i => i.target == this && i.method == methodName);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Host.Resume (new Host.Routine { owner = this, body = routine });
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The engine's part: holds the scene's objects, runs frames and gives input. Not Unity's.
	/// </summary>
	public static class Host
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float time, rate; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float wake; public int frame; }

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		static List<Routine> routines = new List<Routine> ();
		static int frame;
		internal static KeyCode? key;
		internal static float[] click;

		/// <summary>Builds a scene by name when SceneManager loads it.</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();

		/// <summary>The key is released during the next frame.</summary>
		public static void Release (KeyCode released)
		{
			key = released;
		}

		/// <summary>A click at a GUI point (origin top left) during the next frame.</summary>
		public static void Click (float x, float y)
		{
			click = new[] { x, y };
		}

		public static void Frame (float seconds)
		{
			frame++;
			Time.deltaTime = seconds;
			Time.time += seconds;
			foreach (var b in Live ())
				if (b != null && !b.started) {
					b.started = true;
					b.Call ("Start");
				}
			Each ("Update");
			invokes.RemoveAll (i => i.target == null);
			foreach (var i in invokes.ToArray ())
				while (invokes.Contains (i) && i.time <= Time.time) {
					if (i.rate > 0f)
						i.time += i.rate;
					else
						invokes.Remove (i);
					i.target.Call (i.method);
				}
			routines.RemoveAll (r => r.owner == null || !r.owner.gameObject.activeSelf);
			foreach (var r in routines.ToArray ())
				if (r.frame < frame && r.wake <= Time.time && r.owner != null) {
					routines.Remove (r);
					Resume (r);
				}
			Each ("LateUpdate");
			Each ("OnGUI");
			key = null;
			click = null;
		}

		internal static void Resume (Routine r)
		{
			if (!r.body.MoveNext ())
				return;
			var wait = r.body.Current as WaitForSeconds;
			r.wake = Time.time + (wait == null ? 0f : wait.seconds);
			r.frame = frame;
			routines.Add (r);
		}

		static List<MonoBehaviour> Live ()
		{
			return objects.Where (o => o.activeSelf).SelectMany (o => o.components).OfType<MonoBehaviour> ().Where (b => b.enabled).ToList ();
		}

		static void Each (string methodName)
		{
			foreach (var b in Live ())
				if (b != null && b.gameObject.activeSelf)
					b.Call (methodName);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape, Pause, Menu }

	public static class Input
	{
		public static bool GetKeyUp (KeyCode key)
		{
			return Host.key == key;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1000;
		public static int height { get; private set; } = 600;

		public static void SetResolution (int width, int height, bool fullscreen)
		{
			// The new size applies at once here, while in Unity SetResolution takes effect only
			// after the current frame.
			Screen.width = width;
			Screen.height = height;
		}
	}
}
