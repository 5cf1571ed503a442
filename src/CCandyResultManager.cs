/*
 * Shows the level-won popup with score, target and animated stars, and routes its buttons to the
 * level list, a replay or the next level. Awake keeps one instance reachable through Instance so
 * gameplay code can call ShowResulManagerBox, which fills texts from the static GameGUI chapter,
 * level and three-star threshold before starting the ShowStars coroutine. Every navigation path
 * picks GameScene3D for chapters above 5 and GameScene otherwise.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CCandyResultManager : MonoBehaviour
{
    public static CCandyResultManager _instance;
    public GameObject ButtonPauseGame;
    public Button ButtonNext;
    public GameObject WinPopup;
    public Text LevelCompletedText;
    public Text TargetText;
	public Text TargetNumberText;
	public GameObject targetIconTack;
	public Text LevelText;
	public Text ScoreText;
	public Text ScoreNumberText;

    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;

	public GameObject Confetti;





    public static CCandyResultManager Instance
    {
        get { return _instance; }
    }
    
    void Awake()
    {
        // A second copy removes only this component, not its GameObject, leaving the first
        // registered instance in place.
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
        
    }
    
    // Update is called once per frame
    void Update()
    {
    }
    
    public void ShowResulManagerBox(bool isHighScore, int numberStars, int yourScore)
    {
		if (ButtonPauseGame.activeSelf)
            ButtonPauseGame.SetActive(false);

		// The target icon stays visible only when the score reaches the three-star threshold; with
		// threshold 5000 and score 4200 it is hidden.
		if (GameGUI.star3Points > yourScore)
		{
			targetIconTack.SetActive(false);
		}



		TargetNumberText.text = GameGUI.star3Points.ToString();
		// Chapter and level are zero-based, so chapter 1, level 4 reads as 2-5.
		LevelText.text = Localization.getLocalizedString("level") + " " + (GameGUI.globalChapter + 1) + "-" + (GameGUI.globalLevel + 1);
		ScoreNumberText.text = yourScore.ToString();

        WinPopup.SetActive(true);

		Confetti.SetActive(true);

        StartCoroutine(ShowStars(numberStars));

        ButtonNext.Select();
    }
    
    public void HideResulManagerBox()
    {
        WinPopup.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stars appear after a 0.6 s delay, one by one, 0.4 s and then 0.5 s apart; counts other than
    /// 1 to 3 show none.
    /// </summary>
    IEnumerator ShowStars(int numberStars)
    {
        yield return new WaitForSeconds(0.6f);

        if (numberStars == 1)
        {
            Star1.gameObject.SetActive(true);
        }

        if (numberStars == 2)
        {
            Star1.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.4f);
            Star2.gameObject.SetActive(true);
        }

        if (numberStars == 3)
        {
            Star1.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.4f);
            Star2.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            Star3.gameObject.SetActive(true);
        }
    }

    public void ButtonLevelList_Pressed()
    {
        MusicEffect.Play(Music.menumusic);
        TransitionManager.instance.LoadScene("LevelsScene",true);
    }
    
    public void ButtonReload_Pressed()
    {
        if (GameGUI.globalChapter > 5)
            TransitionManager.instance.LoadScene("GameScene3D",true);
        else
            TransitionManager.instance.LoadScene("GameScene",true);
    }
    
    public void ButtonNextLevel_Pressed()
    {
        // Each chapter holds levels 0 to 79; from 79 the chapter advances, capped at 5 for the
        // candybombs_amazon variant and 7 otherwise, and at the cap the same level loads again.
        if (GameGUI.globalLevel < 79)
        {        
            GameGUI.globalLevel++;

        }
        else
        {
            if (GamePlay.otherversion == OtherVersion.candybombs_amazon)
            {
                if (GameGUI.globalChapter < 5)
                {
                    GameGUI.globalChapter++;
                    GameGUI.globalLevel = 0;
                }
            }
            else
            {
                if (GameGUI.globalChapter < 7)
                {
                    GameGUI.globalChapter++;
                    GameGUI.globalLevel = 0;
                }


            }
        }
        
        // Example: chapter 5, level 79 outside the amazon variant becomes chapter 6, level 0 and
        // loads GameScene3D.
        if (GameGUI.globalChapter > 5)
            TransitionManager.instance.LoadScene("GameScene3D",true);
        else
            TransitionManager.instance.LoadScene("GameScene",true);
    }
}
