/*
 * Runs the in-game pause menu: toggles the static GameGUI.gamePaused flag, animates the button
 * panel in and out, and handles its level list, replay, timer, music and sound buttons. PauseGame
 * is the single toggle, reached from the on-screen pause button, the Escape, Pause and Menu keys,
 * and a transparent IMGUI button that covers the screen beside the panel while it is open. Start
 * syncs each toggle button's sprite and sprite state with the current mute and timer flags, and
 * each toggle handler writes its new flag to PlayerPrefs and saves at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CPauseMenu : MonoBehaviour
{
	public static CPauseMenu _instance; 

	public GameObject PanelButtons;
	public AnimatedButton	PauseButton;
	public Button LevelListButton;
	public Button timerButton;
	public Button MusicButton;
	public Button AudioButton;


	public Text LevelText;
	public Text LevelText2;

	
	public Sprite sprMusicOff;
	public SpriteState sstMusicOff;
	
	public Sprite sprMusicOn;
	public SpriteState sstMusicOn;
	
	
	public Sprite sprAudioOff;
	public SpriteState sstAudioOff;
	
	public Sprite sprAudioOn;
	public SpriteState sstAudioOn;

	public Sprite sprTimerOff;
	public SpriteState sstTimerOff;
	
	public Sprite sprTimerOn;
	public SpriteState sstTimerOn;


	public GameObject zzTimer;

	//is set to true when the pause menu is shown
	bool isShow = false;

	/// <summary>
	/// Evaluated once when the component is created, so it keeps the screen width of that moment;
	/// at 1000 px wide it is 200.
	/// </summary>
	private float maxLeft = Screen.width/5f;

	public GUISkin guiskin;

	public static CPauseMenu Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(this);
			return;
		}
		_instance = this;
	}




	// Use this for initialization
	void Start () {
		if ( MusicEffect.isMute ) {
			MusicButton.image.sprite = sprMusicOff;
			MusicButton.spriteState = sstMusicOff;
		} else {
			MusicButton.image.sprite = sprMusicOn;
			MusicButton.spriteState = sstMusicOn;
		}

		if ( SoundEffect.isMute ) {
			AudioButton.image.sprite = sprAudioOff;
			AudioButton.spriteState = sstAudioOff;
		} else {
			AudioButton.image.sprite = sprAudioOn;
			AudioButton.spriteState = sstAudioOn;
		}

		if (GameGUI.enabledTimer == false) {
			timerButton.image.sprite = sprTimerOff;
			timerButton.spriteState = sstTimerOff;
		} else {
			timerButton.image.sprite = sprTimerOn;
			timerButton.spriteState = sstTimerOn;
		}

		zzTimer.SetActive (GameGUI.enabledTimer);
		
		LevelText.text = Localization.getLocalizedString ("level") + " " +  (GameGUI.globalChapter + 1) + "-" + (GameGUI.globalLevel + 1);
		LevelText2.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		// Pause keys are ignored before play starts, after the level ends, and once
		// LevelListButton_Press clears gamePlaying.
		if (GameGUI.gamePlaying && !GameGUI.gameFinished) {
			if (Input.GetKeyUp (KeyCode.Escape) || Input.GetKeyUp (KeyCode.Pause) || Input.GetKeyUp(KeyCode.Menu)) {
				SoundEffect.Play (Sound.button);
				PauseGame ();
			}
		}
	}



	void OnGUI()
	{
		// Lower depth draws on top, so -3 keeps this overlay above IMGUI layers with higher depth.
		GUI.depth = -3;
		GUI.skin = guiskin;
		
		//ui area handling
		if(isShow){
			// Covers everything right of the left fifth; at 1000 by 600 the rect is x 200, width
			// 800, full height, and a tap there runs PauseGame again, which takes the hide path.
			if(GUI.Button(new Rect(maxLeft, 0, Screen.width-(maxLeft), Screen.height), string.Empty, "trans_button"))
			{
				SoundEffect.Play (Sound.button);
				PauseGame ();
			}
		}
		
		
	}





	public void PauseButton_Press () {
		SoundEffect.Play (Sound.button);
		PauseGame ();
	}

	public void LevelListButton_Press()
	{
		SoundEffect.Play (Sound.button);
		HideMenuButtons();
		GameGUI.gamePlaying = false;
		MusicEffect.Play (Music.menumusic);
		TransitionManager.instance.LoadScene("LevelsScene",true);
	}

	public void ReplayButton_Press()
	{
		SoundEffect.Play (Sound.button);
		if (GameGUI.globalChapter > 5)
			TransitionManager.instance.LoadScene("GameScene3D",true);
		else
			TransitionManager.instance.LoadScene("GameScene",true);
	}

	public void HideTimerButton_Press()
	{
		SoundEffect.Play (Sound.button);
		GameGUI.enabledTimer = !GameGUI.enabledTimer;
		
		zzTimer.SetActive (GameGUI.enabledTimer);
		
		if ( GameGUI.enabledTimer == false ) {
			timerButton.image.sprite = sprTimerOff;
			timerButton.spriteState = sstTimerOff;
		} else {
			timerButton.image.sprite = sprTimerOn;
			timerButton.spriteState = sstTimerOn;
		}

		// Stored as 1 when the timer is shown and 0 when hidden.
		PlayerPrefs.SetInt ("timerStateOn", GameGUI.enabledTimer ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public void MusicButton_Press()
	{
		SoundEffect.Play (Sound.button);
		MusicEffect.isMute = !MusicEffect.isMute;
		
		if ( MusicEffect.isMute ) {
			MusicEffect.Stop ();
			MusicButton.image.sprite = sprMusicOff;
			MusicButton.spriteState = sstMusicOff;
		} else {
			MusicEffect.Play (Music.gamemusic);
			MusicButton.image.sprite = sprMusicOn;
			MusicButton.spriteState = sstMusicOn;
		}
		
		PlayerPrefs.SetInt ("MusicOn", MusicEffect.isMute ? 1 : 0);


		PlayerPrefs.Save ();
	}

	public void AudioButton_Press()
	{
		SoundEffect.Play (Sound.button);
		SoundEffect.isMute = !SoundEffect.isMute;
		
		if ( SoundEffect.isMute ) {
			AudioButton.image.sprite = sprAudioOff;
			AudioButton.spriteState = sstAudioOff;
			SoundEffect.Stop ();
		} else {
			AudioButton.image.sprite = sprAudioOn;
			AudioButton.spriteState = sstAudioOn;
			SoundEffect.Play (Sound.button);
		}
		
		PlayerPrefs.SetInt ("SoundOn", SoundEffect.isMute ? 1 : 0);

		PlayerPrefs.Save ();
	}


	public void ShowMenuButtons()
	{

		PanelButtons.SetActive (true);
		PanelButtons.GetComponent<Animator>().Play ("PauseMenu");
		isShow = true;
	}

	public void HideMenuButtons()
	{
		// Only plays the hide animation; PanelButtons itself is not deactivated here.
		PanelButtons.GetComponent<Animator>().Play ("PauseMenu_Hide");


		isShow = false;
	}

	public void PauseGame()
	{
		
		GameGUI.gamePaused = !GameGUI.gamePaused;
		// The panel opens only when the flag has just turned true and PanelButtons is inactive;
		// every other case takes the hide path and clears UI selection.
		if(!PanelButtons.activeSelf && GameGUI.gamePaused)
		{
			ShowMenuButtons();
			// On consoles the level list button gets controller focus, except in the
			// candybombs_amazon variant.
			if(GamePlay.isConsole)
            {
                if(GamePlay.otherversion != OtherVersion.candybombs_amazon)
                    LevelListButton.Select();
            }
        }
        else
        {
            
            HideMenuButtons();
            EventSystem.current.SetSelectedGameObject(null);
        }
        
       
        
        
    }

}
