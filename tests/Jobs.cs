/*
 * Drives MainMenu and GameScene, built by Scenes, through Host frames, key releases and clicks,
 * then asserts what the scripts leave on objects, in static fields and in PlayerPrefs. Static
 * fields, PlayerPrefs and Host's object list and clock outlive each test. The constructor
 * therefore resets prefs, flavour, sign-in, chapter, level and screen size, and parallel runs are
 * turned off. Loading destroys every earlier object, so managers are fetched again through Find or
 * their static Instance. Time.time is never reset, so each time named below counts from that
 * test's own load.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene as the start does and runs frames on the engine stand-in.
/// </summary>
public class Jobs
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every one.
	/// </summary>
	public Jobs ()
	{
		Scenes.Register ();
		// With no saved keys, Awake falls back to the timer on and sound and music unmuted.
		PlayerPrefs.DeleteAll ();
		GamePlay.otherversion = OtherVersion.none;
		GamePlay.androidversion = AndroidVersion.none;
		GamePlay.isConsole = false;
		Social.localUser.authenticated = false;
		Social.achievementsShown = false;
		GameGUI.globalChapter = 0;
		GameGUI.globalLevel = 0;
		Screen.SetResolution (1000, 600, false);
	}

	static void Load (string scene)
	{
		SceneManager.LoadScene (scene);
		Host.Frame (0.02f);
	}

	static string Scene { get { return SceneManager.GetActiveScene ().name; } }

	static Sprite[] ButtonSprites (CPauseMenu pause)
	{
		return new[] { pause.MusicButton, pause.AudioButton, pause.timerButton }.Select (b => b.image.sprite).ToArray ();
	}

	/// <summary>Reload loads a new scene, whose manager's level list then loads "LevelsScene".</summary>
	static void ReloadThenLevelList<T> (T manager, Action<T> reload, Action<T> levelList) where T : Component
	{
		reload (manager);
		Scenes.Run (1f);
		// The old manager is destroyed and compares equal to null, so the != holds whenever the
		// reload built a live manager of the same name.
		var reloaded = GameObject.Find (manager.gameObject.name).GetComponent<T> ();
		Assert.True (reloaded != manager);
		levelList (reloaded);
		Scenes.Run (1f);
		Assert.Equal ("LevelsScene", Scene);
	}

	static void Key (KeyCode key)
	{
		Host.Release (key);
		Host.Frame (0.02f);
	}

	[Fact]
	public void Spin ()
	{
		SceneManager.LoadScene ("MainMenu");
		Host.Frame (0.25f);
		// Update runs in both frames, so 1 s of deltaTime in total gives 50 degrees, whatever the
		// split.
		Host.Frame (0.75f);
		var forward = GameObject.Find ("AutoRotate").transform.forward;
		Assert.Equal (50.0, Math.Atan2 (forward.x, forward.z) * 180 / Math.PI, 3);
	}

	[Fact]
	public void FaceTheCamera ()
	{
		Load ("MainMenu");
		var billboard = GameObject.Find ("Billboard").transform;
		var toCamera = System.Numerics.Vector3.Subtract (Camera.main.transform.position, billboard.position);
		// With the camera at the origin and the billboard at (3, 1, 5), forward must be (-3, -1,
		// -5) normalised.
		Assert.True (System.Numerics.Vector3.Distance (System.Numerics.Vector3.Normalize (toCamera), billboard.forward) < 1e-5f);
	}

	[Fact]
	public void FadeIn ()
	{
		Load ("MainMenu");
		var material = GameObject.Find ("FadeInEffect").GetComponent<Renderer> ().material;
		Assert.Equal (0f, material.color.a);
		Scenes.Run (1.5f);
		// Checked at 1.52 s the alpha is about a quarter, and by 3.52 s it is full; startTime 1
		// kept it at 0 after the first frame.
		Assert.InRange (material.color.a, 0.24f, 0.27f);
		Scenes.Run (2f);
		Assert.Equal (1f, material.color.a);
	}

	[Fact]
	public void Credits ()
	{
		Load ("MainMenu");
		var credits = GameObject.Find ("CreditsManager").GetComponent<CreditsManager> ();
		var fade = credits.GetComponent<Renderer> ().material;
		var panel = GameObject.Find ("Credits").GetComponent<Renderer> ().material;
		// Counting from the load: alpha is 0 at 2.92 s and 1 at 7.92 s with no texture yet, then
		// the second texture appears at 9.22 s and the first again at 13.72 s.
		Scenes.Run (2.9f);
		Assert.Equal (0f, fade.color.a);
		Scenes.Run (5f);
		Assert.Equal (1f, fade.color.a);
		Assert.Null (panel.mainTexture);
		Scenes.Run (1.3f);
		Assert.Same (credits.arrayCredits[1], panel.mainTexture);
		Scenes.Run (4.5f);
		Assert.Same (credits.arrayCredits[0], panel.mainTexture);
	}

	[Fact]
	public void BackToMainMenu ()
	{
		Load ("MainMenu");
		GameGUI.currentChoose = 3;
		var back = GameObject.Find ("BackToMainMenu");
		back.SendMessage ("OnMouseDown");
		back.SendMessage ("OnMouseUp");
		Assert.Equal ("button", SoundEffect.instance.source.clip.name);
		Assert.True (SoundEffect.instance.source.isPlaying);
		Assert.Equal (0, GameGUI.currentChoose);
		Scenes.Run (1f);
		Assert.Equal ("MainMenu", Scene);
		// The reload after 1 s rebuilt MainMenu, so Find returns a new object.
		Assert.True (GameObject.Find ("BackToMainMenu") != back);
	}

	[Fact]
	public void PopupButtonLook ()
	{
		Load ("MainMenu");
		var popup = GameObject.Find ("ButtonsPopup");
		// Select is lazy, and Assert.Equal enumerates it in order, so each message is sent before
		// its sprite is read.
		var looks = new[] { "OnMouseEnter", "OnMouseDown", "OnMouseExit" }.Select (m => { popup.SendMessage (m); return popup.GetComponent<SpriteRenderer> ().sprite.name; });
		Assert.Equal (new[] { "hover", "pressed", "idle" }, looks);
	}

	[Fact]
	public void ExitButton ()
	{
		GamePlay.otherversion = OtherVersion.candybombs_amazon;
		Load ("MainMenu");
		var exit = GameObject.Find ("ExitButton");
		var mesh = exit.GetComponent<MeshRenderer> ();
		// 960 at width 1000 and 768 at 800 below both put the button at 0.96 of the width; the
		// frame after the resize moves it.
		Assert.Equal (960f, Camera.main.WorldToScreenPoint (exit.transform.position).x, 3);
		Scenes.Run (2.8f);
		Assert.True (mesh.enabled);
		exit.SendMessage ("OnMouseDown");
		Assert.Equal ("pressed", mesh.material.name);
		exit.SendMessage ("OnMouseUp");
		Assert.Equal ("normal", mesh.material.name);
		Screen.SetResolution (800, 600, false);
		Host.Frame (0.02f);
		Assert.Equal (768f, Camera.main.WorldToScreenPoint (exit.transform.position).x, 3);
	}

	[Fact]
	public void ExitAndBackRules ()
	{
		Load ("MainMenu");
		// Under OtherVersion.none the exit button is inactive, and Find skips inactive objects.
		Assert.Null (GameObject.Find ("ExitButton"));
		GamePlay.otherversion = OtherVersion.candybombs_amazon;
		Load ("MainMenu");
		var exit = GameObject.Find ("ExitButton");
		Scenes.Run (2.6f);
		exit.SendMessage ("OnMouseDown");
		Assert.False (exit.GetComponent<MeshRenderer> ().enabled);
		// At 2.62 s the renderer is still off and a press changes nothing; the Renderer's default
		// material has a null name.
		Assert.Null (exit.GetComponent<MeshRenderer> ().material.name);

		GameGUI.currentChoose = 3;
		var back = GameObject.Find ("BackToMainMenu");
		back.SendMessage ("OnMouseDown");
		// Leaving between press and release cancels: currentChoose stays 3, no reload happens, and
		// Find returns the same object.
		back.SendMessage ("OnMouseExit");
		back.SendMessage ("OnMouseUp");
		Scenes.Run (1f);
		Assert.Equal (3, GameGUI.currentChoose);
		Assert.True (GameObject.Find ("BackToMainMenu") == back);
	}

	[Fact]
	public void PanelShowHide ()
	{
		Load ("GameScene");
		var pause = CPauseMenu.Instance;
		var panel = pause.PanelButtons.GetComponent<CPanelButtons> ();
		panel.ShowPanelMenu ();
		Assert.True (panel.gameObject.activeSelf);
		panel.HidePanelMenu ();
		Assert.False (panel.gameObject.activeSelf);
		// The direct calls act at once, while HideMenuButtons goes through the PauseMenu_Hide
		// animation event, so the panel stays until 0.5 s.
		pause.ShowMenuButtons ();
		pause.HideMenuButtons ();
		Scenes.Run (0.4f);
		Assert.True (panel.gameObject.activeSelf);
		Scenes.Run (0.2f);
		Assert.False (panel.gameObject.activeSelf);
	}

	[Fact]
	public void PauseMenu ()
	{
		// Saved before the load so Awake reads them: music muted and timer off, which show as the
		// Off sprites and a hidden zzTimer.
		PlayerPrefs.SetInt ("MusicOn", 1);
		PlayerPrefs.SetInt ("timerStateOn", 0);
		GameGUI.globalChapter = 2;
		GameGUI.globalLevel = 4;
		Load ("GameScene");
		var pause = CPauseMenu.Instance;
		Assert.Equal ("Level 3-5", pause.LevelText.text);
		Assert.Equal (new[] { pause.sprMusicOff, pause.sprAudioOn, pause.sprTimerOff }, ButtonSprites (pause));
		Assert.False (pause.zzTimer.activeSelf);
		Key (KeyCode.Menu);
		Assert.True (GameGUI.gamePaused && pause.PanelButtons.activeSelf);
		// A click at the top centre closes the menu, and the 1 s run covers the 0.5 s hide event.
		Host.Click (Screen.width / 2f, 10f);
		Scenes.Run (1f);
		Assert.False (GameGUI.gamePaused || pause.PanelButtons.activeSelf);
		pause.PauseButton_Press ();
		Assert.True (GameGUI.gamePaused && pause.PanelButtons.activeSelf);
	}

	[Fact]
	public void PauseMenuToggles ()
	{
		Load ("GameScene");
		var pause = CPauseMenu.Instance;
		// Music plays first so the test can see muting stop it and unmuting restart gamemusic.
		MusicEffect.Play (Music.gamemusic);
		pause.HideTimerButton_Press ();
		pause.MusicButton_Press ();
		pause.AudioButton_Press ();
		Assert.Equal (new[] { pause.sprMusicOff, pause.sprAudioOff, pause.sprTimerOff }, ButtonSprites (pause));
		Assert.False (pause.zzTimer.activeSelf || MusicEffect.instance.source.isPlaying);
		Assert.Equal (new[] { 0, 1, 1 }, new[] { "timerStateOn", "MusicOn", "SoundOn" }.Select (k => PlayerPrefs.GetInt (k, -1)));
		pause.MusicButton_Press ();
		Assert.Equal ("gamemusic", MusicEffect.instance.source.clip.name);
		Assert.True (MusicEffect.instance.source.isPlaying);
	}

	[Fact]
	public void PauseMenuLevelListAndReplay ()
	{
		Load ("GameScene");
		CPauseMenu.Instance.LevelListButton_Press ();
		Scenes.Run (1f);
		// LevelsScene has no builder, so nothing is rebuilt and MusicEffect.instance is the
		// destroyed one, its clip last set to menumusic.
		Assert.Equal ("LevelsScene", Scene);
		Assert.Equal ("menumusic", MusicEffect.instance.source.clip.name);
		Assert.False (GameGUI.gamePlaying);
		Load ("GameScene");
		GameGUI.globalChapter = 6;
		// From chapter 6, replay loads GameScene3D.
		CPauseMenu.Instance.ReplayButton_Press ();
		Scenes.Run (1f);
		Assert.Equal ("GameScene3D", Scene);
	}

	[Fact]
	public void PauseRules ()
	{
		Load ("GameScene");
		var pause = CPauseMenu.Instance;
		Host.Click (Screen.width / 2f, 10f);
		Host.Frame (0.02f);
		Assert.False (GameGUI.gamePaused);
		// Escape is ignored once the level is finished, and also while it is not playing.
		GameGUI.gameFinished = true;
		Key (KeyCode.Escape);
		Assert.False (GameGUI.gamePaused);
		GameGUI.gameFinished = false;
		GameGUI.gamePlaying = false;
		Key (KeyCode.Escape);
		Assert.False (GameGUI.gamePaused);
		GameGUI.gamePlaying = true;
		Key (KeyCode.Pause);
		// With the menu open, a click at x 199 of 1000 near the top leaves the game paused, unlike
		// the centre click in PauseMenu.
		Host.Click (Screen.width / 5f - 1f, 10f);
		Host.Frame (0.02f);
		Assert.True (GameGUI.gamePaused);
		Key (KeyCode.Escape);
		Scenes.Run (0.5f);
		// The console flavour focuses LevelListButton on opening; once candybombs_amazon is also
		// set, nothing is focused.
		GamePlay.isConsole = true;
		Key (KeyCode.Escape);
		Assert.True (pause.PanelButtons.activeSelf);
		Assert.Same (pause.LevelListButton.gameObject, EventSystem.current.currentSelectedGameObject);
		Key (KeyCode.Escape);
		Scenes.Run (0.5f);
		GamePlay.otherversion = OtherVersion.candybombs_amazon;
		Key (KeyCode.Escape);
		Assert.True (pause.PanelButtons.activeSelf);
		Assert.Null (EventSystem.current.currentSelectedGameObject);
	}

	[Fact]
	public void ResultPanel ()
	{
		GamePlay.androidversion = AndroidVersion.googleplay;
		Load ("GameScene");
		var result = CResultManager.Instance;
		// New high score and three stars: the pause button is hidden, the banner is
		// newhighscoretext at y 35 (levelcompletedtext sits at 0), and each star's Animator plays
		// the state named after it.
		result.ShowResulManagerBox (true, 3);
		Assert.False (result.ButtonPauseGame.gameObject.activeSelf);
		Assert.True (result.PanelResult.activeSelf && result.endGirlCanvas.activeSelf);
		Assert.Equal ("newhighscoretext", result.ImageLevelCompleteText.sprite.name);
		Assert.Equal (35f, result.ImageLevelCompleteText.rectTransform.position.y);
		Assert.Equal (new[] { "Star1", "Star2", "Star3" }, new[] { result.ImageStar1, result.ImageStar2, result.ImageStar3 }.Select (s => s.gameObject.activeSelf ? s.GetComponent<Animator> ().state : null));
		// Sign-in comes after the panel opens, and a second later the achievements button shows.
		Social.localUser.Authenticate (success => { });
		Scenes.Run (1f);
		Assert.True (result.ButtonGoogleAchievements.gameObject.activeSelf);
		result.ButtonAchievements_Pressed ();
		Assert.True (Social.achievementsShown);
		result.HideResulManagerBox ();
		Assert.False (result.PanelResult.activeSelf);
		ReloadThenLevelList (result, m => m.ButtonReload_Pressed (), m => m.ButtonLevelList_Pressed ());
	}

	[Fact]
	public void WinPopup ()
	{
		GameGUI.star3Points = 3000;
		Load ("GameScene");
		var candy = CCandyResultManager.Instance;
		candy.ShowResulManagerBox (true, 3, 3500);
		Assert.False (candy.ButtonPauseGame.activeSelf);
		Assert.Equal (new[] { "3000", "Level 1-1", "3500" }, new[] { candy.TargetNumberText, candy.LevelText, candy.ScoreNumberText }.Select (t => t.text));
		Assert.True (candy.targetIconTack.activeSelf && candy.WinPopup.activeSelf && candy.Confetti.activeSelf);
		Assert.Same (candy.ButtonNext.gameObject, EventSystem.current.currentSelectedGameObject);
		// Frames of 0.6, 0.4 and 0.5 s reveal the stars one at a time: 1 at 0.6 s, 2 at 1 s and 3
		// at 1.5 s.
		Host.Frame (0.6f);
		Assert.Equal (1, Scenes.Shown (candy.Star1, candy.Star2, candy.Star3));
		Host.Frame (0.4f);
		Assert.Equal (2, Scenes.Shown (candy.Star1, candy.Star2, candy.Star3));
		Host.Frame (0.5f);
		Assert.Equal (3, Scenes.Shown (candy.Star1, candy.Star2, candy.Star3));
		candy.HideResulManagerBox ();
		Assert.False (candy.WinPopup.activeSelf);
		ReloadThenLevelList (candy, m => m.ButtonReload_Pressed (), m => m.ButtonLevelList_Pressed ());
	}

	[Fact]
	public void StarRules ()
	{
		Load ("GameScene");
		var result = CResultManager.Instance;
		var candy = CCandyResultManager.Instance;
		// Counts of 4 and 0 show no star, and 0.55 s after asking for three, none is shown yet.
		result.ShowResulManagerBox (false, 4);
		candy.ShowResulManagerBox (false, 0, 0);
		Scenes.Run (2f);
		candy.ShowResulManagerBox (false, 3, 0);
		Host.Frame (0.55f);
		Assert.Equal (0, Scenes.Shown (result.ImageStar1.gameObject, result.ImageStar2.gameObject, result.ImageStar3.gameObject, candy.Star1, candy.Star2, candy.Star3));
	}

	[Fact]
	public void ResultScreenRules ()
	{
		GameGUI.star3Points = 3000;
		GamePlay.androidversion = AndroidVersion.googleplay;
		Load ("GameScene");
		var result = CResultManager.Instance;
		var button = result.ButtonGoogleAchievements.gameObject;
		Assert.False (button.activeSelf);
		result.ShowResulManagerBox (false, 1);
		Assert.Equal ("levelcompletedtext", result.ImageLevelCompleteText.sprite.name);
		Assert.Equal (0f, result.ImageLevelCompleteText.rectTransform.position.y);
		Scenes.Run (1.1f);
		// Without sign-in, the press opens nothing and the button stays hidden.
		result.ButtonAchievements_Pressed ();
		Assert.False (button.activeSelf || Social.achievementsShown);
		Social.localUser.Authenticate (success => { });
		Scenes.Run (1.1f);
		GamePlay.androidversion = AndroidVersion.none;
		result.ShowResulManagerBox (false, 1);
		// Signed in but no longer googleplay, a new show keeps the button hidden.
		Scenes.Run (1.1f);
		Assert.False (button.activeSelf);

		var candy = CCandyResultManager.Instance;
		candy.ShowResulManagerBox (false, 1, 3000);
		// The tack needs a score of at least star3Points: 3000 shows it and 2999 hides it.
		Assert.True (candy.targetIconTack.activeSelf);
		candy.ShowResulManagerBox (false, 1, 2999);
		Assert.False (candy.targetIconTack.activeSelf);
	}

	[Fact]
	public void NextLevelRules ()
	{
		Load ("GameScene");
		GameGUI.globalLevel = 78;
		CCandyResultManager.Instance.ButtonNextLevel_Pressed ();
		CCandyResultManager.Instance.ButtonNextLevel_Pressed ();
		// Two candy presses from chapter 0, level 78 end at chapter 1, level 0.
		Assert.Equal ((1, 0), (GameGUI.globalChapter, GameGUI.globalLevel));
		Scenes.Run (1f);
		GameGUI.globalChapter = 7;
		GameGUI.globalLevel = 78;
		CResultManager.Instance.ButtonNextLevel_Pressed ();
		CResultManager.Instance.ButtonNextLevel_Pressed ();
		// In chapter 7, CResultManager stops at level 79 and loads GameScene3D.
		Assert.Equal ((7, 79), (GameGUI.globalChapter, GameGUI.globalLevel));
		Scenes.Run (1f);
		Assert.Equal ("GameScene3D", Scene);

		Load ("GameScene");
		GamePlay.otherversion = OtherVersion.candybombs_amazon;
		GameGUI.globalChapter = 5;
		GameGUI.globalLevel = 79;
		CCandyResultManager.Instance.ButtonNextLevel_Pressed ();
		// Under candybombs_amazon the candy popup leaves (5, 79) as it is, while CResultManager
		// moves to (6, 0).
		Assert.Equal ((5, 79), (GameGUI.globalChapter, GameGUI.globalLevel));
		CResultManager.Instance.ButtonNextLevel_Pressed ();
		Assert.Equal ((6, 0), (GameGUI.globalChapter, GameGUI.globalLevel));
	}

	[Fact]
	public void SoundMusicSettingsAndTransition ()
	{
		PlayerPrefs.SetInt ("SoundOn", 1);
		PlayerPrefs.SetInt ("MusicOn", 1);
		Load ("GameScene");
		// The saved 1s mute both sounds, and the unsaved timer key defaults to on.
		Assert.True (SoundEffect.isMute && MusicEffect.isMute && GameGUI.enabledTimer);
		SoundEffect.Play (Sound.button);
		MusicEffect.Play (Music.gamemusic);
		Assert.False (SoundEffect.instance.source.isPlaying || MusicEffect.instance.source.isPlaying);

		var fade = TransitionManager.instance.fadeImage;
		TransitionManager.instance.LoadScene ("LevelsScene", true);
		Scenes.Run (0.26f);
		// Halfway through the 0.5 s fade the alpha is near 0.5 and the old scene is still active.
		Assert.InRange (fade.color.a, 0.4f, 0.6f);
		Assert.Equal ("GameScene", Scene);
		Scenes.Run (0.3f);
		Assert.Equal ("LevelsScene", Scene);
		Load ("GameScene");
		TransitionManager.instance.LoadScene ("LevelsScene", false);
		// Without fade, the scene changes within the call.
		Assert.Equal ("LevelsScene", Scene);
	}
}
