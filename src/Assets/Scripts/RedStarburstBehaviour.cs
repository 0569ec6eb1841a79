/*
 * Drives a three-phase enemy: it follows the Player for followDuration seconds, then spins faster
 * in place for prechargeDuration, then charges straight toward where the Player was at that
 * moment.
 */
using UnityEngine;

public class RedStarburstBehaviour : MonoBehaviour {

	public float followDuration;
	public float prechargeDuration;
	public float followSpeed;
	public float followAngular;
	public float chargeSpeed;
	public float chargeAngular;
	private float lifeTimer;
	private Vector3 chargeVect;
	
	// Use this for initialization
	void Start () {
		// A zero chargeVect marks that the charge direction has not been taken yet.
		chargeVect = new Vector3(0, 0, 0);
		
		Rotate objectRotate;
		
		if (GetComponent<Rotate>() != null) {
			objectRotate = GetComponent<Rotate>();
		} else {
			objectRotate = gameObject.AddComponent<Rotate>();
		}
		
		objectRotate.useAngle = true;
		objectRotate.rotationAngle = followAngular;
	}
	
	void FixedUpdate () {
		lifeTimer += Time.deltaTime;
		// Movement per step is fixed at followSpeed / 10 along the normalized direction, not
		// scaled by time.
		if (lifeTimer <= followDuration) {
			Vector3 targetVect;
			if (GameObject.Find("Player") != null) {
				targetVect = GameObject.Find("Player").transform.position - transform.position;
			} else {
				targetVect = new Vector3(0, 1, 0);
			}
			
			gameObject.transform.position += Vector3.Normalize(targetVect) * followSpeed / 10;
		} else {
			if (GetComponent<Rotate>() != null) {
				Rotate objectRotate = GetComponent<Rotate>();
				if (objectRotate.rotationAngle != chargeAngular) {
					objectRotate.rotationAngle = chargeAngular;
				}
			}
			
			if (lifeTimer > prechargeDuration + followDuration) {
				// The direction is captured once, so the charge does not steer; with no Player it
				// goes straight up.
				if (chargeVect == new Vector3(0, 0, 0)) {
					if (GameObject.Find("Player") != null) {
						chargeVect = GameObject.Find("Player").transform.position - transform.position;
					} else {
						chargeVect = new Vector3(0, 1, 0);
					}
				}
				
				gameObject.transform.position += Vector3.Normalize(chargeVect) * chargeSpeed / 10;
			}
		}
	}
}
