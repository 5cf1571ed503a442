// Stands in for Unity's engine: the UI components, the EventSystem's selection, scenes, saved
// settings, resources and Social's sign-in. A sign-in stand-in, not a service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color;
		public Transform rectTransform { get { return transform; } }
	}

	/// <summary>The sprites a button shows in its states; the stand-in draws none, so it holds none.</summary>
	public struct SpriteState { }

	public class Button : MonoBehaviour
	{
		public SpriteState spriteState;
		public Image image { get { return GetComponent<Image> (); } }

		public void Select ()
		{
			EventSystems.EventSystem.current.SetSelectedGameObject (gameObject);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		public GameObject currentSelectedGameObject { get; private set; }

		void Awake ()
		{
			current = this;
		}

		public void SetSelectedGameObject (GameObject selected)
		{
			currentSelectedGameObject = selected;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static Scene active;

		public static Scene GetActiveScene ()
		{
			return active;
		}

		/// <summary>Destroys the current scene's objects, then builds the named one if Host has it.</summary>
		public static void LoadScene (string sceneName)
		{
			foreach (var o in Host.objects.ToArray ())
				Object.Destroy (o);
			active.name = sceneName;
			if (Host.scenes.ContainsKey (sceneName))
				Host.scenes[sceneName] ();
		}
	}
}

namespace UnityEngine
{
	/// <summary>Saved as key=value lines in the working folder, read back on first use.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> saved;

		static Dictionary<string, int> prefs {
			get {
				if (saved == null)
					saved = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new Dictionary<string, int> ();
				return saved;
			}
		}

		public static int GetInt (string key, int defaultValue)
		{
			int value;
			return prefs.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			prefs[key] = value;
		}

		public static void Save ()
		{
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll ()
		{
			prefs.Clear ();
			File.Delete (file);
		}
	}

	public static class Resources
	{
		/// <summary>A Sprite named after the file when Resources/path.png lies beside the program, else null.</summary>
		public static T Load<T> (string path) where T : Object, new ()
		{
			if (!File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png")))
				return null;
			return new T { name = Path.GetFileName (path) };
		}
	}

	public class LocalUser
	{
		public bool authenticated;

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			callback (true);
		}
	}

	public static class Social
	{
		public static LocalUser localUser = new LocalUser ();
		public static bool achievementsShown;

		public static void ShowAchievementsUI ()
		{
			achievementsShown = true;
		}
	}
}
