// The engine's part for the game's scenes: builds each from the game's classes, wired as its scene
// would wire them. Program runs them on the engine stand-in; the tests build the same scenes.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Must run before loading. LoadScene calls these builders after destroying the old objects,
	/// while other names, such as LevelsScene or GameScene3D, leave an empty scene.
	/// </summary>
	public static void Register ()
	{
		Host.scenes["GameScene"] = BuildGameScene;
		Host.scenes["MainMenu"] = BuildMainMenu;
	}

	/// <summary>Runs frames of 0.02 s for the given time.</summary>
	public static void Run (float seconds)
	{
		// Adds 0.5 before truncating, so seconds times 50 rounds to the nearest count and float
		// error cannot drop a frame: 1.5 s gives 75.5, cut to 75 frames.
		for (int i = 0; i < (int)(seconds * 50f + 0.5f); i++)
			Host.Frame (0.02f);
	}

	/// <summary>How many of the objects are active.</summary>
	public static int Shown (params GameObject[] objects)
	{
		return objects.Count (o => o.activeSelf);
	}

	public static void BuildGameScene ()
	{
		BuildCommon ();
		// The level is under way when its scene starts.
		GameGUI.gamePlaying = true;
		// PauseRules shows that Escape pauses only while gamePlaying is true and gameFinished is
		// false.
		GameGUI.gameFinished = false;
		GameGUI.gamePaused = false;
		Add<GameGUI> ("GameGUI");

		var pauseButton = Add<Button> ("ButtonPauseGame");
		var panel = Add<CPanelButtons> ("PanelButtons").gameObject;
		// Playing PauseMenu_Hide sends HidePanelMenu to the panel 0.5 s later; PanelShowHide
		// expects the panel still shown at 0.4 s and hidden at 0.6 s.
		panel.AddComponent<Animator> ().events["PauseMenu_Hide"] = (0.5f, "HidePanelMenu");
		panel.SetActive (false);

		var pause = Add<CPauseMenu> ("PauseMenu");
		// These fields are set before Wire, which skips fields that are already set. CPauseMenu's
		// Awake ran inside Add, before any of them existed, so Start is the first point where they
		// are usable.
		pause.PanelButtons = panel;
		pause.PauseButton = pauseButton.gameObject.AddComponent<AnimatedButton> ();
		Wire (pause);

		var result = Add<CResultManager> ("ResultManager");
		result.ButtonPauseGame = pauseButton;
		Wire (result);
		result.PanelResult.SetActive (false);
		result.endGirlCanvas.SetActive (false);
		// The Animator records the played state; ResultPanel reads Star1 to Star3 from it.
		foreach (var star in new[] { result.ImageStar1, result.ImageStar2, result.ImageStar3 })
			star.gameObject.AddComponent<Animator> ();

		var candy = Add<CCandyResultManager> ("CandyResultManager");
		candy.ButtonPauseGame = pauseButton.gameObject;
		Wire (candy);
		foreach (var hidden in new[] { candy.WinPopup, candy.Star1, candy.Star2, candy.Star3, candy.Confetti })
			hidden.SetActive (false);
	}

	public static void BuildMainMenu ()
	{
		BuildCommon ();
		var exit = Add<ExitButton> ("ExitButton");
		exit.transform.position = new Vector3 (0f, 2f, 10f);
		// It starts hidden, and ExitButton turns it on a few seconds into the scene.
		exit.gameObject.AddComponent<MeshRenderer> ().enabled = false;
		// Order matters: the tests expect pressed after OnMouseDown and normal after OnMouseUp.
		exit.materials = new[] { new Material { name = "normal" }, new Material { name = "hover" }, new Material { name = "pressed" } };
		exit.menuCamera = Camera.main;
		exit.popupManager = Add<PopupManager> ("PopupManager");

		Add<BackToMainMenu> ("BackToMainMenu");
		var popup = Add<ButtonsPopup> ("ButtonsPopup");
		popup.gameObject.AddComponent<SpriteRenderer> ();
		popup.sprites = new[] { new Sprite { name = "idle" }, new Sprite { name = "hover" }, new Sprite { name = "pressed" } };

		Add<AutoRotate> ("AutoRotate");
		Add<CameraFacingBillboard> ("Billboard").transform.position = new Vector3 (3f, 1f, 5f);
		var fade = Add<FadeInEffect> ("FadeInEffect");
		fade.gameObject.AddComponent<MeshRenderer> ();
		fade.startTime = 1f;
		fade.fadeTimeInterval = 0.02f;

		// A bare object with a renderer; the tests read its mainTexture as the credits panel.
		new GameObject ("Credits").AddComponent<MeshRenderer> ();
		var credits = Add<CreditsManager> ("CreditsManager");
		credits.gameObject.AddComponent<MeshRenderer> ();
		credits.arrayCredits = new[] { new Texture { name = "credits1" }, new Texture { name = "credits2" } };
	}

	static void BuildCommon ()
	{
		// The tag makes this Camera.main, and at the default origin it is the point the billboard
		// faces.
		new GameObject ("Main Camera") { tag = "MainCamera" }.AddComponent<Camera> ();
		Add<EventSystem> ("EventSystem");
		// Clip order must follow the enums, since AudioEffect.Play indexes clips by the enum's
		// number.
		Wire (Add<SoundEffect> ("SoundEffect")).clips = new[] { new AudioClip { name = "button" } };
		Wire (Add<MusicEffect> ("MusicEffect")).clips = new[] { new AudioClip { name = "menumusic" }, new AudioClip { name = "gamemusic" } };
		Wire (Add<TransitionManager> ("TransitionManager"));
	}

	static T Add<T> (string name) where T : Component
	{
		return new GameObject (name).AddComponent<T> ();
	}

	/// <summary>
	/// Fills each unset public field with a new object named after it, as the scene's references
	/// would; a Button gets its Image.
	/// </summary>
	static T Wire<T> (T component) where T : Component
	{
		// Covers public instance fields only. Arrays and fields that are already set are left
		// alone, and bools, numbers and strings match no branch.
		foreach (var field in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			var type = field.FieldType;
			if (field.GetValue (component) != null || type.IsArray)
				continue;
			if (type == typeof (GameObject))
				field.SetValue (component, new GameObject (field.Name));
			else if (type.IsSubclassOf (typeof (Component))) {
				var o = new GameObject (field.Name);
				// Button.image looks up the Image on its own object, so the Image is added first.
				if (type == typeof (Button))
					o.AddComponent<Image> ();
				field.SetValue (component, o.AddComponent (type));
			} else if (type.IsSubclassOf (typeof (UnityEngine.Object))) {
				// Sprites, materials and clips are made bare and named after the field, so a
				// Sprite field named sprMusicOff holds a sprite of that name.
				var o = (UnityEngine.Object)Activator.CreateInstance (type);
				o.name = field.Name;
				field.SetValue (component, o);
			}
		}
		return component;
	}
}
