// The start: does the engine's part. It runs the game's scenes on the engine stand-in, gives the
// input that reaches each job once and prints what the scripts computed, read from the objects.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// Must precede the first load: LoadScene builds only names found in Host.scenes, and any other
// name just destroys every object and renames the scene.
Scenes.Register ();

// Set before loading, since under OtherVersion.none the tests find no active ExitButton in
// MainMenu.
GamePlay.otherversion = OtherVersion.candybombs_amazon;
SceneManager.LoadScene ("MainMenu");
Host.Frame (0.02f);
Console.WriteLine ("scene " + SceneManager.GetActiveScene ().name);
var exit = GameObject.Find ("ExitButton");
Console.WriteLine ("exit button at x " + Camera.main.WorldToScreenPoint (exit.transform.position).x + " of " + Screen.width + ", shown " + exit.GetComponent<MeshRenderer> ().enabled);
Screen.SetResolution (800, 600, false);
Scenes.Run (3f);
exit.SendMessage ("OnMouseDown");
// 960 of 1000 here and 768 of 800 in the test both keep x at 0.96 of the width; shown by now, the
// press swaps in the material named pressed.
Console.WriteLine ("after a resize and 3 s: exit button at x " + Camera.main.WorldToScreenPoint (exit.transform.position).x + " of " + Screen.width + ", shown " + exit.GetComponent<MeshRenderer> ().enabled + ", pressed: " + exit.GetComponent<MeshRenderer> ().material.name);
exit.SendMessage ("OnMouseUp");
Console.WriteLine ("released: " + exit.GetComponent<MeshRenderer> ().material.name);

var popup = GameObject.Find ("ButtonsPopup");
// Select is lazy, so Join sends each message just before reading the sprite it set.
var popupLooks = new[] { "OnMouseEnter", "OnMouseDown", "OnMouseExit" }.Select (m => { popup.SendMessage (m); return popup.GetComponent<SpriteRenderer> ().sprite.name; });
Console.WriteLine ("popup button on enter, press, exit: " + string.Join (", ", popupLooks));

var spin = GameObject.Find ("AutoRotate").transform.forward;
// The Spin test shows 50 degrees per second of deltaTime, so 3.02 s give about 151 degrees.
Console.WriteLine ("spin after 3.02 s: " + Math.Round (Math.Atan2 (spin.x, spin.z) * 180 / Math.PI) + " degrees");
var billboard = GameObject.Find ("Billboard").transform;
// The camera sits at the origin, so (-3, -1, -5) divided by its length 5.92 prints as (-0.51,
// -0.17, -0.85).
Console.WriteLine ("billboard at (3, 1, 5) faces (" + billboard.forward.x.ToString ("0.00") + ", " + billboard.forward.y.ToString ("0.00") + ", " + billboard.forward.z.ToString ("0.00") + ")");
Console.WriteLine ("fade in alpha: " + GameObject.Find ("FadeInEffect").GetComponent<Renderer> ().material.color.a);
var credits = GameObject.Find ("Credits").GetComponent<Renderer> ().material;
Scenes.Run (7f);
// Scene time is 10.02 s here and 14.02 s below; the Credits test sees credits2 by 9.22 s and
// credits1 again by 13.72 s.
Console.WriteLine ("credits after 10 s: " + credits.mainTexture.name);
Scenes.Run (4f);
Console.WriteLine ("credits after 14 s: " + credits.mainTexture.name);

var back = GameObject.Find ("BackToMainMenu");
back.SendMessage ("OnMouseDown");
back.SendMessage ("OnMouseUp");
// PlayerPrefs is not cleared here, and Play does nothing while the SoundOn value read in Awake is
// 1, so the line prints both.
Console.WriteLine ("back to main menu: button sound playing " + SoundEffect.instance.source.isPlaying + " (sound muted " + SoundEffect.isMute + "), currentChoose " + GameGUI.currentChoose);
Scenes.Run (1f);
// The old button is destroyed and compares equal to null, so True means the rebuilt menu has a
// live ExitButton.
Console.WriteLine ("scene " + SceneManager.GetActiveScene ().name + ", a new exit button " + (GameObject.Find ("ExitButton") != exit));

GamePlay.otherversion = OtherVersion.none;
GamePlay.isConsole = true;
GamePlay.androidversion = AndroidVersion.googleplay;
GameGUI.star3Points = 3000;
SceneManager.LoadScene ("GameScene");
Host.Frame (0.02f);

