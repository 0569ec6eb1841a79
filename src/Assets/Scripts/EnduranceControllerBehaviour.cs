/*
 * Drives an endless survival mode. After a warmup countdown it spawns one circle; from then on,
 * each fixed step adds to the shared score and, whenever the spawn timer runs out, emits either a
 * preset pattern or one random wave. Every enemy is produced through Spawn, which instantiates a
 * spawner prefab and gives it a name, position, speed and optionally an angle. The interval
 * shrinks slightly after every wave, and pattern and starburst waves lengthen the wait before the
 * next one.
 */
using UnityEngine;

public class EnduranceControllerBehaviour : MonoBehaviour {

	public GameObject redGenericSpawnerPrefab;

	/// <summary>
	/// Seconds between waves. It drops by 0.001 after each wave while above 0.5, so starting from
	/// 1.0 it reaches 0.5 after about 500 waves.
	/// </summary>
	public float spawnDelay;
	/// <summary>
	/// Highest pattern index SpawnPattern may pick; values above 5 allow indices that spawn
	/// nothing.
	/// </summary>
	public int spawnPatternLevel;
	/// <summary>
	/// Chance per wave, compared against Random.value, that a pattern is spawned instead of a
	/// random wave.
	/// </summary>
	public float patternPercent;
	public float enemySpeed;
	public float circleSpeed;
	/// <summary>
	/// Seconds before spawning starts. Once it reaches zero it is set to -1337 as a marker that the
	/// opening circle was spawned.
	/// </summary>
	public float warmupCountdown;

	private float spawnTimer;

	//index: 0 == square || 1 == diamond || 2 == arrow && 3 == starburst && 4 == homing
	public bool[] spawnEnemyArray = new bool[5];
	/// <summary>
	/// Wave size per type, indexed like spawnEnemyArray: 0 spawns one enemy, 1 a pair from opposite
	/// edges, 2 four enemies from all edges; other values spawn nothing.
	/// </summary>
	public int[] spawnEnemyLevelArray = new int[5];

	// Use this for initialization
	void Start () {
		// The first wave comes one full delay after the warmup ends.
		spawnTimer = spawnDelay;
		ControllerBehaviour.score = -100;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// While paused nothing counts down, so warmup, score and spawn timing all freeze.
		if (!ControllerBehaviour.paused) {
			if (warmupCountdown <= 0) {
				// Runs once, since the -1337 marker skips it on every later step.
				if (warmupCountdown != -1337) {
					Spawn ("Circle", new Vector3 (0f, 4f, 0f), circleSpeed);
					warmupCountdown = -1337;
				}
				// Inside FixedUpdate, Time.deltaTime is the fixed step, so score grows by 100 per
				// second, starting from the -100 set in Start.
				ControllerBehaviour.score += 100 * Time.deltaTime;
				spawnTimer -= Time.deltaTime;
				if (spawnTimer <= 0) {
					// Adding rather than resetting keeps the overshoot past zero, so wave timing
					// does not drift.
					spawnTimer += spawnDelay;
					if (spawnDelay > .5f) {
						spawnDelay -= 0.001f;
					}
					if (Random.value < patternPercent) {
						SpawnPattern (spawnPatternLevel);
						// Patterns get an extra full delay, doubling the gap before the next wave.
						spawnTimer += spawnDelay;
					} else {
						SpawnRandom();
					}
				}
			} else {
				warmupCountdown -= Time.deltaTime;
			}
		}
	}

