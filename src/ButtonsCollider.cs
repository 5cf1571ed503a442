/*
 * Tags a collider with the popup or navigation option it stands for.
 */
using UnityEngine;

public class ButtonsCollider : MonoBehaviour 
{
	
	public enum idOption
	{
		worlds,
		btnYes,
		btnNo,
		nextLevel,
		prevLevel
	}

	public idOption option;
}
