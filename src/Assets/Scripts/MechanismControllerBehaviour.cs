/*
 * Runs a boss stage. After the warmup it places a timer and its graphic, waits one more second,
 * then spawns the boss; while the boss exists, it drains the shared score and sends a two-number
 * bonus to the score text. Both countdowns use -1337 as a marker that their one-time spawn has
 * already happened.
 */
using UnityEngine;

public class MechanismControllerBehaviour : MonoBehaviour {

	public GameObject timerPrefab;
	public GameObject timerGraphicPrefab;
	public GameObject redBossPrefab;

	public float warmupCountdown;

	private float extraCountdown;
	
	// Use this for initialization
	void Start () {
		ControllerBehaviour.score = 25000;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (!ControllerBehaviour.paused) {
			if (warmupCountdown <= 0) {
				if (warmupCountdown != -1337) {
					GameObject newObject = Instantiate (timerPrefab, new Vector3 (0f, 3.2f, 0f), Quaternion.identity) as GameObject;
					if (GameObject.Find ("PausablesPool") != null) {
						newObject.transform.parent = GameObject.Find ("PausablesPool").transform;
					}
					newObject = Instantiate (timerGraphicPrefab, new Vector3 (0f, 3.2f, 0f), Quaternion.identity) as GameObject;
					if (GameObject.Find ("PausablesPool") != null) {
						newObject.transform.parent = GameObject.Find ("PausablesPool").transform;
					}
					warmupCountdown = -1337;
					// Starts the one-second gap between the timer and the boss.
					extraCountdown = 1f;
				}
				if (extraCountdown <= 0) {
					if (extraCountdown != -1337) {
						GameObject newObject = Instantiate (redBossPrefab, new Vector3 (0f, 5.4f, 0f) + GameObject.Find ("Origin Game").transform.position, Quaternion.identity) as GameObject;
						newObject.name = "RedBoss";
						if (GameObject.Find ("PausablesPool") != null) {
							newObject.transform.parent = GameObject.Find ("PausablesPool").transform;
						}
						extraCountdown = -1337;
					} else if (GameObject.Find ("RedBoss") != null) {
						ControllerBehaviour.score -= Time.deltaTime * 100;
						if (GameObject.Find ("RedBoss").GetComponent<RedBossTurretBehaviour> () != null && GameObject.Find ("Text Score") != null
						    && GameObject.Find ("Text Score").GetComponent<TextScoreBehaviour> () != null) {
							RedBossTurretBehaviour redBossTurretBehaviour = GameObject.Find ("RedBoss").GetComponent<RedBossTurretBehaviour> ();
							TextScoreBehaviour textScoreBehaviour = GameObject.Find ("Text Score").GetComponent<TextScoreBehaviour> ();
						
							// The first value is floor(phase/2 + 1), so phase 3 gives 2. The
							// second is 1 on even phases and otherwise maxHP - hp + 1 capped at 6,
							// so maxHP 10 and hp 7 give 4.
							textScoreBehaviour.additionalScore = new float[]{ Mathf.FloorToInt (redBossTurretBehaviour.phase / 2 + 1), redBossTurretBehaviour.phase % 2 == 0 ? 1 : Mathf.Min (redBossTurretBehaviour.maxHP - redBossTurretBehaviour.hp + 1, 6) };

						}
					}
				} else {
					extraCountdown -= Time.deltaTime;
				}
			} else {
				warmupCountdown -= Time.deltaTime;
			}
		}
	}
}
