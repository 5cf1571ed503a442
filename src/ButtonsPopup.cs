/*
 * Swaps this sprite button's image by pointer state: sprites[0] at rest or after exit, sprites[1]
 * on hover, sprites[2] while pressed.
 */
using UnityEngine;

public class ButtonsPopup : MonoBehaviour 
{

	private bool wasClicked = false;

	public Sprite[] sprites = new Sprite[3];
	
	
	void OnMouseDown()
	{
		wasClicked = true;

		// Needs at least three assigned sprites, or these index reads fail.
		transform.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[2];
		Activate();
	}
	
	
	
	
	void OnMouseUp()
	{
		if (wasClicked)
		{
			wasClicked = false;
		}
	}
	
	
	
	
	void OnMouseEnter()
	{
		transform.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];

		if (wasClicked)
			Activate();
	}
	
	
	
	void OnMouseExit()
	{
		wasClicked = false;

		transform.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
		Deactivate();
	}
	
	
	
	
	// Useful members
	
	void Activate()
	{
	}
	
	
	
	void Deactivate()
	{
	}
}
