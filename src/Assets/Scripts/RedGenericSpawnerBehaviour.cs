/*
 * Shows a countdown for a red enemy at its future spawn point, then after spawnDelay creates that
 * enemy from one generic prefab and destroys itself. Start shifts the spawner by the "Origin Game"
 * position and creates two timer objects at the clamped spawn point, each given the same delay.
 * FixedUpdate adds up time until the delay passes, then Spawn picks a sprite and adds movement
 * components according to enemyName. When a "PausablesPool" object exists, everything created here
 * is parented to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedGenericSpawnerBehaviour : MonoBehaviour {

	/// <summary>
	/// Seconds before the enemy appears; also given to both timer objects as their duration.
	/// </summary>
	public float spawnDelay = 1f;
	public GameObject timerPrefab;
	public GameObject timerGraphicPrefab;
	public GameObject redMoverGenericPrefab;
	public GameObject redParticlePrefab;
	public GameObject redParticlePoolPrefab;
	public Sprite redSquareSprite;
	public Sprite redDiamondSprite;
	public Sprite redArrowSprite;
	public Sprite redStarburstSprite;
	public Sprite redHomingSprite;
	public RuntimeAnimatorController redHomingAnimatorController;
	public Sprite redCircleSprite;
	/// <summary>
	/// Selects the enemy kind: "Square", "Diamond", "Arrow", "Starburst", "Homing" or "Circle"; any
	/// other value spawns the bare prefab with no movement added.
	/// </summary>
	public string enemyName;
	/// <summary>
	/// Spawn point of the enemy and basis of the timer position; unlike transform.position it is
	/// not shifted by the "Origin Game" offset.
	/// </summary>
	public Vector3 position;
	public float movementSpeed;
	/// <summary>
	/// Heading in degrees, read only by the Square, Diamond and Homing kinds.
	/// </summary>
	public float angle;
	private float spawnTimer;

	// Use this for initialization
	void Start () {
		transform.position += GameObject.Find("Origin Game").transform.position;
		
		// The timer stays within x in [-6, 6] and y in [-3.2, 3.2], so a spawn point at (8, -5)
		// shows its timer at (6, -3.2).
		Vector3 timerPosition = new Vector3( Mathf.Clamp(position.x, -6f, 6f), Mathf.Clamp(position.y, -3.2f, 3.2f), 0);
		
		GameObject objectReference = Instantiate(timerPrefab, timerPosition, Quaternion.identity) as GameObject;
		if (GameObject.Find("PausablesPool") != null) {
			objectReference.transform.parent = GameObject.Find("PausablesPool").transform;
		}
		if (objectReference.GetComponent<SpriteTimer>() != null) {
			objectReference.GetComponent<SpriteTimer>().timerDuration = spawnDelay;
		}
		
		objectReference = Instantiate(timerGraphicPrefab, timerPosition, Quaternion.identity) as GameObject;
		if (GameObject.Find("PausablesPool") != null) {
			objectReference.transform.parent = GameObject.Find("PausablesPool").transform;
		}
		if (objectReference.GetComponent<SpriteTimer>() != null) {
			objectReference.GetComponent<SpriteTimer>().timerDuration = spawnDelay;
			
			// Picks the timer graphic by kind from indices 0 to 4 of the timer's sprites; "Circle"
			// and unknown names keep the prefab's own sprite.
			switch (enemyName) {				
			case "Square":
				objectReference.GetComponent<SpriteRenderer>().sprite = objectReference.GetComponent<SpriteTimer>().sprites[0];
				break;				
			case "Diamond":
				objectReference.GetComponent<SpriteRenderer>().sprite = objectReference.GetComponent<SpriteTimer>().sprites[1];
				break;				
			case "Arrow":
				objectReference.GetComponent<SpriteRenderer>().sprite = objectReference.GetComponent<SpriteTimer>().sprites[2];
				break;				
			case "Starburst":
				objectReference.GetComponent<SpriteRenderer>().sprite = objectReference.GetComponent<SpriteTimer>().sprites[3];
				break;				
			case "Homing":
				objectReference.GetComponent<SpriteRenderer>().sprite = objectReference.GetComponent<SpriteTimer>().sprites[4];
				break;
			default:
				break;
			}
		}
	}
	
	void FixedUpdate () {
		spawnTimer += Time.deltaTime;
		
		// Strictly greater, so with spawnDelay 1 the enemy appears on the first fixed step where
		// the total passes 1.
		if (spawnTimer > spawnDelay) {
			Spawn();
			Destroy(this.gameObject);
		}
	}
	
	void Spawn () {
		GameObject objectReference = Instantiate(redMoverGenericPrefab, position, Quaternion.identity) as GameObject;		
		objectReference.name = "Red" + enemyName;

		if (GameObject.Find("PausablesPool") != null) {
			objectReference.transform.parent = GameObject.Find("PausablesPool").transform;
		}
		
		if (enemyName == "Square" || enemyName == "Diamond") {
			if (enemyName == "Square") {
				objectReference.GetComponent<SpriteRenderer>().sprite = redSquareSprite;
			} else if (enemyName == "Diamond") {
				objectReference.GetComponent<SpriteRenderer>().sprite = redDiamondSprite;
			}
			objectReference.gameObject.AddComponent<MoveInDirection>();
			objectReference.gameObject.GetComponent<MoveInDirection>().angle = angle;
			objectReference.gameObject.GetComponent<MoveInDirection>().isVector = false;
			objectReference.gameObject.GetComponent<MoveInDirection>().movementSpeed = movementSpeed;
		} else if (enemyName == "Arrow") {
			Vector3 relativePos = new Vector3(0f, 1f, 0f);
			
			if (GameObject.Find("Player") != null) {
				relativePos = GameObject.Find("Player").transform.position - position;
			}
			
			objectReference.GetComponent<SpriteRenderer>().sprite = redArrowSprite;
			
			// VectorToAngle subtracts transform.position again, so it works on relativePos itself;
			// the negated heading rotates the sprite clockwise from straight up.
			objectReference.transform.Rotate(new Vector3(0, 0, -VectorToAngle(relativePos + transform.position)));
			objectReference.gameObject.AddComponent<MoveInDirection>();
			objectReference.gameObject.GetComponent<MoveInDirection>().vector = relativePos;
			objectReference.gameObject.GetComponent<MoveInDirection>().isVector = true;
			objectReference.gameObject.GetComponent<MoveInDirection>().movementSpeed = movementSpeed;
		} else if (enemyName == "Starburst") {
			objectReference.GetComponent<SpriteRenderer>().sprite = redStarburstSprite;
			objectReference.gameObject.AddComponent<RedStarburstBehaviour>();
			// The Starburst follows for 1.5 s at half movementSpeed, holds for 1 s, then charges
			// at double speed, with rotation speeds 5 and 15 for those phases.
			objectReference.gameObject.GetComponent<RedStarburstBehaviour>().followDuration = 1.5f;
			objectReference.gameObject.GetComponent<RedStarburstBehaviour>().prechargeDuration = 1f;
			objectReference.gameObject.GetComponent<RedStarburstBehaviour>().followSpeed = movementSpeed * 0.5f;
			objectReference.gameObject.GetComponent<RedStarburstBehaviour>().followAngular = 5f;
			objectReference.gameObject.GetComponent<RedStarburstBehaviour>().chargeSpeed = movementSpeed * 2;
			objectReference.gameObject.GetComponent<RedStarburstBehaviour>().chargeAngular = 15f;
		} else if (enemyName == "Homing") {
			objectReference.GetComponent<SpriteRenderer>().sprite = redHomingSprite;
			objectReference.gameObject.AddComponent<Animator>();
			objectReference.gameObject.GetComponent<Animator>().runtimeAnimatorController = redHomingAnimatorController;
			objectReference.gameObject.AddComponent<RedHomingBehaviour>();
			objectReference.gameObject.GetComponent<RedHomingBehaviour>().angle = angle;
			objectReference.gameObject.GetComponent<RedHomingBehaviour>().movementSpeed = movementSpeed;
		} else if (enemyName == "Circle") {
			objectReference.GetComponent<SpriteRenderer>().sprite = redCircleSprite;
			objectReference.AddComponent<MoveTowardsTarget>();
			
			if (GameObject.Find("Player") != null) {
				objectReference.GetComponent<MoveTowardsTarget>().targetObject = GameObject.Find("Player");
				objectReference.GetComponent<MoveTowardsTarget>().useObject = true;
			} else {
				objectReference.GetComponent<MoveTowardsTarget>().target = new Vector3( 0, 8, 0);
				objectReference.GetComponent<MoveTowardsTarget>().useObject = false;
			}
			
			objectReference.GetComponent<MoveTowardsTarget>().movementSpeed = movementSpeed;
			objectReference.AddComponent<GenerateParticles>();
			objectReference.GetComponent<GenerateParticles>().particle = redParticlePrefab;
			objectReference.GetComponent<GenerateParticles>().radius = 0.16f;
			objectReference.GetComponent<GenerateParticles>().baseSpeed = 0.1f;
			objectReference.GetComponent<GenerateParticles>().lifespan = 0.5f;
			objectReference.GetComponent<GenerateParticles>().delay = 0f;
			objectReference.GetComponent<GenerateParticles>().usePool = true;
			objectReference.GetComponent<GenerateParticles>().particlePoolPrefab = redParticlePoolPrefab;
		}
	}
	
	/// <summary>
	/// Returns the heading of target relative to this transform in degrees clockwise from straight
	/// up, in [0, 360): (1, 1) gives 45, (-1, 1) gives 90 + 45 + 180 = 315, (1, -1) gives 135. A
	/// zero x returns 0 above and 180 at or below, avoiding a division by zero.
	/// </summary>
	float VectorToAngle(Vector3 target) {
		float angle;
		target.x -= transform.position.x;
		target.y -= transform.position.y;
		
		if (target.y > 0) {
			if (target.x == 0) {
				return 0;
			}
			
			angle = 90 - (Mathf.Atan(target.y / target.x) / Mathf.PI * 180);
			
			if (target.x > 0) {
				return angle;
			}
			
			angle += 180;
			return angle;
		} else {
			if (target.x == 0) {
				return 180;
			}
			
			angle = 90 - (Mathf.Atan(target.y / target.x) / Mathf.PI * 180);
			
			if (target.x > 0) {
				return angle;
			}
			
			angle += 180;
			return angle;
		}
	}
}