var pause = CPauseMenu.Instance;
// The label shows chapter and level plus one, so the unset 0 and 0 give Level 1-1.
Console.WriteLine ("scene " + SceneManager.GetActiveScene ().name + ", label \"" + pause.LevelText.text + "\"");
Console.WriteLine ("saved state shown: " + pause.MusicButton.image.sprite.name + ", " + pause.AudioButton.image.sprite.name + ", " + pause.timerButton.image.sprite.name);

Host.Release (KeyCode.Escape);
Host.Frame (0.02f);
// The release counts only during the next frame; in the console flavour the opened menu focuses
// LevelListButton.
Console.WriteLine ("Escape: paused " + GameGUI.gamePaused + ", menu shown " + pause.PanelButtons.activeSelf + ", focus " + EventSystem.current.currentSelectedGameObject.name);
Host.Click (Screen.width / 2f, Screen.height / 2f);
// Hiding plays PauseMenu_Hide, whose event deactivates the panel 0.5 s later, so a full second is
// run.
Scenes.Run (1f);
Console.WriteLine ("click on the overlay: paused " + GameGUI.gamePaused + ", menu shown " + pause.PanelButtons.activeSelf);
pause.PauseButton_Press ();
Host.Frame (0.02f);
Console.WriteLine ("pause button: paused " + GameGUI.gamePaused + ", menu shown " + pause.PanelButtons.activeSelf);

pause.HideTimerButton_Press ();
pause.MusicButton_Press ();
pause.AudioButton_Press ();
Console.WriteLine ("toggles: " + pause.timerButton.image.sprite.name + " (timer shown " + pause.zzTimer.activeSelf + "), " + pause.MusicButton.image.sprite.name + " (music playing " + MusicEffect.instance.source.isPlaying + "), " + pause.AudioButton.image.sprite.name);
// -1 means never saved; otherwise 1 in MusicOn or SoundOn means muted, and 1 in timerStateOn means
// the timer shows.
Console.WriteLine ("saved: " + string.Join (", ", new[] { "timerStateOn", "MusicOn", "SoundOn" }.Select (k => k + "=" + PlayerPrefs.GetInt (k, -1))));

var result = CResultManager.Instance;
result.ShowResulManagerBox (true, 3);
Social.localUser.Authenticate (success => { });
Scenes.Run (1f);
Console.WriteLine ("result panel: shown " + result.PanelResult.activeSelf + ", pause button shown " + result.ButtonPauseGame.gameObject.activeSelf + ", banner " + result.ImageLevelCompleteText.sprite.name + " at y " + result.ImageLevelCompleteText.rectTransform.position.y + ", stars " + Scenes.Shown (result.ImageStar1.gameObject, result.ImageStar2.gameObject, result.ImageStar3.gameObject) + " playing " + result.ImageStar3.GetComponent<Animator> ().state + ", end canvas " + result.endGirlCanvas.activeSelf);
result.ButtonAchievements_Pressed ();
Console.WriteLine ("achievements button shown " + result.ButtonGoogleAchievements.gameObject.activeSelf + ", opened " + Social.achievementsShown);

var candy = CCandyResultManager.Instance;
candy.ShowResulManagerBox (false, 2, 2500);
Scenes.Run (1.5f);
// 2500 is below the 3000 target, so the tack stays hidden; two stars show by 1.5 s.
Console.WriteLine ("win popup: target " + candy.TargetNumberText.text + ", \"" + candy.LevelText.text + "\", score " + candy.ScoreNumberText.text + ", tack shown " + candy.targetIconTack.activeSelf + ", confetti " + candy.Confetti.activeSelf + ", stars " + Scenes.Shown (candy.Star1, candy.Star2, candy.Star3) + ", focus " + EventSystem.current.currentSelectedGameObject.name);

GameGUI.globalLevel = 79;
// From chapter 0, level 79, the next level is chapter 1, level 0, which the rebuilt label shows as
// Level 2-1.
candy.ButtonNextLevel_Pressed ();
Scenes.Run (1f);
Console.WriteLine ("next level: scene " + SceneManager.GetActiveScene ().name + ", label \"" + CPauseMenu.Instance.LevelText.text + "\"");
Console.WriteLine ("read back: music muted " + MusicEffect.isMute + ", sound muted " + SoundEffect.isMute + ", timer " + GameGUI.enabledTimer);
CPauseMenu.Instance.LevelListButton_Press ();
Scenes.Run (1f);
// LevelsScene has no builder, so nothing is rebuilt; MusicEffect.instance still names the
// destroyed component, last given the menu music.
Console.WriteLine ("level list: scene " + SceneManager.GetActiveScene ().name + ", menu music playing " + MusicEffect.instance.source.isPlaying + " (music muted " + MusicEffect.isMute + ")");