	//Spawns a random enemy
	void SpawnRandom() {
		// Packs the indices of enabled types into the front of boolMask; for example, flags
		// {true,false,true,false,false} give boolMask {0,2,...} and typeCount 2.
		int typeCount = 0;
		int[] boolMask = new int[5];
		for (int i = 0; i < 5; i++) {
			if (spawnEnemyArray [i]) {
				boolMask [typeCount] = i;
				typeCount ++;
			}
		}
		// Integer Random.Range excludes its max, so one of the first typeCount entries is picked.
		// With no type enabled, Range(0,0) returns 0 and boolMask[0] is 0, giving a square.
		int type = boolMask [Random.Range (0, typeCount)];
		int level;
		int side;
		float x;
		float y;
		switch (type) {
		case 0:
			level = spawnEnemyLevelArray [0];
			if (level == 0) {
				// Orientation 0 spawns on the top or bottom edge at a random x; orientation 1
				// spawns on the left or right edge at a random y.
				int orientation = Mathf.RoundToInt (Random.value);
				// Integer Random.Range(0, 2) yields 0 or 1, so side is -1 or 1.
				side = Mathf.RoundToInt (2 * Random.Range (0, 2) - 1);
				if (orientation == 0) {
					// Side 1 puts the square at y 3.6 with angle 180; side -1 puts it at y -3.6
					// with angle 0.
					Spawn ("Square", new Vector3 (Random.Range (-6f, 6f), side * 3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f), 90 + 90 * side);
				} else if (orientation == 1) {
					// Side 1 puts it at x 6.4 with angle -90; side -1 puts it at x -6.4 with angle
					// 90, the same angles the pairs below use for those edges.
					Spawn ("Square", new Vector3 (side * 6.4f, Random.Range (-3.2f, 3.2f), 0f), enemySpeed * Random.Range (.8f, 1.2f), -90 * side);
				}
			} else if (level == 1) {
				int orientation = Mathf.RoundToInt (Random.value);
				// The pair enters from opposite edges along one shared column or row.
				if (orientation == 0) {
					x = Random.Range (-6f, 6f);
					Spawn ("Square", new Vector3 (x, 3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f), 180f);
					Spawn ("Square", new Vector3 (x, -3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f), 0f);
				} else if (orientation == 1) {
					y = Random.Range (-3.2f, 3.2f);
					Spawn ("Square", new Vector3 (6.4f, y, 0f), enemySpeed * Random.Range (.8f, 1.2f), -90f);
					Spawn ("Square", new Vector3 (-6.4f, y, 0f), enemySpeed * Random.Range (.8f, 1.2f), 90f);
				}
			} else if (level == 2) {
				// Four squares, one from each edge, sharing column x and row y.
				x = Random.Range (-6f, 6f);
				y = Random.Range (-3.2f, 3.2f);
				Spawn ("Square", new Vector3 (x, 3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f), 180f);
				Spawn ("Square", new Vector3 (x, -3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f), 0f);
				Spawn ("Square", new Vector3 (6.4f, y, 0f), enemySpeed * Random.Range (.8f, 1.2f), -90f);
				Spawn ("Square", new Vector3 (-6.4f, y, 0f), enemySpeed * Random.Range (.8f, 1.2f), 90f);
			}
			break;
		case 1:
			level = spawnEnemyLevelArray [1];
			if (level == 0) {
				int orientation = Mathf.RoundToInt (Random.value);
				side = Mathf.RoundToInt (2 * Random.Range (0, 2) - 1);
				if (orientation == 0) {
					// The base edge angle is turned by 45 or 135 degrees: side 1 at the top gives
					// 135 or 225, and side -1 at the bottom gives -45 or 45.
					Spawn ("Diamond", new Vector3 (Random.Range (-6f, 6f), side * 3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f), 90 * Random.Range (0, 2) + 45 + 90 * side);
				} else if (orientation == 1) {
					// On the sides the sign flips: side 1 at the right gives -135 or -45, and side
					// -1 at the left gives 45 or 135.
					Spawn ("Diamond", new Vector3 (side * 6.4f, Random.Range (-3.2f, 3.2f), 0f), enemySpeed * Random.Range (.8f, 1.2f), 90 * Random.Range (0, 2) - 45 - 90 * side);
				}
			} else if (level == 1) {
				int orientation = Mathf.RoundToInt (Random.value);
				if (orientation == 0) {
					x = Random.Range (-6f, 6f);
					// Each diamond of the pair rolls its own diagonal, so the two can head
					// different ways.
					Spawn ("Diamond", new Vector3 (x, 3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f), 90 * Random.Range (0, 2) + 45 + 90);
					Spawn ("Diamond", new Vector3 (x, -3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f), 90 * Random.Range (0, 2) + 45 - 90);
				} else if (orientation == 1) {
					y = Random.Range (-3.2f, 3.2f);
					Spawn ("Diamond", new Vector3 (6.4f, y, 0f), enemySpeed * Random.Range (.8f, 1.2f), 90 * Random.Range (0, 2) - 45 - 90);
					Spawn ("Diamond", new Vector3 (-6.4f, y, 0f), enemySpeed * Random.Range (.8f, 1.2f), 90 * Random.Range (0, 2) - 45 + 90);
				}
			} else if (level == 2) {
				x = Random.Range (-6f, 6f);
				y = Random.Range (-3.2f, 3.2f);
				Spawn ("Diamond", new Vector3 (x, 3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f), 90 * Random.Range (0, 2) + 45 + 90);
				Spawn ("Diamond", new Vector3 (x, -3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f), 90 * Random.Range (0, 2) + 45 - 90);
				Spawn ("Diamond", new Vector3 (6.4f, y, 0f), enemySpeed * Random.Range (.8f, 1.2f), 90 * Random.Range (0, 2) - 45 - 90);
				Spawn ("Diamond", new Vector3 (-6.4f, y, 0f), enemySpeed * Random.Range (.8f, 1.2f), 90 * Random.Range (0, 2) - 45 + 90);
			}
			break;
		case 2:
			level = spawnEnemyLevelArray [2];
			if (level == 0) {
				int orientation = Mathf.RoundToInt (Random.value);
				if (orientation == 0) {
					// Arrows are given no angle and move 1.25 times the base speed; the edge sign
					// is computed inline instead of through side.
					Spawn ("Arrow", new Vector3 (Random.Range (-6f, 6f), Mathf.Round ((2 * Random.Range (0, 2) - 1)) * 3.6f, 0f), 1.25f * enemySpeed * Random.Range (.8f, 1.2f));
				} else if (orientation == 1) {
					Spawn ("Arrow", new Vector3 (Mathf.Round ((2 * Random.Range (0, 2) - 1)) * 6.4f, Random.Range (-3.2f, 3.2f), 0f), 1.25f * enemySpeed * Random.Range (.8f, 1.2f));
				}
			} else if (level == 1) {
				int orientation = Mathf.RoundToInt (Random.value);
				if (orientation == 0) {
					x = Random.Range (-6f, 6f);
					Spawn ("Arrow", new Vector3 (x, 3.6f, 0f), 1.25f * enemySpeed * Random.Range (.8f, 1.2f));
					Spawn ("Arrow", new Vector3 (x, -3.6f, 0f), 1.25f * enemySpeed * Random.Range (.8f, 1.2f));
				} else if (orientation == 1) {
					y = Random.Range (-3.2f, 3.2f);
					Spawn ("Arrow", new Vector3 (6.4f, y, 0f), 1.25f * enemySpeed * Random.Range (.8f, 1.2f));
					Spawn ("Arrow", new Vector3 (-6.4f, y, 0f), 1.25f * enemySpeed * Random.Range (.8f, 1.2f));
				}
			} else if (level == 2) {
				x = Random.Range (-6f, 6f);
				y = Random.Range (-3.2f, 3.2f);
				Spawn ("Arrow", new Vector3 (x, 3.6f, 0f), 1.25f * enemySpeed * Random.Range (.8f, 1.2f));
				Spawn ("Arrow", new Vector3 (x, -3.6f, 0f), 1.25f * enemySpeed * Random.Range (.8f, 1.2f));
				Spawn ("Arrow", new Vector3 (6.4f, y, 0f), 1.25f * enemySpeed * Random.Range (.8f, 1.2f));
				Spawn ("Arrow", new Vector3 (-6.4f, y, 0f), 1.25f * enemySpeed * Random.Range (.8f, 1.2f));
			}
			break;
		case 3:
			level = spawnEnemyLevelArray [3];
			if (level == 0) {
				int orientation = Mathf.RoundToInt (Random.value);
				if (orientation == 0) {
					// Starbursts are given only an edge position and speed, with no angle.
					Spawn ("Starburst", new Vector3 (Random.Range (-6f, 6f), Mathf.Round ((2 * Random.Range (0, 2) - 1)) * 3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f));
				} else if (orientation == 1) {
					Spawn ("Starburst", new Vector3 (Mathf.Round ((2 * Random.Range (0, 2) - 1)) * 6.4f, Random.Range (-3.2f, 3.2f), 0f), enemySpeed * Random.Range (.8f, 1.2f));
				}
			} else if (level == 1) {
				int orientation = Mathf.RoundToInt (Random.value);
				if (orientation == 0) {
					x = Random.Range (-6f, 6f);
					Spawn ("Starburst", new Vector3 (x, 3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f));
					Spawn ("Starburst", new Vector3 (x, -3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f));
				} else if (orientation == 1) {
					y = Random.Range (-3.2f, 3.2f);
					Spawn ("Starburst", new Vector3 (6.4f, y, 0f), enemySpeed * Random.Range (.8f, 1.2f));
					Spawn ("Starburst", new Vector3 (-6.4f, y, 0f), enemySpeed * Random.Range (.8f, 1.2f));
				}
			} else if (level == 2) {
				x = Random.Range (-6f, 6f);
				y = Random.Range (-3.2f, 3.2f);
				Spawn ("Starburst", new Vector3 (x, 3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f));
				Spawn ("Starburst", new Vector3 (x, -3.6f, 0f), enemySpeed * Random.Range (.8f, 1.2f));
				Spawn ("Starburst", new Vector3 (6.4f, y, 0f), enemySpeed * Random.Range (.8f, 1.2f));
				Spawn ("Starburst", new Vector3 (-6.4f, y, 0f), enemySpeed * Random.Range (.8f, 1.2f));
			}
			// At any level, a starburst wave adds half a delay before the next wave.
			spawnTimer += spawnDelay * .5f;
			break;
		case 4:
			level = spawnEnemyLevelArray [4];
			if (level == 0) {
				int orientation = Mathf.RoundToInt (Random.value);
				side = Mathf.RoundToInt (2 * Random.Range (0, 2) - 1);
				if (orientation == 0) {
					// Homing enemies move at 0.75 times the base speed but use the same edge and
					// angle scheme as squares.
					Spawn ("Homing", new Vector3 (Random.Range (-6f, 6f), side * 3.6f, 0f), .75f * enemySpeed * Random.Range (.8f, 1.2f), 90 + 90 * side);
				} else if (orientation == 1) {
					Spawn ("Homing", new Vector3 (side * 6.4f, Random.Range (-3.2f, 3.2f), 0f), .75f * enemySpeed * Random.Range (.8f, 1.2f), -90 * side);
				}
			} else if (level == 1) {
				int orientation = Mathf.RoundToInt (Random.value);
				if (orientation == 0) {
					x = Random.Range (-6f, 6f);
					Spawn ("Homing", new Vector3 (x, 3.6f, 0f), .75f * enemySpeed * Random.Range (.8f, 1.2f), 180f);
					Spawn ("Homing", new Vector3 (x, -3.6f, 0f), .75f * enemySpeed * Random.Range (.8f, 1.2f), 0f);
				} else if (orientation == 1) {
					y = Random.Range (-3.2f, 3.2f);
					Spawn ("Homing", new Vector3 (6.4f, y, 0f), .75f * enemySpeed * Random.Range (.8f, 1.2f), -90f);
					Spawn ("Homing", new Vector3 (-6.4f, y, 0f), .75f * enemySpeed * Random.Range (.8f, 1.2f), 90f);
				}
			} else if (level == 2) {
				x = Random.Range (-6f, 6f);
				y = Random.Range (-3.2f, 3.2f);
				Spawn ("Homing", new Vector3 (x, 3.6f, 0f), .75f * enemySpeed * Random.Range (.8f, 1.2f), 180f);
				Spawn ("Homing", new Vector3 (x, -3.6f, 0f), .75f * enemySpeed * Random.Range (.8f, 1.2f), 0f);
				Spawn ("Homing", new Vector3 (6.4f, y, 0f), .75f * enemySpeed * Random.Range (.8f, 1.2f), -90f);
				Spawn ("Homing", new Vector3 (-6.4f, y, 0f), .75f * enemySpeed * Random.Range (.8f, 1.2f), 90f);
			}
			break;
		}
	}

