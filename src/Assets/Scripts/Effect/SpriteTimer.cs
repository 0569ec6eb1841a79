/*
 * Steps through the sprites from last to first over timerDuration, then destroys its object even
 * when animArray is off.
 */
using UnityEngine;

public class SpriteTimer : MonoBehaviour {
	public float timerDuration;
	public Sprite[] sprites;
	private float timer;
	public bool animArray = true;
	
	// Initialisation
	void Start ()
	{
		if(animArray)
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = sprites[sprites.Length - 1];
		}
	}
	
	// Updates all variables
	void FixedUpdate ()
	{
		timer += Time.deltaTime;
		if(animArray)
		{
			// For example, with 4 sprites at 30% of the duration, 4 × 0.7 = 2.8, which floors to
			// index 2; the clamp keeps the index in range at both ends.
			int spriteIndex = Mathf.FloorToInt(Mathf.Clamp(sprites.Length * (1 - (timer / timerDuration)), 0f, sprites.Length - 1));
			gameObject.GetComponent<SpriteRenderer>().sprite = sprites[spriteIndex];
		}
		if(timer >= timerDuration)
		{
    		Destroy(gameObject);
		}
	}
}
