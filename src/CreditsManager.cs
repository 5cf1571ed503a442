/*
 * Cycles two credit textures on the Credits object while fading this object's renderer: a 3 s
 * delay, fade in, a 2 s hold, fade out, texture swap, then repeat.
 */
using UnityEngine;

public class CreditsManager : MonoBehaviour 
{
	private GameObject creditsPanel;
	private Color fadeColor;
	
	public Texture[] arrayCredits = new Texture[2];
	
	// Use this for initialization
	void Start () 
	{

		creditsPanel = GameObject.Find("Credits");
		fadeColor = GetComponent<Renderer>().material.color;
		fadeColor.a = 0f;
		
		GetComponent<Renderer>().material.color = fadeColor;
		InvokeRepeating("FadeIn",3f,0.03f);
	}
	
	
	void ChangeCredits()
	{
		// Any texture other than arrayCredits[1] is replaced by arrayCredits[1].
		if(creditsPanel.GetComponent<Renderer>().material.mainTexture == arrayCredits[1])
		{
			creditsPanel.GetComponent<Renderer>().material.mainTexture = arrayCredits[0];
		}
		else
		{
			creditsPanel.GetComponent<Renderer>().material.mainTexture = arrayCredits[1];
		}
	}
	
	void FadeIn()
	{
		// At 0.01 alpha per tick, the first fade-in at 0.03 s ticks takes about 3 s; later
		// fade-ins and every fade-out tick every 0.01 s and take about 1 s.
		fadeColor.a += 0.01f;
		if (fadeColor.a > 1f)
		{
			fadeColor.a = 1f;
			CancelInvoke("FadeIn");
			InvokeRepeating("FadeOut",2f,0.01f);
		}
		
		GetComponent<Renderer>().material.color = fadeColor;
	}
	
	void FadeOut()
	{
		fadeColor.a -= 0.01f;
		if (fadeColor.a < 0f)
		{
			fadeColor.a = 0f;
			CancelInvoke("FadeOut");
			
			ChangeCredits();
			InvokeRepeating("FadeIn",0.01f,0.01f);
		}
		
		GetComponent<Renderer>().material.color = fadeColor;
	}
}