	//Spawns a pattern
	void SpawnPattern(int max){
		// Picks 0 to max inclusive. An index without a case spawns nothing, yet FixedUpdate still
		// adds the extra delay.
		int type = Random.Range (0, max + 1);
		switch (type) {
		case 0:
			// Four squares, one at the midpoint of each edge, with the same inward angles as the
			// random waves.
			Spawn("Square", new Vector3(0f, -3.6f, 0f), enemySpeed * Random.Range(.8f, 1.2f), 0f);
			Spawn("Square", new Vector3(-6.4f, 0f, 0f), enemySpeed * Random.Range(.8f, 1.2f), 90f);
			Spawn("Square", new Vector3(0f, 3.6f, 0f), enemySpeed * Random.Range(.8f, 1.2f), 180f);
			Spawn("Square", new Vector3(6.4f, 0f, 0f), enemySpeed * Random.Range(.8f, 1.2f), 270f);
			break;
		case 1:
			// Four diamonds from the corners of a square of half-width 3.6, each on the diagonal
			// that points inward.
			Spawn("Diamond", new Vector3(-3.6f, -3.6f, 0f), enemySpeed * Random.Range(.8f, 1.2f), 45f);
			Spawn("Diamond", new Vector3(-3.6f, 3.6f, 0f), enemySpeed * Random.Range(.8f, 1.2f), 135f);
			Spawn("Diamond", new Vector3(3.6f, 3.6f, 0f), enemySpeed * Random.Range(.8f, 1.2f), 225f);
			Spawn("Diamond", new Vector3(3.6f, -3.6f, 0f), enemySpeed * Random.Range(.8f, 1.2f), 315f);
			break;
		case 2:
			// Two squares from the side midpoints plus four diamonds from the screen corners.
			Spawn("Square", new Vector3(-6.4f, 0f, 0f), enemySpeed * Random.Range(.8f, 1.2f), 90f);
			Spawn("Square", new Vector3(6.4f, 0f, 0f), enemySpeed * Random.Range(.8f, 1.2f), 270f);
			Spawn("Diamond", new Vector3(-6.4f, -3.6f, 0f), enemySpeed * Random.Range(.8f, 1.2f), 45f);
			Spawn("Diamond", new Vector3(-6.4f, 3.6f, 0f), enemySpeed * Random.Range(.8f, 1.2f), 135f);
			Spawn("Diamond", new Vector3(6.4f, 3.6f, 0f), enemySpeed * Random.Range(.8f, 1.2f), 225f);
			Spawn("Diamond", new Vector3(6.4f, -3.6f, 0f), enemySpeed * Random.Range(.8f, 1.2f), 315f);
			break;
		case 3:
			// Chooses top and bottom arrows (0) or left and right arrows (1); i runs over -1 and
			// 1.
			float sign = Mathf.RoundToInt (Random.value);
			for (int i = -1; i <= 1; i+=2) {
				if (sign == 0) {
					Spawn ("Arrow", new Vector3 (0f, i * 3.6f, 0f), 1.25f * enemySpeed * Random.Range (.8f, 1.2f));
				} else if (sign == 1) {
					Spawn ("Arrow", new Vector3 (i * 6.4f, 0f, 0f), 1.25f * enemySpeed * Random.Range (.8f, 1.2f));
				}
			}
			break;
		case 4:
			// x steps by 13/6 from -6, giving six columns at about -6, -3.83, -1.67, 0.5, 2.67 and
			// 4.83; the next value, 7, exceeds 6 and ends the loop.
			for (float x = -6f; x <= 6f; x += 13f / 6f) {
				// Mathf.Sign returns 1 for zero, so side is 1 or -1: top with angle 180, or bottom
				// with angle 0.
				float side = Mathf.Sign (Random.value - .5f);
				// These squares use plain enemySpeed, without the random 0.8 to 1.2 factor.
				Spawn ("Square", new Vector3 (x, 3.6f * side, 0f), enemySpeed, 90f + side * 90f);
			}
			break;
		case 5:
			// Four homing enemies from the corners, each angled between the angles used for its
			// two adjoining edges, such as 60 between 0 and 90.
			Spawn("Homing", new Vector3(-6.4f, -3.6f, 0f), .75f * enemySpeed * Random.Range(.8f, 1.2f), 60f);
			Spawn("Homing", new Vector3(-6.4f, 3.6f, 0f), .75f * enemySpeed * Random.Range(.8f, 1.2f), 120f);
			Spawn("Homing", new Vector3(6.4f, 3.6f, 0f), .75f * enemySpeed * Random.Range(.8f, 1.2f), 240f);
			Spawn("Homing", new Vector3(6.4f, -3.6f, 0f), .75f * enemySpeed * Random.Range(.8f, 1.2f), 300f);
			break;
		}
	}
	
