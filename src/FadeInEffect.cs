/*
 * Fades this renderer's material from transparent to opaque after startTime, adding 0.01 alpha
 * every fadeTimeInterval seconds.
 */
using UnityEngine;

public class FadeInEffect : MonoBehaviour
{
	public float startTime;
	public float fadeTimeInterval;
	
	private Color fadeColor;
	
	
	void Start()
	{
		fadeColor = GetComponent<Renderer>().material.color;
		fadeColor.a = 0f;
		GetComponent<Renderer>().material.color = fadeColor;
		
		InvokeRepeating("FadeIn",startTime,fadeTimeInterval);
	}
	
	
	
	void FadeIn()
	{
		fadeColor.a += 0.01f;
		// About 100 ticks reach full opacity; at an interval of 0.02 s that is roughly 2 s.
		if (fadeColor.a > 1f)
		{
			fadeColor.a = 1f;
			CancelInvoke("FadeIn");
		}
		
		GetComponent<Renderer>().material.color = fadeColor;
	}
	
	
	
	
}
