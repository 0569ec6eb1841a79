/*
 * Turns the two input axes into a direction each physics step, pushes the Rigidbody2D with an
 * impulse while it is below maxSpeed, and applies a speed-squared drag impulse.
 */
using UnityEngine;

public class MoveForces : MonoBehaviour {

	public float acceleration;
	public float deceleration;
	public float maxSpeed;
	public float axisThreshold;

	private float vdir;
	private float hdir;
	
	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {

		hdir = 0.0f;
		vdir = 0.0f;

		IntepretInputs();
	
		Rigidbody2D rb = GetComponent<Rigidbody2D>();
	
		if(rb.velocity.magnitude < maxSpeed){
			rb.AddForce(acceleration * new Vector2(hdir,vdir),ForceMode2D.Impulse);
		}

		rb.AddForce(-rb.velocity * deceleration * rb.velocity.magnitude / maxSpeed,ForceMode2D.Impulse);

	}

	void IntepretInputs(){

		if(Mathf.Abs(Input.GetAxis("Horizontal")) > axisThreshold){
			hdir += Input.GetAxis("Horizontal");
		}

		if(Mathf.Abs(Input.GetAxis("Vertical")) > axisThreshold){
			vdir += Input.GetAxis("Vertical");
		}

		// When both axes are nonzero, the direction is scaled to unit length, so (1,1) becomes
		// about (0.707,0.707) and diagonal input is no stronger than straight input.
		if(Mathf.Ceil(Mathf.Abs(vdir)) == 1 && Mathf.Ceil(Mathf.Abs(hdir)) == 1){
				Vector3 temp = new Vector3(hdir,vdir,0);
				vdir/=Vector3.Magnitude(temp);
				hdir/=Vector3.Magnitude(temp);
		}

	}
}
