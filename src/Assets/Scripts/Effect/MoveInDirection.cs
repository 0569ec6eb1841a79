using UnityEngine;

public class MoveInDirection : MonoBehaviour {
	public float movementSpeed, angle;
	public Vector3 vector;
	public bool isVector;

	// Initialisation
	void Start ()
	{
		GenerateVector();
	}
	
	// Updates all variables
	void FixedUpdate ()
	{
		// Movement is per physics step and not scaled by time: speed 1 moves 0.1 units each step.
		gameObject.transform.position += vector * movementSpeed / 10;
	}
	
	// Creates a simple, normalised vector by sine, cosine, and zero, from the angle parameter.
	public void GenerateVector()
	{
		if(!isVector)
		{
			// The angle is in degrees, with 0 pointing along +y and 90 along +x.
			vector = new Vector3(Mathf.Sin(angle*Mathf.PI/180), Mathf.Cos(angle*Mathf.PI/180), 0);
		}
		else
		{
			vector = Vector3.Normalize(vector);
		}
	}
}
