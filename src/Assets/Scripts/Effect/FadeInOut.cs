/*
 * Each physics step, pulses the alpha of the SpriteRenderer, or of a Text if there is no
 * SpriteRenderer, between 0.2 and 1 and leaves RGB unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInOut : MonoBehaviour {
	public float period, offset;
	private Color baseColour;

	// Initialisation
	void Start ()
	{
	
	}
	
	// Updates all variables
	void FixedUpdate ()
	{
		if(GetComponent<SpriteRenderer>())
		{
			// Keeps RGB but resets alpha to 1, so the previous step's fade does not build up.
			baseColour = GetComponent<SpriteRenderer>().color * new Color(1, 1, 1, 0) + new Color(0, 0, 0, 1);
			GetComponent<SpriteRenderer>().color = baseColour * new Color(1, 1, 1, 0.4f * Mathf.Sin(Mathf.PI * 2 * (Time.time/period + offset)) + 0.6f);
		}
		else if(GetComponent<Text>())
		{
			baseColour = GetComponent<Text>().color * new Color(1, 1, 1, 0) + new Color(0, 0, 0, 1);
			GetComponent<Text>().color = baseColour * new Color(1, 1, 1, 0.4f * Mathf.Sin(Mathf.PI * 2 * (Time.time/period + offset)) + 0.6f);
		}
	}
}
