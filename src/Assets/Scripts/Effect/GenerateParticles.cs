/*
 * Emits particles around this object, either every physics step or once per delay. It reuses
 * inactive children of a shared, named pool object, and creates new particles when none are free.
 * It then sets their speed, direction and lifespan.
 */
using UnityEngine;

public class GenerateParticles : MonoBehaviour {
	public GameObject particle, particlePoolPrefab;
	public bool usePool;
	public float radius, baseSpeed, lifespan, delay;
	private GameObject particlePoolObject;
	private float timer;

	// Initialisation
	void Start ()
	{
		// All emitters whose pool prefab has the same name share one pool, found by name. The
		// first emitter creates it under "Pools", which must already exist.
		if(GameObject.Find(particlePoolPrefab.name))
		{
			particlePoolObject = GameObject.Find(particlePoolPrefab.name);
		}
		else
		{
			GameObject temp = Instantiate(particlePoolPrefab, transform.position, Quaternion.identity) as GameObject;
			temp.transform.SetParent(GameObject.Find("Pools").transform);
			temp.name = particlePoolPrefab.name;			
			particlePoolObject = temp;
		}
	}
	
	// Updates all variables
	void FixedUpdate ()
	{
		timer += Time.deltaTime;
		// A delay of zero or less emits on every step. Subtracting delay rather than zeroing the
		// timer keeps the leftover time for the next emission.
		if(delay <= 0)
		{
			Generate();
		}
		else if(timer >= delay)
		{
			timer -= delay;
			Generate();
		}
	}
	
	// Generates a new particle
	public void Generate()
	{
		float lambda = Random.value * 360;
		GameObject go = null;
			
		if(usePool)
		{
			// Searches for an inactive particle in the particle pool
			foreach(Transform t in particlePoolObject.transform)
			{
				if(!t.gameObject.activeSelf)
				{
					t.position = transform.position + new Vector3(radius*Mathf.Sin(lambda), radius*Mathf.Cos(lambda), 0);

					// Resets particle registers that need resetting
					if(t.gameObject.GetComponent<ParticleSize>() != null)
					{
						// Pooled particles are deactivated, not destroyed, when their lifespan
						// ends, so they go back to the pool.
						t.gameObject.GetComponent<ParticleSize>().disable = true;
						t.gameObject.GetComponent<ParticleSize>().ResetScale();
					}
					if(t.gameObject.GetComponent<ParticleFade>() != null)
					{
						t.gameObject.GetComponent<ParticleFade>().disable = true;
						t.gameObject.GetComponent<ParticleFade>().ResetOpacity();
					}
			
					t.gameObject.SetActive(true);
					go = t.gameObject;
					break;
				}
			}
			
			// If pool is full
			if(go == null)
			{
				go = Instantiate(particle, transform.position + new Vector3(radius*Mathf.Sin(lambda),
					radius*Mathf.Cos(lambda), 0), Quaternion.identity) as GameObject;
			}
		}
		else
		{
			// Without the pool, disable is false, so these particles are destroyed when their
			// lifespan ends.
			go = Instantiate(particle, transform.position + new Vector3(radius*Mathf.Sin(lambda),
				radius*Mathf.Cos(lambda), 0), Quaternion.identity) as GameObject;
					
			// Resets particle registers that need resetting
			if(go.GetComponent<ParticleSize>() != null)
				go.GetComponent<ParticleSize>().disable = false;
			if(go.GetComponent<ParticleFade>() != null)
				go.GetComponent<ParticleFade>().disable = false;
		}
		
		// Randomises the speed of particles
		if(go.GetComponent<MoveInDirection>() != null)
		{
			// Speed falls in [baseSpeed, baseSpeed + 0.05). GenerateVector is called here because
			// Start runs only once for a reused particle.
			go.GetComponent<MoveInDirection>().movementSpeed = Random.value * 0.05f + baseSpeed;
			go.GetComponent<MoveInDirection>().angle = Random.value * 360;
			go.GetComponent<MoveInDirection>().isVector = false;
			go.GetComponent<MoveInDirection>().GenerateVector();
		}
		if(go.GetComponent<ParticleSize>() != null)
		{
			// Size and fade both take the emitter's lifespan, so they finish together.
			go.GetComponent<ParticleSize>().lifespan = lifespan;
		}
		if(go.GetComponent<ParticleFade>() != null)
		{
			go.GetComponent<ParticleFade>().lifespan = lifespan;
		}
	}
}
