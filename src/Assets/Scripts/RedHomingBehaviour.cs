/*
 * Moves an enemy along a heading that turns toward the Player by up to maxTurn degrees per fixed
 * step while within maxDistance, the turn shrinking with distance by the chosen falloff.
 */
using UnityEngine;

public class RedHomingBehaviour : MonoBehaviour {

	public float movementSpeed;
	public float minDistance;
	public float maxTurn = 2.5f;
	public float maxDistance = 5f;
	public string falloff = "Inverse";
	public float angle;
	Vector3 vector;
	
	// Use this for initialization
	void Start () {
		// Angle in degrees clockwise from straight up: 0 gives (0, 1), 90 gives (1, 0).
		vector = new Vector3(Mathf.Sin(angle * Mathf.PI / 180), Mathf.Cos (angle * Mathf.PI / 180), 0);
	}
	
	void FixedUpdate () {
		if (GameObject.Find("Player") != null) {
			Vector3 targetVect = GameObject.Find("Player").transform.position;
			float distance = Vector3.Magnitude(targetVect - this.transform.position);
			float turn = 0f;
			
			if (distance <= maxDistance) {
			if (falloff == "Constant") {
				turn = maxTurn;
			} else if (falloff == "Linear") {
				turn = 1 - (Mathf.Max (0f, distance - minDistance) / (maxDistance - minDistance));
				turn *= maxTurn;
			} else if (falloff == "Inverse") {
				// With f the clamped distance fraction and g = (√5 − 1)/2 ≈ 0.618, turn is 1/(f +
				// g) − g: 1 at f = 0, falling to 0 at f = 1.
				turn = (float) ( 1 / ((Mathf.Max (0f, distance - minDistance) / (maxDistance - minDistance)) + (0.5 * ((Mathf.Pow (5, 0.5f) - 1)))) - (0.5 * ((Mathf.Pow (5, 0.5f) - 1)))); 
				turn *= maxTurn;
				}
			}
			vector = Vector3.RotateTowards(vector, targetVect - this.transform.position, turn * Mathf.PI / 180 , 0);
		}
		
		 // Outside maxDistance, or with no Player, the heading is kept unchanged.
		 this.gameObject.transform.position += vector * movementSpeed / 10;
	}
}
