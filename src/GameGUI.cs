using UnityEngine;

/// <summary>
/// The game scene's level state, which the menus share through static fields.
/// </summary>
public class GameGUI : MonoBehaviour
{
	public static int currentChoose;
	public static int star3Points;
	public static int globalChapter;
	public static int globalLevel;

	public static bool enabledTimer;
	public static bool gamePlaying;
	public static bool gameFinished;
	public static bool gamePaused;

	void Awake ()
	{
		// CPauseMenu saves 1 when the timer is on; it is on until first saved.
		enabledTimer = PlayerPrefs.GetInt ("timerStateOn", 1) == 1;
	}
}
