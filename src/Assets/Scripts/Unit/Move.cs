using UnityEngine;

public class Move : MonoBehaviour
{
	public float
		acceleration, deceleration, maxSpeed, minSpeed, slowMaxSpeed,
		divideFactor, dashDelay, dashSpeed;
	/// <summary>
	/// a, d, max and min are per-step values rebuilt from the public fields each FixedUpdate.
	/// </summary>
	private float speed, vspeed, hspeed, vdir, hdir, a, d, max, min;
	private bool dash;
	/// <summary>
	/// Slots are 0 right, 1 left, 2 up, 3 down.
	/// </summary>
	private float[] dashTimer = new float[4];
	private int[] dashStep = new int[4];

	void Start()
	{
		if(dash == true)
		{
			for(int i = 0; i < 4; i++)
			{
				dashTimer[i] = 0;
				dashStep[i] = 0;
			}
		}
		
		speed = 0;
		vspeed = 0;
		hspeed = 0;
	}

	void FixedUpdate()
	{
		//Step 0: Update dash timer and step
		for(int i = 0; i < 4; i++)
		{
			// When a slot's timer runs out its step returns to 0, so a double tap must finish
			// within dashDelay.
			if(dashTimer[i] > 0)
			{
				dashTimer[i] -= Time.deltaTime;
			}
			else
			{
				dashStep[i] = 0;
			}
		}
		
		//Step 1: Dissect current values and reset vectors.
		hdir = 0;
		vdir = 0;
		a        = acceleration / divideFactor;
		d        = deceleration / divideFactor;
		max      = maxSpeed / divideFactor;
		min      = minSpeed / divideFactor;
		
		// Speed is measured before input, so Accelerate and Decelerate both work from last step's
		// velocity.
		speed = Mathf.Sqrt(Mathf.Pow(hspeed, 2) + Mathf.Pow(vspeed, 2));

		//Step 2: Interpret input
		IntepretInputs();
		
		//Step 3: Accelerate in the input direction.
		Accelerate();

		//Step 4: Attempt to decellerate if permitted.
		Decelerate();

		//Step 5: After all this, perform the movement.
		ApplyMovement();
		
		//Step 6: Lock the player's movement.

		float r = 0.16f;
		// Clamping only starts past |x| > 6 or |y| > 3.2. It then holds the 0.16 radius inside
		// ±6.4 by ±3.6, which is ±6.24 by ±3.44.
		if (Mathf.Abs(transform.position.x) > 6 || Mathf.Abs(transform.position.y) > 3.2f)
		    transform.position = new Vector3(Mathf.Clamp(transform.position.x, -6.40f + r, 6.40f - r),Mathf.Clamp(transform.position.y, -3.6f + r, 3.6f - r), 0);


	}
	
	//Step 7: Use wall sprite as a checker for the walls.
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Walls")
		{
			if(coll.gameObject.name == "Wall Vertical")
			{
				// A vertical wall reverses and quarters hspeed and quarters vspeed. It then adds a
				// + d along the new direction; Mathf.Sign(0) is 1.
				hspeed *= -0.25f;
				vspeed *= 0.25f;
				hspeed += (a + d) * Mathf.Sign(hspeed);
			}
			else if(coll.gameObject.name == "Wall Horizontal")
			{
				hspeed *= 0.25f;
				vspeed *= -0.25f;
				vspeed += (a + d) * Mathf.Sign(vspeed);
			}
		}
	}
	
	void IntepretInputs()
	{
		//Set direction of movement.
		if(Mathf.Abs(Input.GetAxis("Horizontal")) > ControllerBehaviour.axisThreshold)
		{
			hdir += Input.GetAxis("Horizontal");
			if(dash)
			{
				if(hdir > 0)
				{
					// Double tap: the first press arms step 1 and the timer, release moves it to
					// 2, and a second press while at 2 sets the dash speed.
					if(dashStep[0] == 0)
					{
						dashTimer[0] = dashDelay;
						dashStep[0] = 1;
					}
					else if(dashStep[0] == 2)
					{
						hdir = dashSpeed;
						dashStep[0] = 0;
					}
				}
				else
				{
					if(dashStep[1] == 0)
					{
						dashTimer[1] = dashDelay;
						dashStep[1] = 1;
					}
					else if(dashStep[1] == 2)
					{
						hdir = -dashSpeed;
						dashStep[1] = 0;
					}
				}
			}
		}
		else
		{
			if(dash)
			{
				for(int i = 0; i <= 1; i++)
				{
					if(dashStep[i] == 1) dashStep[i] = 2;
				}
			}
		}
		if(Mathf.Abs(Input.GetAxis("Vertical")) > ControllerBehaviour.axisThreshold)
		{
			vdir += Input.GetAxis("Vertical");
			if(dash)
			{
				if(vdir > 0)
				{
					if(dashStep[2] == 0)
					{
						dashTimer[2] = dashDelay;
						dashStep[2] = 1;
					}
					else if(dashStep[2] == 2)
					{
						vdir = dashSpeed;
						dashStep[2] = 0;
					}
				}
				else
				{
					if(dashStep[3] == 0)
					{
						dashTimer[3] = dashDelay;
						dashStep[3] = 1;
					}
					else if(dashStep[3] == 2)
					{
						vdir = -dashSpeed;
						dashStep[3] = 0;
					}
				}
			}
		}
		else
		{
			if(dash)
			{
				for(int i = 2; i <= 3; i++)
				{
					if(dashStep[i] == 1) dashStep[i] = 2;
				}
			}
		}
		
		//Normalise diagonal movement.
		if(Mathf.Ceil(Mathf.Abs(vdir)) == 1 && Mathf.Ceil(Mathf.Abs(hdir)) == 1)
		{
			Vector3 temp = new Vector3(hdir, vdir, 0);
			vdir /= Vector3.Magnitude(temp);
			hdir /= Vector3.Magnitude(temp);
		}
		
		////Modifier: Change max speed.
		if(Input.GetAxis("Modifier") > 0)
		{
			// Modifier scales max to slowMaxSpeed. Brake, which cuts max to 10%, is only read when
			// Modifier is not held.
			max *= slowMaxSpeed / maxSpeed;
		}
		else if(Input.GetAxis("Brake") > 0)
		{
			max *= 0.1f;
		}
	}
	
	//Accelerate and decellerate stages; left as separate methods for gameplay
	//design purposes, e.g. starting from a wall.
	void Accelerate()
	{
		if(speed < max)
		{
			//Accelerate TOWARDS a, in the form of a+d, to overcome discrete acceleration with no decelleration.
			vspeed += vdir * (a + d);
			hspeed += hdir * (a + d);
		}
		else
		{
			//Cap speed.
			vspeed += vdir * d;
			hspeed += hdir * d;
		}

	}
	
	void Decelerate()
	{
		float oldSpeed = speed;
		if(speed >= min)
		{
			// The loss scales with speed/max, so at speed == max it loses exactly d. Below min the
			// unit stops dead.
			speed -= d * speed / max;
		}
		else
		{
			speed = 0;
		}
		// This skips the zero-speed case to avoid dividing by zero. Scaling both axes keeps the
		// direction.
		if(oldSpeed != 0)
		{
			hspeed *= speed / oldSpeed;
			vspeed *= speed / oldSpeed;
		}
	}
	
	void ApplyMovement()
	{
		transform.Translate(new Vector3(hspeed, vspeed, 0));
	}
}
