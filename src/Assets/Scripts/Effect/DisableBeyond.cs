/*
 * Deactivates its object, rather than destroying it, once it leaves a width-by-height box centred
 * on the world origin.
 */
using UnityEngine;

public class DisableBeyond : MonoBehaviour {
	public float width, height;

	// Initialisation
	void Start ()
	{
	
	}
	
	// Updates all variables
	void Update ()
	{
		if(Mathf.Abs (transform.position.x) >= width / 2 || Mathf.Abs (transform.position.y) >= height / 2)
			transform.gameObject.SetActive(false);
	}
}
