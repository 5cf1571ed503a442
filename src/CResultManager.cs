/*
 * Drives the level-complete panel: shows the result box with up to three animated stars, swaps in
 * a localized high-score title, and routes the level list, replay, next level and achievements
 * buttons. Awake keeps a single instance for Instance, Start hides the stars and the achievements
 * button and loads the localized title sprites, and ShowResulManagerBox reveals the panel. On the
 * googleplay Android build it then polls sign-in once per second to show or hide the achievements
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class CResultManager : MonoBehaviour
{
	public static CResultManager _instance;
	public GameObject endGirlCanvas;
	public GameObject PanelResult;
	public Button ButtonLevelList;
	public Button ButtonReload;
	public Button ButtonNextLevel;
	public Button ButtonGoogleAchievements;
	public Button ButtonPauseGame;
	public Image ImageDragon;
	public Image ImageStar1;
	public Image ImageStar2;
	public Image ImageStar3;
	public Image ImageLevelCompleteText;
	
	public Sprite SpriteLevelCompleteText;
	public Sprite SpriteLevelCompleteHighText;


	
	
	
	public static CResultManager Instance
	{
		get { return _instance; }
	}
	
	void Awake()
	{
		// A duplicate removes just its own component and leaves the registered instance untouched.
		if (_instance != null && _instance != this)
		{
			Destroy(this);
			return;
		}
		_instance = this;
	}
	// Use this for initialization
	void Start()
	{
		ButtonGoogleAchievements.gameObject.SetActive(false);
		
		SpriteLevelCompleteText		= Localization.getLocalizedSprite("levelcompletedtext");
		SpriteLevelCompleteHighText = Localization.getLocalizedSprite("newhighscoretext");
		
		ImageLevelCompleteText.sprite = SpriteLevelCompleteText;
		
		ImageStar1.gameObject.SetActive(false);
		ImageStar2.gameObject.SetActive(false);
		ImageStar3.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	public void ShowResulManagerBox(bool isHighScore, int numberStars)
	{
		if (ButtonPauseGame.gameObject.activeSelf)
			ButtonPauseGame.gameObject.SetActive(false);
		
		PanelResult.gameObject.SetActive(true);
		
		if (isHighScore) 
		{
			ImageLevelCompleteText.sprite = SpriteLevelCompleteHighText;
			// Moves the high-score title up 35 units in world position, keeping x and z.
			ImageLevelCompleteText.rectTransform.position = new Vector3(ImageLevelCompleteText.rectTransform.position.x, ImageLevelCompleteText.rectTransform.position.y + 35f, ImageLevelCompleteText.rectTransform.position.z);
			
		}
		
		ShowStars(numberStars);
		
		if(GamePlay.isConsole)
			ButtonNextLevel.Select();
		
		if (GamePlay.androidversion == AndroidVersion.googleplay)
		{
			// The first check runs after 0.01 s, then every second; nothing in this class cancels
			// the repeat.
			InvokeRepeating("isAuthenticated", 0.01f, 1f);
		}
		else
			ButtonGoogleAchievements.gameObject.SetActive(false);
	}
	
	public void HideResulManagerBox()
	{
		PanelResult.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Each star count from 1 to 3 activates and animates that many stars; other counts show none,
	/// but endGirlCanvas still turns on when assigned.
	/// </summary>
	public void ShowStars(int numberStars)
	{
		if (numberStars == 1)
		{
			ImageStar1.gameObject.SetActive(true);
			ImageStar1.GetComponent<Animator>().Play("Star1");
		}
		
		if (numberStars == 2)
		{
			ImageStar1.gameObject.SetActive(true);
			ImageStar2.gameObject.SetActive(true);
			
			ImageStar1.GetComponent<Animator>().Play("Star1");
			ImageStar2.GetComponent<Animator>().Play("Star2");
		}
		
		if (numberStars == 3)
		{
			ImageStar1.gameObject.SetActive(true);
			ImageStar2.gameObject.SetActive(true);
			ImageStar3.gameObject.SetActive(true);
			
			ImageStar1.GetComponent<Animator>().Play("Star1");
			ImageStar2.GetComponent<Animator>().Play("Star2");
			ImageStar3.GetComponent<Animator>().Play("Star3");
		}
		
		if ( endGirlCanvas != null ) 
		{
			endGirlCanvas.SetActive(true);
		}
	}
	
	public void ButtonLevelList_Pressed()
	{
		SoundEffect.Play(Sound.button);
		MusicEffect.Play(Music.menumusic);
		TransitionManager.instance.LoadScene("LevelsScene",true);
	}
	
	public void ButtonReload_Pressed()
	{
		SoundEffect.Play(Sound.button);
		
		if (GameGUI.globalChapter > 5)
			TransitionManager.instance.LoadScene("GameScene3D",true);
		else
			TransitionManager.instance.LoadScene("GameScene",true);
	}
	
	public void ButtonNextLevel_Pressed()
	{
		SoundEffect.Play(Sound.button);
		// Levels run 0 to 79 per chapter; from 79 the chapter advances up to 7, and at chapter 7
		// the last level loads again.
		if (GameGUI.globalLevel < 79)
		{        
			GameGUI.globalLevel++;
		}
		else
		{
			if (GameGUI.globalChapter < 7) 
			{
				GameGUI.globalChapter++;
				GameGUI.globalLevel = 0;
			}
		}
		
		if (GameGUI.globalChapter > 5)
			TransitionManager.instance.LoadScene("GameScene3D",true);
		else
			TransitionManager.instance.LoadScene("GameScene",true);
	}
	
	public void ButtonAchievements_Pressed()
	{
		SoundEffect.Play(Sound.button);
		// Without an authenticated local user the press only plays the click sound.
		if ( Social.localUser.authenticated ) 
		{
			Social.ShowAchievementsUI();
		}
	}
	
	void isAuthenticated()
	{
		// Rechecked on every tick so the button appears or disappears as sign-in state changes.
		if (GamePlay.androidversion == AndroidVersion.googleplay)
		{
			if (Social.localUser.authenticated)
				ButtonGoogleAchievements.gameObject.SetActive(true);
			else
				ButtonGoogleAchievements.gameObject.SetActive(false);
		}
	}
}
