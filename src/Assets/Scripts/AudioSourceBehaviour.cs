using UnityEngine;

/// <summary>
/// Deactivates a pooled sound object once its clip has finished, unless the source loops. An object
/// with no AudioSource is destroyed instead.
/// </summary>
public class AudioSourceBehaviour : MonoBehaviour {

	float time;
	//if there's no audioClip, this value will always stay as 0
	float lifetime;
	
	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
		if (GetComponent<AudioSource>()!= null) {
			//if no lifetime was assigned, set it to be the clip's length, if available
			if (lifetime == 0 && GetComponent<AudioSource>().clip != null) {
			 	// Adds half a second past the clip length before deactivating, so the tail is not
			 	// cut off.
			 	lifetime = GetComponent<AudioSource>().clip.length + 0.5f;
			}
			
			time += Time.deltaTime;
			
			if (time > lifetime && GetComponent<AudioSource>().loop == false) {
				// Resetting both lets a reused object work out a new lifetime from the clip it
				// holds then.
				time = 0;
				lifetime = 0;
				this.gameObject.SetActive(false);
			}
		} else {
			Destroy (this.gameObject);
		}
	}
}
