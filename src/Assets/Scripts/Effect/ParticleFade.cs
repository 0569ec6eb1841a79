using UnityEngine;

// Makes a particle fade, then despawn it
public class ParticleFade : MonoBehaviour
{
	public float lifespan;
	public bool disable;

	// Initialisation
	void Start ()
	{
		ResetOpacity();
	}
	
	// Updates all variables
	void FixedUpdate ()
	{	
		// At end of life, pooled particles (disable) deactivate and others are destroyed.
		if(lifespan <= 0 || GetComponent<SpriteRenderer>().color.a <= 0)
		{
			if(disable)
			{
				gameObject.SetActive(false);
			}
			else
			{
				Destroy(gameObject);
			}
		}
		else
		{
			// Decreases object's opacity
			GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, Time.deltaTime / lifespan);
		}
	}
	
	// Resets opacity to its original value (for pooled particles re-using registers)
	public void ResetOpacity()
	{
		// This adds 1 - a, so alpha ends at exactly 1 and RGB is unchanged.
		GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 1 - GetComponent<SpriteRenderer>().color.a);
	}
}
