using UnityEngine;

// Pulses a group object from point X
public class PulseFromOrigin : MonoBehaviour {
	public Vector3 origin;
	public float deltaAmplitude;
	public float period, offset;
	private Vector3 baseVect;

	// Initialisation
	void Start ()
	{
		Calibrate();
	}
	
	// Updates all variables
	void Update ()
	{	
		// The scale runs between 1 - deltaAmplitude and 1 + deltaAmplitude. For example, 0.1 gives
		// 0.9 to 1.1 of the calibrated offset.
		float modifier = Mathf.Sin((Time.time/period + offset) * Mathf.PI * 2) * deltaAmplitude + 1;
		Vector3 resultVect = baseVect * modifier;
		transform.position = origin + resultVect;
	}
	
	// Get A-B
	public void Calibrate()
	{
		// Call this again after moving the object, since Update overwrites position from baseVect
		// every frame.
		baseVect = transform.position - origin;
	}
}
