/*
 * Sends the player back to the main menu scene when this collider is pressed and released without
 * the pointer leaving it in between.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BackToMainMenu : MonoBehaviour
{
	bool wasClicked = false;


	public GameObject mainMenuRequestor;


	public void Start ()
	{
	}
	
	public void Update ()
	{
	}

	
	public void OnMouseDown()
	{
		wasClicked = true;


		Activate();
	}

	
	public void OnMouseUp()
	{
		// Unity sends OnMouseUp to the pressed collider even after a drag away; OnMouseExit clears
		// the flag, so only in-place releases load MainMenu.
		if (wasClicked)
		{
			wasClicked = false;

			SoundEffect.Play(Sound.button);

			GameGUI.currentChoose = 0;
			TransitionManager.instance.LoadScene("MainMenu",true);
		}
	}

	public void OnMouseEnter()
	{
		if (wasClicked)
			Activate();
	}

	
	public void OnMouseExit()
	{
		wasClicked = false;
		
		Deactivate();
	}
	

	// Useful members

	public void Activate()
	{
	}

	public void Deactivate()
	{
	}
}
