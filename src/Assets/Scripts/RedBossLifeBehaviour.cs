/*
 * Orbits its object around origin, relative to its parent, while pulsing the radius sinusoidally;
 * Calibrate turns the current offset into the starting radius and angle.
 */
using UnityEngine;

public class RedBossLifeBehaviour : MonoBehaviour {

	public Vector3 origin;
	public float deltaAmplitude;
	public float period;
	public float offset;
	public float angularSpeed;

	private float angle;
	private Vector3 baseVect;
	private float baseMag;

	// Use this for initialization
	void Start () {
		Calibrate ();

		transform.position = transform.parent.position;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		angle += angularSpeed;
		baseVect = new Vector3 (baseMag * Mathf.Cos (angle / 180 * Mathf.PI), baseMag * Mathf.Sin (angle / 180 * Mathf.PI), 0f);
		float delta = Mathf.Sin ((Time.time/period + offset) * 2 * Mathf.PI) * deltaAmplitude + 1;
		Vector3 vect = baseVect * delta;
		transform.position = origin + vect + transform.parent.position;
	}

	public void Calibrate() {
		baseVect = transform.position - origin;
		baseMag = Vector3.Magnitude (baseVect);
		// Atan covers only -90 to 90 degrees, so negative x adds 180; offset (-1, 1) gives -45 +
		// 180 = 135.
		angle = 180 * Mathf.Atan (baseVect.y / baseVect.x) / Mathf.PI;
		if (baseVect.x < 0) {
			angle += 180f;
		}
	}
}
