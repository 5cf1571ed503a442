// Stands in for Unity's engine: space, cameras, rendering, GUI and sound, drawing and playing nothing.
// The rotation math is handed on to System.Numerics.
using System.Collections.Generic;
using System.Linq;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }

		public static implicit operator Numerics.Vector3 (Vector3 v) { return new Numerics.Vector3 (v.x, v.y, v.z); }
		public static implicit operator Vector3 (Numerics.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }
	}

	public enum Space { World }

	public class Transform : Component
	{
		public Vector3 position;
		Numerics.Quaternion rotation = Numerics.Quaternion.Identity;

		public Vector3 up { get { return Numerics.Vector3.Transform (Numerics.Vector3.UnitY, rotation); } }
		public Vector3 forward { get { return Numerics.Vector3.Transform (Numerics.Vector3.UnitZ, rotation); } }

		public void Rotate (Vector3 axis, float angle, Space relativeTo)
		{
			rotation = Numerics.Quaternion.Concatenate (rotation, Numerics.Quaternion.CreateFromAxisAngle (axis, angle * System.MathF.PI / 180f));
		}

		public void LookAt (Transform target, Vector3 worldUp)
		{
			// CreateWorld's forward is -Z, Unity's is +Z.
			var toTarget = Numerics.Vector3.Subtract (target.position, position);
			rotation = Numerics.Quaternion.CreateFromRotationMatrix (Numerics.Matrix4x4.CreateWorld (Numerics.Vector3.Zero, -toTarget, worldUp));
		}
	}

	public class Camera : Behaviour
	{
		const float pixelsPerUnit = 100f;

		public static Camera main {
			get { return Host.objects.Where (o => o.activeSelf && o.tag == "MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (); }
		}

		// A plain orthographic mapping, centred on the camera.
		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			// Uses a fixed 100 pixels per unit around the screen centre and ignores the camera's
			// rotation and projection, which Unity's WorldToScreenPoint applies.
			return new Vector3 ((p.x - transform.position.x) * pixelsPerUnit + Screen.width / 2f, (p.y - transform.position.y) * pixelsPerUnit + Screen.height / 2f, p.z - transform.position.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			return new Vector3 ((p.x - Screen.width / 2f) / pixelsPerUnit + transform.position.x, (p.y - Screen.height / 2f) / pixelsPerUnit + transform.position.y, p.z + transform.position.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object { }
	public class Texture : Object { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }

	public class Material : Object
	{
		public Color color = new Color { r = 1f, g = 1f, b = 1f, a = 1f };
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	/// <summary>
	/// Play remembers the state. A state may be given an event that sends a message to this object a
	/// set time after Play, as an animation event does in the engine.
	/// </summary>
	public class Animator : MonoBehaviour
	{
		public string state;
		public Dictionary<string, (float time, string message)> events = new Dictionary<string, (float time, string message)> ();

		public void Play (string stateName)
		{
			state = stateName;
			CancelInvoke ("StateEvent");
			if (events.ContainsKey (stateName))
				Invoke ("StateEvent", events[stateName].time);
		}

		void StateEvent ()
		{
			gameObject.SendMessage (events[state].message);
		}
	}

	public class GUIStyle
	{
		public string name;

		public static implicit operator GUIStyle (string name) { return new GUIStyle { name = name }; }
	}

	public static class GUI
	{
		public static int depth;
		public static GUISkin skin;

		/// <summary>True when this frame's click lies in the rect.</summary>
		public static bool Button (Rect position, string text, GUIStyle style)
		{
			var c = Host.click;
			// Draws nothing and ignores text and style: it is true only in a frame whose Host
			// click lies in the rect, unlike Unity, which draws the button and reacts to real
			// mouse input.
			return c != null && c[0] >= position.x && c[0] < position.x + position.width && c[1] >= position.y && c[1] < position.y + position.height;
		}
	}
}
