/*
 * Fires a fan of bullets every shootDelay seconds by reactivating idle children of
 * bulletPoolObject.
 */
using UnityEngine;

public class Shoot : MonoBehaviour {

	public float shootDelay;
	private float shootTimer;
	public float spread;
	public int bulletNumber;
	public float bulletSpeed;
	public GameObject bulletPoolObject;
	
	// Use this for initialization
	void Start () {
		shootTimer = 0;
	}
	
	void FixedUpdate () {
		shootTimer += Time.deltaTime;
		
		if (shootTimer >= shootDelay) {
			ShootBullet();
			// Subtracting keeps the remainder: delay 0.5 and timer 0.52 leave 0.02.
			shootTimer -= shootDelay;
		}
	}
	
	void ShootBullet () {
		for (int i = 0; i < bulletNumber; i++) {
			// Takes the first inactive child; activating it makes the next bullet pick another,
			// and if none is idle that bullet is skipped.
			foreach (Transform child in bulletPoolObject.transform){
				if (child.gameObject.activeSelf == false) {
					float objectAngle;
					if (bulletNumber != 1) {
						// Spreads bullets evenly: spread 60 with 3 bullets gives -30, 0 and 30,
						// offset by this object's z rotation.
						objectAngle = (spread * i / (bulletNumber - 1)) - (spread / 2) - this.transform.localRotation.eulerAngles.z;
					} else {
						objectAngle = -this.transform.localRotation.eulerAngles.z;
					}
					child.position = this.transform.position;
					child.gameObject.GetComponent<MoveInDirection>().angle = objectAngle;
					child.gameObject.GetComponent<MoveInDirection>().movementSpeed = bulletSpeed;
					child.gameObject.GetComponent<MoveInDirection>().GenerateVector();
					child.gameObject.SetActive(true);
					break;
				}
			}
		}
	}
}
