/*
 * Each physics step moves its object movementSpeed/10 towards targetObject, or towards the fixed
 * target point when useObject is off.
 */
using UnityEngine;

public class MoveTowardsTarget : MonoBehaviour
{
	public float movementSpeed;
	public Vector3 target;
	public GameObject targetObject;
	public bool useObject;
	
	void Start ()
	{
		
	}

	void FixedUpdate ()
	{
		// If useObject is on and targetObject is gone, the object moves straight down at speed 2,
		// which is 0.2 units per step.
		Vector3 tempVector = new Vector3(0, -8, 0);

		//sets target to targetObject if useObject is enabled, or target if not.
		if(useObject)
		{
			if(targetObject != null) tempVector = targetObject.transform.position - gameObject.transform.position;
			else this.movementSpeed = 2;
		}
		else
			tempVector = target - gameObject.transform.position;
        
		gameObject.transform.position += Vector3.Normalize(tempVector) * movementSpeed / 10;
	}
}