	/// <summary>
	/// Creates the spawner at the world origin; the enemy's location travels in the position field,
	/// not in the spawner's transform. Fields not set here keep the prefab's values.
	/// </summary>
	void Spawn(string name, Vector3 pos, float movementSpeed) {
		GameObject tempSpawner = Instantiate (redGenericSpawnerPrefab, new Vector3 (0f, 0f, 0f), Quaternion.identity) as GameObject;
		tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().enemyName = name;
		tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().position = pos;
		tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().movementSpeed = movementSpeed;
		// When PausablesPool exists the spawner is parented under it; otherwise it stays at the
		// scene root.
		if (GameObject.Find ("PausablesPool") != null) {
			tempSpawner.transform.parent = GameObject.Find ("PausablesPool").transform;
		}
	}

	/// <summary>
	/// Same as the three-argument overload, but also sets the angle.
	/// </summary>
	void Spawn(string name, Vector3 pos, float movementSpeed, float angle) {
		GameObject tempSpawner = Instantiate (redGenericSpawnerPrefab, new Vector3 (0f, 0f, 0f), Quaternion.identity) as GameObject;
		tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().enemyName = name;
		tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().position = pos;
		tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().movementSpeed = movementSpeed;
		tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().angle = angle;
		if (GameObject.Find ("PausablesPool") != null) {
			tempSpawner.transform.parent = GameObject.Find ("PausablesPool").transform;
		}
	}

	/// <summary>
	/// Also sets the spawner's own spawnDelay.
	/// </summary>
	void Spawn(string name, Vector3 pos, float movementSpeed, float angle, float delay) {
		GameObject tempSpawner = Instantiate (redGenericSpawnerPrefab, new Vector3 (0f, 0f, 0f), Quaternion.identity) as GameObject;
		tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().enemyName = name;
		tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().position = pos;
		tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().movementSpeed = movementSpeed;
		tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().angle = angle;
		tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().spawnDelay = delay;
		if (GameObject.Find ("PausablesPool") != null) {
			tempSpawner.transform.parent = GameObject.Find ("PausablesPool").transform;
		}
	}
}
