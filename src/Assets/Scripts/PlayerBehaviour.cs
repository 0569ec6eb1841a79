/*
 * Spawns an explosion effect parented to the player at start. The object dies either on hitting a
 * "PlayerColliders"-tagged object or after a delay set by DestroyDelayed. Both routes burst 128
 * particles, play the death clip, then destroy it. Touching an object named "BlueGearInactive"
 * renames it, moves it to layer 13, and sends it toward the RedBoss object, or toward (0,10,0)
 * when no RedBoss exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerBehaviour : MonoBehaviour {

	public GameObject explosionPrefab;

	/// <summary>
	/// -1 means no timed destruction is pending; any other value counts down and triggers the death
	/// sequence once it is no longer positive.
	/// </summary>
	private float destroyIn = -1;

	public AudioClip playerDeathAudio;

	// Use this for initialization
	void Start () {

		Explode(0.5f,0.5f);

	}
	
	void FixedUpdate () {

		// Once the countdown is no longer positive, and the value is not the -1 sentinel, the
		// death sequence runs; e.g. DestroyDelayed(0.1) with a 0.02 step ends after about five
		// steps.
		if(destroyIn > 0){

			destroyIn -= Time.deltaTime;

		} else if (destroyIn != -1){

			if(gameObject.GetComponent<GenerateParticles>()!=null){

				// Each of the 128 bursts rerolls speed and lifespan between 1 and 2, so the
				// particles spread unevenly.
				for(int i = 0;i<128;i++){
					gameObject.GetComponent<GenerateParticles>().baseSpeed = 1.0f + Random.value;
					gameObject.GetComponent<GenerateParticles>().lifespan = 1.0f + Random.value;
					gameObject.GetComponent<GenerateParticles>().Generate();
				}

			}
			ControllerBehaviour.PlayAudio(playerDeathAudio,1);
			Destroy(gameObject);

		}
	
	}

	void OnCollisionEnter2D (Collision2D coll){

		if(coll.gameObject.tag == "PlayerColliders"){
			if(gameObject.GetComponent<GenerateParticles>()!=null){

				for(int i = 0;i<128;i++){
					gameObject.GetComponent<GenerateParticles>().baseSpeed = 1.0f + Random.value;
					gameObject.GetComponent<GenerateParticles>().lifespan = 1.0f + Random.value;
					gameObject.GetComponent<GenerateParticles>().Generate();
				}		

			}
			ControllerBehaviour.PlayAudio(playerDeathAudio,1);
			Destroy(gameObject);
		}
		
		if(coll.gameObject.name == "BlueGearInactive"){
			coll.gameObject.name = "BlueGearActive";
			
			coll.gameObject.layer = 13;
			
			if(coll.gameObject.GetComponent<MoveTowardsTarget>() != null){
				
				if(GameObject.Find("RedBoss") != null){
					
					coll.gameObject.GetComponent<MoveTowardsTarget>().useObject = true;
					coll.gameObject.GetComponent<MoveTowardsTarget>().targetObject = GameObject.Find("RedBoss");
					
				} else {
					
					coll.gameObject.GetComponent<MoveTowardsTarget>().useObject = false;
					coll.gameObject.GetComponent<MoveTowardsTarget>().target = new Vector3(0,10,0);
					
				}
				
				coll.gameObject.GetComponent<MoveTowardsTarget>().movementSpeed = 1.0f;
				
			}
			
		}

	}

	void Explode(){

		GameObject tempExp = Instantiate(explosionPrefab,transform.position,Quaternion.identity) as GameObject;

		tempExp.transform.parent = gameObject.transform;

		if(tempExp.GetComponent<ParticleSize>() != null){
			
			tempExp.GetComponent<ParticleSize>().maxSize = 0.5f;
			tempExp.GetComponent<ParticleSize>().lifespan = 0.5f;
			tempExp.GetComponent<ParticleSize>().shrink = false;
			
		}
		
		if(tempExp.GetComponent<ParticleFade>() != null){
			
			tempExp.GetComponent<ParticleFade>().lifespan = 0.5f;
			
		}

	}

	/// <summary>
	/// The explosion starts at full size rather than shrinking, and its size and fade share one
	/// lifespan.
	/// </summary>
	void Explode(float size,float lifespan){

		GameObject tempExp = Instantiate(explosionPrefab,transform.position,Quaternion.identity) as GameObject;
		
		tempExp.transform.parent = gameObject.transform;
		
		if(tempExp.GetComponent<ParticleSize>() != null){
			
			tempExp.GetComponent<ParticleSize>().maxSize = size;
			tempExp.GetComponent<ParticleSize>().lifespan = lifespan;
			tempExp.GetComponent<ParticleSize>().shrink = false;
			
		}
		
		if(tempExp.GetComponent<ParticleFade>() != null){
			
			tempExp.GetComponent<ParticleFade>().lifespan = lifespan;
			
		}

	}
	
	public void DestroyDelayed(float time){

		destroyIn = time;
		
	}

}
