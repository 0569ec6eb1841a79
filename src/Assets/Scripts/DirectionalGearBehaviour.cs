/*
 * Moves its object straight toward destination each frame and destroys it once it is within
 * distanceThreshold.
 */
using UnityEngine;

public class DirectionalGearBehaviour : MonoBehaviour {

	public Vector3 destination;
	public float movementSpeed;
	public float distanceThreshold = .01f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame's step is movementSpeed/10, capped at the remaining distance so the object
		// never overshoots.
		transform.position += Vector3.Normalize (destination - transform.position) * Mathf.Min (movementSpeed / 10, Vector3.Magnitude (destination - transform.position));
		if (Vector3.Magnitude (destination - transform.position) < distanceThreshold) {
			Destroy (gameObject);
		}
	}
}
