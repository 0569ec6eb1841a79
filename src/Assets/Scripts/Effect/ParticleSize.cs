using UnityEngine;

// Makes a particle grow or shrink, then despawn it
public class ParticleSize : MonoBehaviour
{
	public float lifespan;
	public float maxSize;
	public bool shrink, disable;

	// Initialisation
	void Start ()
	{
		ResetScale();
	}
	
	// Updates all variables
	void FixedUpdate ()
	{
		// If the particle is shrinking
		if(shrink)
		{	
			// A lifespan of zero or less despawns at once, before the step below divides by it.
			if(lifespan <= 0 || transform.localScale.x <= 0)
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
				// Each step changes x and y by maxSize·dt/lifespan. For example, maxSize 1,
				// lifespan 0.5 and dt 0.02 give 0.04. z stays 0.
				transform.localScale -= new Vector3(maxSize * Time.deltaTime / lifespan, maxSize * Time.deltaTime / lifespan, 0);
			}
		}
		// Otherwise, growing
		else
		{
			if(lifespan <= 0 || transform.localScale.x >= maxSize)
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
				transform.localScale += new Vector3(maxSize * Time.deltaTime / lifespan, maxSize * Time.deltaTime / lifespan, 0);
			}
		}
	}
	
	// Resets scale to its original value (for pooled particles re-using registers)
	public void ResetScale()
	{
		// Shrinking starts from maxSize and growing from 0. GenerateParticles calls this before
		// reactivating a pooled particle.
		if(shrink)
		{
			transform.localScale = new Vector3(maxSize, maxSize, 0);
		}
		else
		{
			transform.localScale = new Vector3(0, 0, 0);
		}
	}
}
