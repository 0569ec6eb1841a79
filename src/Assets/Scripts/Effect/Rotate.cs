/*
 * Spins its object about Z each physics step, either by a fixed angle or at one full turn per
 * rotationTime seconds.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	public float rotationTime, rotationAngle;
	public bool useAngle;

	// Initialisation
	void Start ()
	{
		
	}
	
	// Updates all variables
	void FixedUpdate ()
	{
		if(useAngle)
		{
			transform.Rotate(0, 0, rotationAngle);
		}
		else
		{
			transform.Rotate(0, 0, 360f * (Time.deltaTime/rotationTime));
		}
	}
}
