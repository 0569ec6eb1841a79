/*
 * Runs a boss that alternates between travelling to a fixed anchor point (even phases 0, 2, 4, 6)
 * and fighting there (odd phases 1, 3, 5, 7), then plays a defeat sequence in phase 8. Each
 * physics step, FixedUpdate moves the boss for the current phase, releases blue gears in fighting
 * phases and advances a small attack state machine. It then passes the phase, the difficulty and
 * the chosen pattern number to Attack, which fires pooled bullets through ShootBullet or creates
 * enemy spawners through Spawn. Hits from a collision or a debug key go through TakeDamage, which
 * removes one health marker per hit and advances the phase once hp drops below zero. Every pattern
 * shares the attack fields and the scratch values genericTemp and genericTemp2, so each pattern
 * sets what it needs on its first step.
 */
using UnityEngine;

public class RedBossTurretBehaviour : MonoBehaviour {

    /// <summary>
    /// Every Spawn overload instantiates this at the world origin and then sets the enemy name,
    /// position, speed and, where given, the angle on its RedGenericSpawnerBehaviour.
    /// </summary>
    public GameObject redGenericSpawnerPrefab;
    /// <summary>
    /// Instantiated every gearDuration seconds during fighting phases; only a copy carrying
    /// MoveTowardsTarget gets a speed and a target.
    /// </summary>
    public GameObject blueGearPrefab;
    /// <summary>
    /// Every Explode overload instantiates this; its ParticleSize and ParticleFade components are
    /// optional and are configured only when present.
    /// </summary>
    public GameObject explosionPrefab;

    /// <summary>
    /// The prefab's name is the scene lookup key for a shared bullet pool. ShootBullet reuses the
    /// pool's inactive children as bullets.
    /// </summary>
    public GameObject bulletPoolPrefab;
    GameObject bulletPoolObject;

    /// <summary>
    /// Seconds between gear releases. TakeDamage also uses it to scale the score per hit, e.g. 2.0
    /// gives 200 points.
    /// </summary>
    public float gearDuration;
    /// <summary>
    /// The number of health markers built for each fighting phase. A phase takes maxHP + 1 hits,
    /// because hp has to fall below zero before the phase advances.
    /// </summary>
    public int maxHP;

    public AudioClip redExplosionAudio;

    /// <summary>
    /// Even values mean travelling, odd values mean fighting, and 8 is the defeat sequence. Arrival
    /// at an anchor moves an even phase to the next odd one, and TakeDamage moves an odd phase to
    /// the next even one (or 7 to 8).
    /// </summary>
    public int phase = 0;
    /// <summary>
    /// Reset to maxHP by InitialisePhase; also used as the index of the next health marker to
    /// remove.
    /// </summary>
    public int hp;

    /// <summary>
    /// Travel phase p heads for pos[p / 2], and fighting phase p is anchored at pos[(p - 1) / 2].
    /// Phase 1 sits at the centre and phase 3 at (0, 2.4). Phase 5 swings along y = 2.4 between x =
    /// -4.8 and 4.8, and phase 7 circles the origin with radius 1, starting at (0, 1).
    /// </summary>
    Vector3[] pos = { new Vector3 (0.0f, 0.0f, 0.0f), new Vector3 (0.0f, 2.4f, 0.0f), new Vector3 (-4.8f, 2.4f, 0.0f), new Vector3 (0.0f, 1.0f, 0.0f) };

	//0 = waiting stand-still
	int attackState;
	/// <summary>
	/// Counted in physics steps, not seconds. It stays 0 on the step a pattern is chosen, so Attack
	/// sees 0 there and runs the pattern's setup.
	/// </summary>
	int attackStateTimer;
	/// <summary>
	/// In steps. A pattern ends on the first step whose timer exceeds this, so a duration of 0
	/// still fires the step-0 volley and ends on the next step.
	/// </summary>
	int attackDuration;
	/// <summary>
	/// Seconds of cooldown before the next pattern is drawn. Each pattern sets it when it ends.
	/// </summary>
	float resetTimer;
	/// <summary>
	/// Seconds gathered toward the next gear; the remainder carries over between releases.
	/// </summary>
	float gearTimer;

    GameObject player;
    /// <summary>
    /// Difficulty level, read once in Start. It stays 0 when the controller has no
    /// ControllerBehaviour. Bullet counts, speeds and intervals all grow with it.
    /// </summary>
    int diff;
    /// <summary>
    /// Time.time when the current fighting phase began. It drives the phase 5 and 7 motion and the
    /// timed effects in phases 7 and 8. TakeDamage does not reset it, so phase 8 keeps measuring
    /// from the start of phase 7.
    /// </summary>
    float timeMark;



    /// <summary>
    /// Scratch values shared by all patterns. They usually hold a base angle and a ±1 turn
    /// direction, or a side choice and a spawn interval, set on a pattern's first step.
    /// </summary>
    float genericTemp;
    float genericTemp2;

	// Use this for initialization
	void Start () {
        // The difficulty is read before anything else, because Attack and the gear speed use it
        // from the first step on.
        if (GameObject.Find ("Controller").GetComponent<ControllerBehaviour> () != null) {
            diff = GameObject.Find ("Controller").GetComponent<ControllerBehaviour> ().gameDifficulty;
        }
        player = GameObject.Find ("Player");

        // A pool already in the scene under the prefab's name is reused. Otherwise a new one is
        // made, optionally placed under "Pools", and renamed to drop Unity's "(Clone)" suffix, so
        // that later lookups by the prefab name find this same pool rather than creating a second
        // one.
        if (GameObject.Find (bulletPoolPrefab.name)) {
            bulletPoolObject = GameObject.Find (bulletPoolPrefab.name);
        } else {
            GameObject tempBulletPool = (GameObject) Instantiate (bulletPoolPrefab, transform.position, Quaternion.identity);
            if (GameObject.Find ("Pools") != null) {
                tempBulletPool.transform.SetParent (GameObject.Find ("Pools").transform);
            }
            tempBulletPool.name = bulletPoolPrefab.name;
            bulletPoolObject = tempBulletPool;
        }

		// Loads hp and the 1-second opening cooldown; phase 0 then starts the first travel leg.
		InitialisePhase ();
        phase = 0;
    }
	
	/// <summary>
	/// Runs once per physics step. The attack timer and all travel distances are therefore per-step
	/// amounts, while gearTimer and resetTimer use Time.deltaTime seconds.
	/// </summary>
	void FixedUpdate () {
        // In development builds only, the Enter button applies one hit during a fighting phase,
        // without needing a gear collision.
        if (Debug.isDebugBuild && Input.GetButtonDown ("Enter") && phase%2==1) {
            TakeDamage ();
        }

        // When the player object is gone, the else branch at the end makes the boss sink off
        // screen instead of fighting.
        if (player != null) {
            if (phase%2==1) {
                gearTimer += Time.deltaTime;
                if (gearTimer >= gearDuration) {
                    // Subtracting rather than zeroing keeps the leftover time, so the average
                    // release interval stays at gearDuration even when it is not a multiple of the
                    // step length.
                    gearTimer -= gearDuration;

                    GameObject tempGear = (GameObject) Instantiate (blueGearPrefab, transform.position, Quaternion.identity);

                    tempGear.name = "BlueGearInactive";
                    if (GameObject.Find ("PausablesPool") != null) {
                        tempGear.transform.parent = GameObject.Find ("PausablesPool").transform;
                    }

                    if (tempGear.GetComponent<MoveTowardsTarget> () != null) {
                        tempGear.GetComponent<MoveTowardsTarget> ().useObject = false;
                        // Gears get slower with difficulty, e.g. diff 2 gives 0.12 - 0.02 = 0.10.
                        tempGear.GetComponent<MoveTowardsTarget> ().movementSpeed = 0.12f-diff*0.01f;
                        float tempAngle;
                        // In phases 1 and 7 gears fly in any direction. Otherwise they take a
                        // 90-degree cone that leans with the boss's x. At x = 0 this is 135 to 225
                        // degrees, centred on 180 (straight down in this convention); at x = 4.8
                        // it is 180 to 270, and at x = -4.8 it is 90 to 180.
                        if (phase==1 || phase==7) {
                            tempAngle = Random.value*360;
                        } else {
                            tempAngle = Random.value*90+45*transform.position.x/4.8f+135;
                        }
                        // Sine drives x and cosine drives y, so 0 degrees is up and 90 is right,
                        // the same convention VectorToAngle returns.
                        Vector3 tempVector = new Vector3 (Mathf.Sin (tempAngle * Mathf.PI/180), Mathf.Cos (tempAngle * Mathf.PI/180), 0.0f);
                        tempGear.GetComponent<MoveTowardsTarget> ().target = 10.0f*tempVector;
                    }
                }
            }

            // The timer only increases when a pattern is already running. The else-if means the
            // step that picks a pattern leaves the timer at 0, and Attack runs that pattern's
            // setup on the same step.
            if (attackState > 0) {
                attackStateTimer++;
            } else if (attackState == 0) {
				if (resetTimer > 0.0f) {
					resetTimer -= Time.deltaTime;
				} else {
					resetTimer = 0.0f;
					// The integer Random.Range excludes its upper bound, so this draws a pattern
					// from 1 to 8.
					attackState = Random.Range (1, 9);
				}
            }

            // This runs on every step of the defeat sequence until the boss has risen to y = 2.
            // The win flags, score updates and clean-up sweeps therefore repeat each step.
            if (phase == 8) {
                transform.Translate (Vector3.up * 0.02f);

                ControllerBehaviour.eraseScore = false;
                ControllerBehaviour.win = true;
                ControllerBehaviour.UpdateHighScore (1, diff);
                ControllerBehaviour.UpdateAdditionalScore (1, diff);

                // First sweep. Pooled bullets under RedBossBulletGearPool are deactivated so they
                // return to the pool, and other tagged objects are destroyed. RedCircle stays but
                // loses its movement and collider, and the boss loses only its collider so it can
                // take no more hits while it rises.
                GameObject[] temp = GameObject.FindGameObjectsWithTag ("PlayerColliders");
                if (temp != null) {
                    foreach (GameObject tmp in temp) {
                        if (tmp.transform.parent != null && tmp.transform.parent.name == "RedBossBulletGearPool") {
                            tmp.SetActive (false);
                        } else if (tmp.name != "RedCircle" && tmp.name != "RedBoss") {
                            Destroy (tmp);
                        } else if (tmp.name == "RedCircle") {
                            Destroy (tmp.gameObject.GetComponent<MoveTowardsTarget> ());
                            if (tmp.GetComponent<Collider2D> () != null) {
                                Destroy (tmp.GetComponent<Collider2D> ());
                            }
                        } else if (tmp.GetComponent<Collider2D> () != null) {
                            Destroy (tmp.GetComponent<Collider2D> ());
                        }
                    }
                }

                temp = GameObject.FindGameObjectsWithTag ("BlueGears");
                if (temp != null) {
                    foreach (GameObject tmp in temp) {
                        Destroy (tmp);
                    }
                }

                temp = GameObject.FindGameObjectsWithTag ("ModeControllers");
                if (temp != null) {
                    foreach (GameObject tmp in temp) {
                        Destroy (tmp);
                    }
                }

                temp = GameObject.FindGameObjectsWithTag ("Spawners");
                if (temp != null) {
                    foreach (GameObject tmp in temp) {
                        Destroy (tmp);
                    }
                }

                if (Camera.main.transform.FindChild ("MusicSource") != null) {
                    Transform MusicTransform = Camera.main.transform.FindChild ("MusicSource");
                    if (MusicTransform.GetComponent<AudioSource> () != null) {
                        MusicTransform.GetComponent<AudioSource> ().Stop ();
                    }
                }


                if (GetComponent<Animator> () != null) {
                    // The animation speeds up as the boss climbs, e.g. 10 at y = 1 and 15 at y =
                    // 1.5.
                    GetComponent<Animator> ().speed = 10.0f * transform.position.y;
                }

                // These explosions are created without a parent, so they survive the
                // Destroy(gameObject) that ends this block.
                if (transform.position.y >= 2) {
                    ControllerBehaviour.PlayAudio (redExplosionAudio, 0.5f);
                    Explode (0.5f, 0.4f, true);
                    Explode (1.0f, 0.6f, true);
                    Explode (1.5f, 0.8f, true);
                    Explode (2.0f, 1.0f, true);
                    Explode (2.5f, 1.2f, true);

                    // Second sweep. Unlike the first, it also destroys RedCircle, since every name
                    // except RedBoss now falls into the destroy branch.
                    temp = GameObject.FindGameObjectsWithTag ("PlayerColliders");
                    if (temp != null) {
                        foreach (GameObject tmp in temp) {
                            if (tmp.transform.parent != null && tmp.transform.parent.name == "RedBossBulletGearPool") {
                                tmp.SetActive (false);
                            } else if (tmp.name != "RedBoss") {
                                Destroy (tmp);
                            } else if (tmp.GetComponent<Collider2D> () != null) {
                                Destroy (tmp.GetComponent<Collider2D> ());
                            }
                        }
                    }

                    temp = GameObject.FindGameObjectsWithTag ("BlueGears");
                    if (temp != null) {
                        foreach (GameObject tmp in temp) {
                            Destroy (tmp);
                        }
                    }

                    temp = GameObject.FindGameObjectsWithTag ("ModeControllers");
                    if (temp != null) {
                        foreach (GameObject tmp in temp) {
                            Destroy (tmp);
                        }
                    }

                    temp = GameObject.FindGameObjectsWithTag ("Spawners");
                    if (temp != null) {
                        foreach (GameObject tmp in temp) {
                            Destroy (tmp);
                        }
                    }

                    if (GameObject.Find ("Player") != null && GameObject.Find ("Player").GetComponent<PlayerBehaviour> () != null) {
                        GameObject.Find ("Player").GetComponent<PlayerBehaviour> ().DestroyDelayed (1.0f);
                    }
                    
                    Destroy (gameObject);
                } else if (Mathf.RoundToInt((Time.time-timeMark)*100) % 50 == 0) {
                    ControllerBehaviour.PlayAudio (redExplosionAudio, 0.5f);
                    Explode (0.5f, 0.4f);
                    Explode (0.75f, 0.4f);
                }
            } else if (phase % 2 == 0) {
                // Each entry is the "still travelling" test for one leg, indexed by phase / 2:
                // phase 0 goes down to y = 0, phase 2 up to 2.4, phase 4 left to x = -4.8, and
                // phase 6 down to y = 1.
                bool[] tempArray = { transform.position.y > pos [0].y, 
					transform.position.y < pos [1].y, 
					transform.position.x > pos [2].x,
					transform.position.y > pos [3].y };

				if (phase == 0) {
					if (tempArray [phase / 2]) {
						// The step shrinks toward the target, with a constant 0.01 extra so the
						// boss always crosses it, e.g. y = 4 gives -0.17 and y = 0.5 gives -0.03.
						transform.Translate (new Vector3 (0, (pos [phase / 2].y - transform.position.y) / 25 - 0.01f, 0));
                        
                        if (GetComponent<Animator> () != null) {
                            GetComponent<Animator> ().speed = (4.0f * (transform.position.y-pos [phase / 2].y)) + 1.0f;
                        }
					} else {
						// Arrival at the centre creates the Circle spawner; the arrival block
						// below also runs on this same step.
						Spawn ("Circle", new Vector3 (0.0f, 4.0f, 0.0f), 0.1f);
					}
				} else if (phase == 2) {
					if (tempArray [phase / 2]) {
						// The upward step grows with height: 0.01 at y = 0 and 0.09 at y = 2.
						transform.Translate (new Vector3 (0, (transform.position.y) / 25 + 0.01f, 0));
                        
                        if (GetComponent<Animator> () != null) {
                            GetComponent<Animator> ().speed = (-4.0f * Mathf.Abs(transform.position.y)) - 1.0f;
                        }
					} else {
						if (GameObject.Find ("RedCircle") != null) {
							if (GameObject.Find ("RedCircle").GetComponent<MoveTowardsTarget> () != null) {
								// Each arrival speeds up RedCircle: 0.15 after phase 2, 0.2 after
								// phase 4 and 0.25 after phase 6.
								GameObject.Find ("RedCircle").GetComponent<MoveTowardsTarget> ().movementSpeed = 0.15f;
							}
						}
					}
				} else if (phase == 4) {
					if (tempArray [phase / 2]) {
						// The step grows as the boss moves left from x = 0: -0.01 at x = 0 and
						// -0.09 at x = -2.
						transform.Translate (new Vector3 ((transform.position.x - pos [phase / 2 - 1].x) / 25 - 0.01f, 0, 0));
                        
                        if (GetComponent<Animator> () != null) {
                            GetComponent<Animator> ().speed = (-4.0f * Mathf.Abs(transform.position.x-pos [phase / 2 - 1].x)) - 1.0f;
                        }
					} else {
						if (GameObject.Find ("RedCircle") != null) {
							if (GameObject.Find ("RedCircle").GetComponent<MoveTowardsTarget> () != null) {
								GameObject.Find ("RedCircle").GetComponent<MoveTowardsTarget> ().movementSpeed = 0.2f;
							}
						}
					}
				} else if (phase == 6) {
					if (tempArray [phase / 2]) {
						// A fixed 0.04 units per step straight toward (0, 1).
						transform.Translate (Vector3.Normalize(pos [phase / 2] - transform.position)/25);
                        
                        if (GetComponent<Animator> () != null) {
                            GetComponent<Animator> ().speed = (-4.0f * Mathf.Abs(transform.position.y-pos [phase / 2 - 1].y)) - 1.0f;
                        }
					} else {
						if (GameObject.Find ("RedCircle") != null) {
							if (GameObject.Find ("RedCircle").GetComponent<MoveTowardsTarget> () != null) {
								GameObject.Find ("RedCircle").GetComponent<MoveTowardsTarget> ().movementSpeed = 0.25f;
							}
						}
					}
				}
                
                // Arrival block, run once per leg. It replays effects, snaps the boss onto the
                // anchor to remove the last step's overshoot, rebuilds the health markers and then
                // starts the fighting phase.
                if (!tempArray [phase / 2]) {
                    Explode (1.0f, 0.4f);

                    if (GetComponent<Animator> () != null) {
                        GetComponent<Animator> ().speed = phase/2+1;
                    }

                    transform.position = pos[phase / 2];

					// The markers are the children that TakeDamage later removes by the index hp,
					// so there must be maxHP of them.
					if (transform.GetChild (0).GetComponent<CreateObjectCircle> () != null) {
						transform.GetChild (0).GetComponent<CreateObjectCircle> ().objectNumber = maxHP;
						transform.GetChild (0).GetComponent<CreateObjectCircle> ().Create ();
					}

					// InitialisePhase has to run before phase++ so the new fighting phase starts
					// with a cleared pattern and full hp. timeMark makes phase 5 start at x = -4.8
					// (cos 0 = 1) and phase 7 at (0, 1), matching the anchor just snapped to.
					InitialisePhase ();
                    timeMark = Time.time;
					phase++;
				}
            } else if (phase == 5) {
                // Swings between x = -4.8 and 4.8 at y = 2.4, one full cycle every 4π (about 12.6)
                // seconds.
                transform.position = new Vector3 (pos [(phase-1) / 2].x*Mathf.Cos((Time.time-timeMark)/2), pos [(phase-1) / 2].y, 0.0f);
            } else if (phase == 7) {
                transform.position = new Vector3 (Mathf.Sin((Time.time-timeMark)/2), Mathf.Cos((Time.time-timeMark)/2), 0.0f);
                // About four volleys per second, on steps whose rounded hundredths since timeMark
                // are a multiple of 25. The aim rotates 50 degrees per second.
                if (Mathf.RoundToInt((Time.time-timeMark)*100) % 25 == 0) {
                    // 1 + diff bullets spread evenly around the circle, e.g. diff 2 gives 3
                    // bullets with spread 240, spaced 120 degrees apart.
                    ShootBullet (1+diff, 360-360/(1+diff), (Time.time-timeMark)*50, 0.5f+diff*0.05f+Random.value*0.1f);
                }
            }

			// Called on every step in every phase. Even phases and phase 8 fall to Attack's outer
			// default, which only clears resetTimer.
			Attack (diff, phase, attackState);
        } else {
            // With no player, the boss drops 0.2 units per step and removes itself below y = -4.
            gameObject.transform.position += Vector3.down * 0.2f;
            if (transform.position.y<-4.0f) {
                Destroy(gameObject);
            }
        }
    }

	/// <summary>
	/// Picks a pattern set from the phase (set) and a pattern from the chosen state (index). Each
	/// pattern sets its duration and scratch values when the timer is 0, acts on timer multiples,
	/// and, once the timer exceeds the duration, clears the state and sets the cooldown. All
	/// durations and intervals are in physics steps.
	/// </summary>
	void Attack (int difficulty, int set, int index) {

        float bulletSpeed;
        float placeSpeed;

        switch (set) {
            case 1:
                bulletSpeed = 0.4f + difficulty * 0.05f;
                placeSpeed = 1.2f + difficulty * 0.1f;
			// Phase 1 patterns: rings, spirals, aimed fans and waves of spawned enemies.
			switch (index) {
                    case 1:
					// A duration from 0 to 400 plus 20 per difficulty level. With diff 0 and a
					// draw of 0, only one ring fires, and the pattern ends on the next step.
					if (attackStateTimer == 0) {
						attackDuration = 80 * Random.Range (0, 6) + difficulty * 20;
					}
					if (attackStateTimer > attackDuration) {
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 2.0f;
					} else {
						// A spread of 360 - 360 / n gives n evenly spaced bullets around the
						// circle, e.g. 12 bullets with spread 330 are 30 degrees apart. Integer
						// division makes the spacing approximate when n does not divide 360.
						if (attackStateTimer % 80 == 0) {
							genericTemp = Random.value * 360;
                            ShootBullet (12 + difficulty * 2, 360 - 360 / (12 + difficulty * 2), genericTemp, bulletSpeed);
						}
						if (difficulty >= 1) {
							// Extra rings 20 and 40 steps after each main ring at higher
							// difficulty. The subtraction gives a non-zero remainder before step
							// 20 or 40, so those rings do not fire early.
							if ((attackStateTimer - 20) % 80 == 0) {
								genericTemp = Random.value * 360;
                                ShootBullet (12 + difficulty, 360 - 360 / (12 + difficulty), genericTemp, bulletSpeed*1.1f);
							}
						}
						if (difficulty >= 2) {
							if ((attackStateTimer - 40) % 80 == 0) {
								genericTemp = Random.value * 360;
                                ShootBullet (12, 360 - 360 / 12, genericTemp, bulletSpeed*1.2f);
							}
						}
					}
					break;
				case 2:
					if (attackStateTimer == 0) {
						genericTemp = Random.value * 360;
						// Mathf.Sign of a value centred on zero gives ±1, which sets whether the
						// spiral turns clockwise or anticlockwise.
						genericTemp2 = Mathf.Sign (Random.value - 0.5f);
						attackDuration = 5 * Random.Range (5, 12);

					}
					if (attackStateTimer > attackDuration) {
						// With difficulty above 0, a final ring of 6 × diff bullets closes the
						// spiral.
						if (difficulty != 0) {
                            ShootBullet (difficulty*6, 360 - 360 / (difficulty*6), Random.value*360, bulletSpeed);
						}
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 2.0f;
					} else {
						if (attackStateTimer % 5 == 0) {
                            // The base angle moves 1 degree per step, so consecutive rings 5 steps
                            // apart are turned by 5 degrees.
                            ShootBullet (6 + difficulty, 360 - 360 / (6 + difficulty), genericTemp + genericTemp2 * attackStateTimer, bulletSpeed);
						}
					}
					break;
				case 3:
					if (attackStateTimer == 0) {
						attackDuration = 80 * Random.Range (0, 6);
					}
					if (attackStateTimer > attackDuration) {
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 2.0f;
					} else {
						if (attackStateTimer % 80 == 0) {
							if (GameObject.Find ("Player")) {
								genericTemp = VectorToAngle (GameObject.Find ("Player").transform.position);
							} else {
								genericTemp = 0;
							}
							// diff + 1 stacked fans aimed at the player, each narrower and slower.
							// With diff 2 the spreads are 120, 110 and 100 at speeds bulletSpeed,
							// -0.05 and -0.1.
							for (int i = 0; i <= difficulty; i++) {
                                ShootBullet (5, 120 - i * 10, genericTemp, bulletSpeed - i * 0.05f);
							}
						}
					}
					break;
				case 4:
					if (attackStateTimer == 0) {
						genericTemp = Random.value * 360;
						genericTemp2 = Mathf.Sign (Random.value - 0.5f);
						// Faster fire at higher difficulty: the interval is 9 steps at diff 0 and
						// 5 at diff 2, with 11 to 17 volleys.
						attackDuration = (9 - difficulty * 2) * Random.Range (11, 18);
					}
					if (attackStateTimer > attackDuration) {
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 2.0f;
					} else {
                        if (attackStateTimer % (9 - difficulty*2) == 0) {
							// The angle moves 3 degrees per step in the chosen direction, so each
							// volley is rotated by 3 × interval from the last.
							ShootBullet (2 + difficulty, 360 - 360 / (2 + difficulty), genericTemp + genericTemp2 * 3 * attackStateTimer + 90, bulletSpeed);
						}
					}
					break;
				case 5:
					if (attackStateTimer == 0) {
                        // Random.Range(diff, 4 + diff) can return 0 at diff 0, which gives a
                        // single wave at step 0.
                        attackDuration = (50 - difficulty * 5) * Random.Range (0 + difficulty, 4 + difficulty);
					}
					if (attackStateTimer > attackDuration) {
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 2.0f;
					} else {
                        if (attackStateTimer % (50-difficulty*5) == 0) {
							// RoundToInt of Random.value gives 0 or 1. The first value picks the
							// left or right edge, and the second picks the upper or lower half,
							// where five squares are stacked 0.8 apart from y = ±0.4 to ±3.6.
							genericTemp = Mathf.RoundToInt (Random.value);
							genericTemp2 = Mathf.RoundToInt (Random.value);
							for (int i = 0; i < 5; i++) {
								if (genericTemp == 0) {
									if (genericTemp2 == 0) {
                                        Spawn ("Square", new Vector3 (-6.4f, i * 0.8f + 0.4f, 0.0f), placeSpeed, 90.0f);
									} else if (genericTemp2 == 1) {
                                        Spawn ("Square", new Vector3 (-6.4f, -i * 0.8f-0.4f, 0.0f), placeSpeed, 90.0f);
									}
								} else if (genericTemp == 1) {
									if (genericTemp2 == 0) {
                                        Spawn ("Square", new Vector3 (6.4f, i * 0.8f + 0.4f, 0.0f), placeSpeed, -90.0f);
									} else if (genericTemp2 == 1) {
                                        Spawn ("Square", new Vector3 (6.4f, -i * 0.8f-0.4f, 0.0f), placeSpeed, -90.0f);
									}
								}
							}
						}
					}
					break;
				case 6:
					if (attackStateTimer == 0) {
                        attackDuration = (50 + difficulty * 5) * Random.Range (0 + difficulty, 4 + difficulty)+difficulty*10;
					}
					if (attackStateTimer > attackDuration) {
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 2.0f;
					} else {
                        if (attackStateTimer % (50+difficulty*5) == 0) {
							genericTemp = Mathf.RoundToInt (Random.value);
							// i takes only -1 and 1, so this places a mirrored pair of arrows on
							// the top and bottom edges, or on the left and right edges.
							for (int i = -1; i <= 1; i++) {
								if (i != 0) {
									if (genericTemp == 0) {
                                        Spawn ("Arrow", new Vector3 (0.0f, i * 3.6f, 0.0f), 1.25f * placeSpeed * Random.Range(0.8f, 1.2f));
									} else if (genericTemp == 1) {
                                        Spawn ("Arrow", new Vector3 (i * 6.4f, 0.0f, 0.0f), 1.25f * placeSpeed * Random.Range(0.8f, 1.2f));
									}
								}
							}
						}
                        if (difficulty >= 1) {
                            if ((attackStateTimer - 10) % (50 + difficulty * 5) == 0) {
								genericTemp = Mathf.RoundToInt (Random.value);
								if (genericTemp == 0) {
									// The integer Random.Range(0, 2) gives 0 or 1, so the factor
									// is -1 or 1 and picks one of two opposite edges.
									Spawn ("Arrow", new Vector3 (Random.Range (-6.0f, 6.0f), Mathf.Round (2 * Random.Range (0, 2) - 1) * 3.6f, 0.0f), 1.25f * placeSpeed * Random.Range(0.8f, 1.2f));
								} else if (genericTemp == 1) {
									Spawn ("Arrow", new Vector3 (Mathf.Round (2 * Random.Range (0, 2) - 1) * 6.4f, Random.Range (-3.2f, 3.2f), 0.0f), 1.25f * placeSpeed * Random.Range(0.8f, 1.2f));
								}
							}
						}
                        if (difficulty >= 2) {
                            if ((attackStateTimer - 20) % (50 + difficulty * 5) == 0) {
								genericTemp = Mathf.RoundToInt (Random.value);
								if (genericTemp == 0) {
									Spawn ("Arrow", new Vector3 (Random.Range (-6.0f, 6.0f), Mathf.Round (2 * Random.Range (0, 2) - 1) * 3.6f, 0.0f), 1.25f * placeSpeed * Random.Range(0.8f, 1.2f));
								} else if (genericTemp == 1) {
									Spawn ("Arrow", new Vector3 (Mathf.Round (2 * Random.Range (0, 2) - 1) * 6.4f, Random.Range (-3.2f, 3.2f), 0.0f), 1.25f * placeSpeed * Random.Range(0.8f, 1.2f));
								}
							}
						}
					}
					break;
				case 7:
					if (attackStateTimer == 0) {
						// One starburst from a random edge. The duration of 0 ends the pattern on
						// the next step, with a cooldown of 3 - 0.5 × diff seconds.
						genericTemp = Mathf.RoundToInt (Random.value);
						if (genericTemp == 0) {
                            Spawn ("Starburst", new Vector3 (Random.Range (-6.0f, 6.0f), Mathf.Round (2 * Random.Range (0, 2) - 1) * 3.6f, 0.0f), placeSpeed * Random.Range(0.8f, 1.2f));
						} else if (genericTemp == 1) {
                            Spawn ("Starburst", new Vector3 (Mathf.Round (2 * Random.Range (0, 2) - 1) * 6.4f, Random.Range (-3.2f, 3.2f), 0.0f), placeSpeed * Random.Range(0.8f, 1.2f));
						}
						attackDuration = 0;
					}
					if (attackStateTimer > attackDuration) {
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 3.0f - difficulty * 0.5f;
					}
					break;
				case 8:
					if (attackStateTimer == 0) {
						genericTemp = Random.Range (0, 4);
						// genericTemp picks one of four corners, and genericTemp2 is the spawn
						// interval of 2 to 8 - diff steps. The duration allows 7 + 2 × diff to 11
						// + 2 × diff spawns.
						genericTemp2 = Random.Range (2, 9 - difficulty);
						attackDuration = Mathf.RoundToInt (genericTemp2 * Random.Range (7 + difficulty * 2, 12 + difficulty * 2));
					}
					if (attackStateTimer > attackDuration) {
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 2.0f;
					} else {
						if (attackStateTimer % genericTemp2 == 0) {
							if (genericTemp == 0) {
                                // x sweeps in proportion to the timer: at diff 0 it goes from 0 at
                                // step 0 to 6.4 at the last step; at diff 1 from -1 to 6.4.
                                Spawn ("Diamond", new Vector3 ((6.4f + difficulty) * attackStateTimer / attackDuration - difficulty, 3.6f, 0.0f), placeSpeed, -135);
							} else if (genericTemp == 1) {
                                Spawn ("Diamond", new Vector3 ((6.4f + difficulty) * attackStateTimer / attackDuration - difficulty, -3.6f, 0.0f), placeSpeed, -45);
							} else if (genericTemp == 2) {
                                Spawn ("Diamond", new Vector3 ((-6.4f - difficulty) * attackStateTimer / attackDuration + difficulty, 3.6f, 0.0f), placeSpeed, 135);
							} else if (genericTemp == 3) {
                                Spawn ("Diamond", new Vector3 ((-6.4f - difficulty) * attackStateTimer / attackDuration + difficulty, -3.6f, 0.0f), placeSpeed, 45);
							}
						}
					}
					break;
				// Index 0 (waiting) and any unmatched index end up here. This keeps the timer and
				// state at 0, so the main loop's cooldown and next draw proceed normally.
				default:
					attackStateTimer = 0;
					attackState = 0;
					break;
			}
			break;
		case 3:
            bulletSpeed = 0.45f + difficulty * 0.05f;
            placeSpeed = 1.2f + difficulty * 0.1f;

			// Phase 3 patterns: speed ramps, sweeping rings, rings with gaps and closing walls.
			switch (index) {
				case 1:
					if (attackStateTimer == 0) {
						attackDuration = 5 * Random.Range (11, 16);
						genericTemp = Random.value * 360;
					}
					if (attackStateTimer > attackDuration) {
						if (difficulty != 0) {
                            ShootBullet (difficulty*8, 360 - 360 / (difficulty*8), Random.value*360, bulletSpeed);
						}
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 2.0f;
					} else {
						if (attackStateTimer % 5 == 0) {
                            // Two rings 5 degrees apart every 5 steps. Speed ramps from
                            // bulletSpeed at step 0 to double that at the end.
                            ShootBullet (12 + difficulty * 3, 360 - 360 / (12 + difficulty * 3), genericTemp, bulletSpeed+bulletSpeed*attackStateTimer/attackDuration);
                            ShootBullet (12 + difficulty * 3, 360 - 360 / (12 + difficulty * 3), genericTemp+5.0f, bulletSpeed+bulletSpeed*attackStateTimer/attackDuration);
						}
					}
					break;
				case 2:
					if (attackStateTimer == 0) {
						attackDuration = 5 * Random.Range (11, 24);
					}
					if (attackStateTimer > attackDuration) {
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 2.0f;
					} else {
						if (attackStateTimer % 5 == 0) {
							if (GameObject.Find ("Player")) {
								genericTemp = VectorToAngle (GameObject.Find ("Player").transform.position);
							} else {
								genericTemp = 0;
							}
                            ShootBullet (2 + difficulty, 2.5f + difficulty*10.0f, genericTemp, bulletSpeed+bulletSpeed*attackStateTimer/attackDuration);
						}
					}
					break;
				case 3:
					if (attackStateTimer == 0) {
						// 100 to 140 steps in multiples of 20, which matches the diamond interval
						// below.
						attackDuration = 5 * Random.Range (5, 8) * 4;
						genericTemp = Random.value * 360;
						genericTemp2 = Mathf.Sign (Random.value - 0.5f);
					}
					if (attackStateTimer > attackDuration) {
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 2.0f;
					} else {
						if (attackStateTimer % 5 == 0) {
	                        // The offset is largest at the start and end, and zero halfway
	                        // through, so the ring swings in and back out. At diff 0 it goes 30,
	                        // 0, 30 degrees.
	                        ShootBullet (6 + difficulty, 360 - 360 / (6 + difficulty), genericTemp + genericTemp2 * (60-difficulty*5) * Mathf.Abs((float)attackStateTimer / attackDuration - 0.5f), bulletSpeed);
						}
                        if (attackStateTimer%20==0) {
							float tempSide = Mathf.RoundToInt (Random.value);
							float tempLocation = Mathf.Round (2 * Random.Range (0, 2) - 1);
							if (tempSide == 0) {
                                // Each diamond's angle is one of two diagonals, chosen by
                                // Random.Range(0, 2) and shifted by 90 degrees per unit of the
                                // edge's sign.
                                Spawn ("Diamond", new Vector3 (Random.Range (-6.0f, 6.0f), tempLocation * 3.6f, 0.0f), placeSpeed * Random.Range(0.8f, 1.2f), 90 * Random.Range(0, 2) + 45 + 90*tempLocation);
							} else if (tempSide == 1) {
                                Spawn ("Diamond", new Vector3 (tempLocation * 6.4f, Random.Range (-3.2f, 3.2f), 0.0f), placeSpeed * Random.Range(0.8f, 1.2f), 90 * Random.Range(0, 2) - 45 - 90*tempLocation);
							}
						}
					}
					break;
				case 4:
					if (attackStateTimer == 0) {
						genericTemp = Mathf.RoundToInt (Random.value);
						if (genericTemp == 0) {
                            Spawn ("Arrow", new Vector3 (Random.Range (-6.0f, 6.0f), Mathf.Round (2 * Random.Range (0, 2) - 1) * 3.6f, 0.0f), 1.25f * placeSpeed * Random.Range(0.8f, 1.2f));
						} else if (genericTemp == 1) {
                            Spawn ("Arrow", new Vector3 (Mathf.Round (2 * Random.Range (0, 2) - 1) * 6.4f, Random.Range (-3.2f, 3.2f), 0.0f), 1.25f * placeSpeed * Random.Range(0.8f, 1.2f));
						}
						genericTemp = Random.Range (-30.0f, 30.0f);
						attackDuration = 20 * Random.Range (3, 8);
					}
					if (attackStateTimer > attackDuration) {
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 2.0f;
					} else {
						if (attackStateTimer % 20 == 0) {
							// A 6-degree ring with a gap that narrows over time. At diff 0 and
							// step 0, angles 120 to 234 are left out. By the end, the integer term
							// adds 30 on each side and only 150 to 204 are left out. The whole
							// ring is rotated by genericTemp.
							for (int i = 0; i < 360; i+= 6) {
								if (i < 118+difficulty*6+30*attackStateTimer/attackDuration || 
									i > 238-difficulty*6-30*attackStateTimer/attackDuration) {
                                    ShootBullet (1, 0.0f, i+genericTemp, bulletSpeed);
								}
							}
						}
					}
					break;
				case 5:
					if (attackStateTimer == 0) {
						attackDuration = 50 + (30 - difficulty * 5) * Random.Range (3 + difficulty, 6 + difficulty);
					}
					if (attackStateTimer > attackDuration) {
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 2.0f;
					} else {
						if (attackStateTimer % 5 == 0) {
                            // A fixed angle and the fixed speed 0.45 are used here, not
                            // bulletSpeed; diff 0 fires 2 bullets at 0 and 180 degrees.
                            ShootBullet (2+difficulty, 360 - 360 / (2+difficulty), 90+90*difficulty, 0.45f);
						}
						// Arrows join only from step 50 on, at intervals of 30 - 5 × diff steps.
						if (attackStateTimer % (30-difficulty*5) == 0 && attackStateTimer >= 50) {
							genericTemp = Mathf.RoundToInt (Random.value);
							if (genericTemp == 0) {
								Spawn ("Arrow", new Vector3 (Random.Range (-6.0f, 6.0f), Mathf.Round (2 * Random.Range (0, 2) - 1) * 3.6f, 0.0f), 1.25f * placeSpeed * Random.Range(0.8f, 1.2f));
							} else if (genericTemp == 1) {
								Spawn ("Arrow", new Vector3 (Mathf.Round (2 * Random.Range (0, 2) - 1) * 6.4f, Random.Range (-3.2f, 3.2f), 0.0f), 1.25f * placeSpeed * Random.Range(0.8f, 1.2f));
							}
						}
					}
					break;
				case 6:
					if (attackStateTimer == 0) {
						attackDuration = 10 * Random.Range (3, 8);
					}
					if (attackStateTimer > attackDuration) {
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 2.0f;
					} else {
						if (attackStateTimer % 10 == 0) {
							genericTemp = Mathf.RoundToInt (Random.value);
							for (int i = -1; i <= 1; i++) {
								if (i != 0) {
									for (int j = -1; j <= 1; j++) {
										if (j != 0) {
                                            // Eight squares per volley, two on each edge, closing
                                            // in as the timer grows. At diff 0, top/bottom x goes
                                            // from ±5.8 to ±4.2 and side y from ±3.0 to ±2.1.
                                            Spawn ("Square", new Vector3 (j*(5.8f-1.6f*(difficulty/3.0f+1.0f)*attackStateTimer/attackDuration), i * 3.6f, 0.0f), placeSpeed, i*90+90);
                                            Spawn ("Square", new Vector3 (i * 6.4f, j*(3.0f-0.9f*(difficulty/2+1.0f)*attackStateTimer/attackDuration), 0.0f), placeSpeed, -i*90);
										}
									}
								}
							}
						}
					}
					break;
				case 7:
					if (attackStateTimer == 0) {
						attackDuration = (100-difficulty*10) * Random.Range (0+difficulty, 4+difficulty);
					}
					if (attackStateTimer > attackDuration) {
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 3.0f;
					} else {
						if (attackStateTimer % (100-difficulty*10) == 0) {
							genericTemp = Random.Range (0, 6);
							for (int i = -6; i <= 6; i++) {
								// A wall of squares along the top at integer x from -6 to 6, with
								// two gaps at -g-1..-g and g..g+1. For g = 2 it skips -3, -2, 2
								// and 3. For g = 0 it skips -1, 0 and 1.
								if (i < -genericTemp-1 || (i >- genericTemp && i < genericTemp || i > genericTemp+1)) {
									Spawn("Square", new Vector3(i, 3.6f, 0.0f), placeSpeed, 180);
								}
							}
							// One homing enemy per difficulty level, so diff 0 adds none.
							for (int i = 0; i < difficulty; i++) {
								float tempSide = Mathf.RoundToInt (Random.value);
								float tempLocation = Mathf.Round (2 * Random.Range (0, 2) - 1);
								if (tempSide == 0) {
									Spawn ("Homing", new Vector3 (Random.Range (-6.0f, 6.0f), tempLocation * 3.6f, 0.0f), 0.75f*placeSpeed * Random.Range(0.8f, 1.2f) , 90+90*tempLocation);
								} else if (tempSide == 1) {
									Spawn ("Homing", new Vector3 (tempLocation * 6.4f, Random.Range (-3.2f, 3.2f), 0.0f), 0.75f*placeSpeed * Random.Range(0.8f, 1.2f), -90*tempLocation);
								}
							}
						}
					}
					break;
				case 8:
					if (attackStateTimer == 0) {
						attackDuration = (15-difficulty*5) * Random.Range (1+difficulty, 5+difficulty);
					}
					if (attackStateTimer > attackDuration) {
						attackStateTimer = 0;
						attackState = 0;
						resetTimer = 2.0f;
					} else {
						if (attackStateTimer % (15-difficulty*5) == 0) {
							genericTemp = Mathf.RoundToInt (Random.value);
							if (genericTemp == 0) {
                                Spawn ("Arrow", new Vector3 (Random.Range (-6.0f, 6.0f), Mathf.Round (2 * Random.Range (0, 2) - 1) * 3.6f, 0.0f), 1.25f * placeSpeed * Random.Range(0.8f, 1.2f));
							} else if (genericTemp == 1) {
                                Spawn ("Arrow", new Vector3 (Mathf.Round (2 * Random.Range (0, 2) - 1) * 6.4f, Random.Range (-3.2f, 3.2f), 0.0f), 1.25f * placeSpeed * Random.Range(0.8f, 1.2f));
							}
						}
					}
					break;
				default:
					attackStateTimer = 0;
					attackState = 0;
					break;
			}
			break;
		case 5:
            bulletSpeed = 0.5f + difficulty * 0.05f;
            placeSpeed = 1.2f + difficulty * 0.1f;

			// Phase 5 patterns: accelerating rings, aimed fans, swings and spawned homing or
			// square waves.
			switch (index) {
            case 1:
				if (attackStateTimer == 0) {
					attackDuration = 10*Random.Range (7, 12);
					genericTemp = Random.value*360;
				}
                if (attackStateTimer > attackDuration) {
                    attackStateTimer = 0;
                    attackState = 0;
                    resetTimer = 2.0f;
                } else {
					if (attackStateTimer % 10 == 0) {
						ShootBullet (6 + difficulty*2, 360 - 360 / (6 + difficulty*2), genericTemp, bulletSpeed+bulletSpeed*attackStateTimer/attackDuration);
					}
				}
				break;
			case 2:
				if (attackStateTimer == 0) {
				attackDuration = 5*Random.Range (5, 12);
				}
                if (attackStateTimer > attackDuration) {
					attackStateTimer = 0;
					attackState = 0;
                    resetTimer = 2.0f;
				} else {
					if (attackStateTimer % 5 == 0) {
						if (GameObject.Find ("Player")) {
							genericTemp = VectorToAngle (GameObject.Find ("Player").transform.position);
						} else {
							genericTemp = 0;
						}
                        // One aimed bullet, jittered by up to 5 × diff degrees. Each pair below
                        // puts two bullets at ±(45 + 2.5 × i) from the aim, e.g. diff 1 gives
                        // pairs at ±45, ±47.5 and ±50.
                        ShootBullet (1, 0, genericTemp+Random.Range(-difficulty*5, difficulty*5), bulletSpeed+bulletSpeed*attackStateTimer/attackDuration);
						for (int i = 0; i <= 2 * difficulty; i++) {
                            ShootBullet (2, 90 + i * 5, genericTemp, bulletSpeed+0.5f*attackStateTimer/attackDuration);
						}
					}
				}
				break;
			case 3:
				if (attackStateTimer == 0) {
                    attackDuration = 5*Random.Range (15, 32);
					genericTemp = Random.value * 360;
					genericTemp2 = Mathf.Sign (Random.value - 0.5f);
				}
				if (attackStateTimer > attackDuration) {
					attackStateTimer = 0;
					attackState = 0;
					resetTimer = 2.0f;
				} else {
					if (attackStateTimer % 5 == 0) {
						ShootBullet (3 + difficulty, 360 - 360 / (3 + difficulty), genericTemp + genericTemp2 * (60-difficulty*5) * Mathf.Abs((float)attackStateTimer / attackDuration - 0.5f), bulletSpeed);
					}
				}
				break;
			case 4:
				if (attackStateTimer == 0) {
					genericTemp = Random.Range (-30.0f, 30.0f);
					attackDuration = 20 * Random.Range (3, 8);
				}
				if (attackStateTimer > attackDuration) {
					attackStateTimer = 0;
					attackState = 0;
					resetTimer = 2.0f;
				} else {
					if (attackStateTimer % 20 == 0) {
						for (int i = 0; i < 360; i+= 6) {
							// At diff 0, bullets cover 0 to 84 and 276 to 354. The gap is around
							// 180, where the five-bullet fan below fires at 168 to 192 degrees
							// before the genericTemp rotation.
							if (i < 90+difficulty*12 || 
								i > 270-difficulty*12) {
                                ShootBullet (1, 0.0f, i+genericTemp, bulletSpeed);
							}
						}
						ShootBullet (5, 24.0f, 180.0f+genericTemp, bulletSpeed);
					}
				}
				break;
			case 5:
				if (attackStateTimer == 0) {
                    attackDuration = (30-difficulty*8) * Random.Range (3+2*difficulty, 6+2*difficulty);
				}
				if (attackStateTimer > attackDuration) {
					attackStateTimer = 0;
					attackState = 0;
					resetTimer = 2.0f;
				} else {
                    if (attackStateTimer % (30-difficulty*8) == 0) {
						float tempSide = Mathf.RoundToInt (Random.value);
						float tempLocation = Mathf.Round (2 * Random.Range (0, 2) - 1);
						if (tempSide == 0) {
                            Spawn ("Homing", new Vector3 (Random.Range (-6.0f, 6.0f), tempLocation * 3.6f, 0.0f), 0.75f*placeSpeed * Random.Range(0.8f, 1.2f), 90+90*tempLocation);
						} else if (tempSide == 1) {
                            Spawn ("Homing", new Vector3 (tempLocation * 6.4f, Random.Range (-3.2f, 3.2f), 0.0f), 0.75f*placeSpeed * Random.Range(0.8f, 1.2f), -90*tempLocation);
						}
					}
				}
				break;
			case 6:
				if (attackStateTimer == 0) {
                    attackDuration = (60-difficulty*16) * Random.Range (1+difficulty, 3+difficulty);
				}
				if (attackStateTimer > attackDuration) {
					attackStateTimer = 0;
					attackState = 0;
					resetTimer = 2.0f;
				} else {
                    if (attackStateTimer % (60-difficulty*16) == 0) {
						for (int i = 0; i < 2; i++) {
							float tempSide = Mathf.RoundToInt (Random.value);
							float tempLocation = Mathf.Round (2 * Random.Range (0, 2) - 1);
							if (tempSide == 0) {
                                Spawn ("Homing", new Vector3 (Random.Range (-6.0f, 6.0f), tempLocation * 3.6f, 0.0f), 0.75f*placeSpeed * Random.Range(0.8f, 1.2f), 90+90*tempLocation);
							} else if (tempSide == 1) {
                                Spawn ("Homing", new Vector3 (tempLocation * 6.4f, Random.Range (-3.2f, 3.2f), 0.0f), 0.75f*placeSpeed * Random.Range(0.8f, 1.2f), -90*tempLocation);
							}
						}
					}
				}
				break;
			case 7:
				if (attackStateTimer == 0) {
                    attackDuration = (100-difficulty*10) * Random.Range (0+difficulty, 4+difficulty);
				}
				if (attackStateTimer > attackDuration) {
					attackStateTimer = 0;
					attackState = 0;
					resetTimer = 3.0f;
				} else {
                    if (attackStateTimer % (100-difficulty*10) == 0) {
						// The float step 13 / (6 + 2 × diff) places squares across x = -6 to 6,
						// e.g. diff 0 gives 6 squares at -6, -3.83, -1.67, 0.5, 2.67 and 4.83.
						// Each square starts on the top or bottom edge at random.
						for (float i = -6.0f; i <= 6.0f; i += 13.0f / (6.0f + difficulty*2.0f)) {
							genericTemp = Mathf.Sign (Random.value - 0.5f);
                            Spawn ("Square", new Vector3 (i, 3.6f*genericTemp, 0.0f), placeSpeed, 90+genericTemp*90);
						}
					}
				}
				break;
			case 8:
				if (attackStateTimer == 0) {
                    // Random.Range(diff, 3) gives 0 to 2 extra intervals at diff 0, and exactly 2
                    // at diff 2.
                    attackDuration = (80-difficulty*10) * Random.Range (difficulty, 3);
				}
				if (attackStateTimer > attackDuration) {
					attackStateTimer = 0;
					attackState = 0;
					resetTimer = 3.0f;
				} else {
                    if (attackStateTimer % (80-difficulty*10) == 0){
						genericTemp = Mathf.RoundToInt (Random.value);
						if (genericTemp == 0) {
                            Spawn ("Starburst", new Vector3 (Random.Range (-6.0f, 6.0f), Mathf.Round (2 * Random.Range (0, 2) - 1) * 3.6f, 0.0f), placeSpeed * Random.Range(0.8f, 1.2f));
						} else if (genericTemp == 1) {
                            Spawn ("Starburst", new Vector3 (Mathf.Round (2 * Random.Range (0, 2) - 1) * 6.4f, Random.Range (-3.2f, 3.2f), 0.0f), placeSpeed * Random.Range(0.8f, 1.2f));
						}
					}
				}
				break;
			default:
				attackStateTimer = 0;
				attackState = 0;
				break;
			}
			break;
        case 7:
            bulletSpeed = 0.55f + difficulty * 0.05f;
            placeSpeed = 1.2f + difficulty * 0.1f;

            // Phase 7 patterns, with shorter cooldowns. Only indices 1 to 4 exist; a draw of 5 to
            // 8 hits the default and a new pattern is drawn on the next step.
            switch (index) {
            case 1:
                if (attackStateTimer == 0) {
                    // A stream aimed at the player every 2 steps for 22 to 46 steps, accelerating
                    // to double speed.
                    attackDuration = 2*Random.Range (11, 24);
                }
                if (attackStateTimer > attackDuration) {
                    attackStateTimer = 0;
                    attackState = 0;
                    resetTimer = 1.0f;
                } else {
                    if (attackStateTimer % 2 == 0) {
                        if (GameObject.Find ("Player")) {
                            genericTemp = VectorToAngle (GameObject.Find ("Player").transform.position);
                        } else {
                            genericTemp = 0;
                        }
                        ShootBullet (1, 0, genericTemp, bulletSpeed+bulletSpeed*attackStateTimer/attackDuration);
                    }
                }
                break;
            case 2:
                if (attackStateTimer == 0) {
                    attackDuration = 5*Random.Range (5, 12);
                }
                if (attackStateTimer > attackDuration) {
                    attackStateTimer = 0;
                    attackState = 0;
                    resetTimer = 1.0f;
                } else {
                    if (attackStateTimer % 5 == 0) {
                        if (GameObject.Find ("Player")) {
                            genericTemp = VectorToAngle (GameObject.Find ("Player").transform.position);
                        } else {
                            genericTemp = 0;
                        }
                        // 3 + 2 × diff bullets over 30 degrees, aimed at the player with up to 5 ×
                        // diff degrees of jitter.
                        ShootBullet (3+2*difficulty, 30.0f, genericTemp+Random.Range(-difficulty*5, difficulty*5), bulletSpeed+bulletSpeed*attackStateTimer/attackDuration);
                    }
                }
                break;
            case 3:
                if (attackStateTimer == 0) {
                    // Random.Range(0, 12) can return 0, which gives a single ring and an immediate
                    // end.
                    attackDuration = 20 * Random.Range (0, 12);
                    genericTemp = Random.value * 360;
                }
                if (attackStateTimer > attackDuration) {
                    attackStateTimer = 0;
                    attackState = 0;
                    resetTimer = 1.0f;
                } else {
                    if (attackStateTimer % 20 == 0) {
                        ShootBullet (4 + difficulty * 2, 360 - 360 / (4 + difficulty * 2), genericTemp, bulletSpeed);
                    }
                }
                break;
            case 4:
                if (attackStateTimer == 0) {
                    attackDuration = (60-difficulty*10) * Random.Range (3, 16);
                }
                if (attackStateTimer > attackDuration) {
                    attackStateTimer = 0;
                    attackState = 0;
                    resetTimer = 2.0f;
                } else {
                    if (attackStateTimer % (60-difficulty*10) == 0) {
                        // Each volley picks one of five spawn types. Most are mirrored pairs on
                        // opposite edges at a shared coordinate, but the arrow and starburst types
                        // spawn one enemy.
                        switch (Random.Range (0, 5)) {
                        case 0:
                            // tempSide is declared under case 0 but belongs to the whole switch
                            // block, so the later cases assign it instead of declaring it again.
                            int tempSide = Mathf.RoundToInt (Random.value);
                            if (tempSide == 0) {
                                float loc = Random.Range (-6.0f, 6.0f);
                                Spawn ("Square", new Vector3 (loc, 3.6f, 0.0f), placeSpeed * Random.Range(0.8f, 1.2f), 180);
                                Spawn ("Square", new Vector3 (loc, -3.6f, 0.0f), placeSpeed * Random.Range(0.8f, 1.2f), 0);
                            } else if (tempSide == 1) {
                                float loc = Random.Range (-3.2f, 3.2f);
                                Spawn ("Square", new Vector3 (6.4f, loc, 0.0f), placeSpeed * Random.Range(0.8f, 1.2f), -90);
                                Spawn ("Square", new Vector3 (-6.4f, loc, 0.0f), placeSpeed * Random.Range(0.8f, 1.2f), 90);
                            }
                            break;
                        case 1:
                            tempSide = Mathf.RoundToInt (Random.value);
                            if (tempSide == 0) {
                                float loc = Random.Range (-6.0f, 6.0f);
                                Spawn ("Diamond", new Vector3 (loc, 3.6f, 0.0f), placeSpeed * Random.Range(0.8f, 1.2f), 90 * Random.Range(0, 2) + 45 + 90);
                                Spawn ("Diamond", new Vector3 (loc, -3.6f, 0.0f), placeSpeed * Random.Range(0.8f, 1.2f), 90 * Random.Range(0, 2) + 45 - 90);
                            } else if (tempSide == 1) {
                                float loc = Random.Range (-3.2f, 3.2f);
                                Spawn ("Diamond", new Vector3 (6.4f, loc, 0.0f), placeSpeed * Random.Range(0.8f, 1.2f), 90 * Random.Range(0, 2) - 45 - 90);
                                Spawn ("Diamond", new Vector3 (-6.4f, loc, 0.0f), placeSpeed * Random.Range(0.8f, 1.2f), 90 * Random.Range(0, 2) - 45 + 90);
                            }
                            break;
                        case 2:
                            tempSide = Mathf.RoundToInt (Random.value);
                            if (tempSide == 0) {
                                Spawn ("Arrow", new Vector3 (Random.Range (-6.0f, 6.0f), Mathf.Round (2 * Random.Range (0, 2) - 1) * 3.6f, 0.0f), 1.25f * placeSpeed * Random.Range(0.8f, 1.2f));
                            } else if (tempSide == 1) {
                                Spawn ("Arrow", new Vector3 (Mathf.Round (2 * Random.Range (0, 2) - 1) * 6.4f, Random.Range (-3.2f, 3.2f), 0.0f), 1.25f * placeSpeed * Random.Range(0.8f, 1.2f));
                            }
                            break;
                        case 3:
                            tempSide = Mathf.RoundToInt (Random.value);
                            if (tempSide == 0) {
                                Spawn ("Starburst", new Vector3 (Random.Range (-6.0f, 6.0f), Mathf.Round (2 * Random.Range (0, 2) - 1) * 3.6f, 0.0f), placeSpeed * Random.Range(0.8f, 1.2f));
                            } else if (tempSide == 1) {
                                Spawn ("Starburst", new Vector3 (Mathf.Round (2 * Random.Range (0, 2) - 1) * 6.4f, Random.Range (-3.2f, 3.2f), 0.0f), placeSpeed * Random.Range(0.8f, 1.2f));
                            }
                            break;
                        case 4:
                            tempSide = Mathf.RoundToInt (Random.value);
                            if (tempSide == 0) {
								float loc = Random.Range (-6.0f, 6.0f);
								Spawn ("Homing", new Vector3 (loc, 3.6f, 0.0f), 0.75f*placeSpeed * Random.Range(0.8f, 1.2f), 180);
								Spawn ("Homing", new Vector3 (loc, -3.6f, 0.0f), 0.75f*placeSpeed * Random.Range(0.8f, 1.2f), 0);
                            } else if (tempSide == 1) {
								float loc = Random.Range (-3.2f, 3.2f);
								Spawn ("Homing", new Vector3 (6.4f, loc, 0.0f), 0.75f*placeSpeed * Random.Range(0.8f, 1.2f), -90);
								Spawn ("Homing", new Vector3 (-6.4f, loc, 0.0f), 0.75f*placeSpeed * Random.Range(0.8f, 1.2f), 90);
                            }
                            break;
                        }
                    }
                }
                break;
            default:
                attackStateTimer = 0;
                attackState = 0;
                break;
            }
            break;
		// Even phases and phase 8 land here. Clearing resetTimer lets the main loop draw a pattern
		// number each step that no code runs; the arrival block's InitialisePhase clears it again.
		default:
			resetTimer = 0.0f;
			break;
		}
	}

    /// <summary>
    /// Only a gear whose name is BlueGearActive deals damage. Gears are spawned here under the name
    /// BlueGearInactive, so a fresh gear does not count.
    /// </summary>
    void OnCollisionEnter2D (Collision2D coll) {
        if (coll.gameObject.name == "BlueGearActive") {
            TakeDamage ();
            Destroy (coll.gameObject);
        }
    }

    /// <summary>
    /// Adds score, then decreases hp. Below zero, the phase advances and every gear is burst and
    /// destroyed. Otherwise the marker at index hp is removed. With maxHP 3, hits one to three
    /// remove markers 2, 1 and 0, and the fourth hit advances the phase.
    /// </summary>
    void TakeDamage () {
        ControllerBehaviour.PlayAudio (redExplosionAudio, 0.5f);
        ControllerBehaviour.score += gearDuration*100;

		hp--;

		if (hp < 0) {
			phase ++;


            Explode (0.5f, 0.4f);
            Explode (1.0f, 0.6f);
            Explode (1.5f, 0.8f);

            // Every gear is cleared at a phase change. A gear with GenerateParticles emits eight
            // bursts before it goes.
            GameObject[] tempArray = GameObject.FindGameObjectsWithTag ("BlueGears");
            foreach (GameObject gear in tempArray) {
                if (gear.GetComponent<GenerateParticles> () != null) {
                    gear.GetComponent<GenerateParticles> ().baseSpeed = 0.5f;
                    for (int i = 0; i < 8; i++) {
                        gear.GetComponent<GenerateParticles> ().Generate ();
                    }
                }
                Destroy (gear);
            }
        } else {
			// hp was just decreased, so it indexes the highest remaining marker under the first
			// child.
			if (transform.GetChild(0).GetChild(hp) != null) {
				Destroy (transform.GetChild (0).GetChild (hp).gameObject);
			}

            Explode (0.5f, 0.4f);
            Explode (0.75f, 0.4f);
        }
		// Phases 1 to 3 put the boss back on its anchor after each hit, e.g. a phase 1 hit, or the
		// hit that moves to phase 2, gives pos[0]. At phase 4, only y is reset to 2.4 and x is
		// kept. Later phases are not repositioned.
		if (phase < 4) {
			transform.position = pos [Mathf.RoundToInt ((phase - 1) / 2)];
		} else if (phase == 4) {
			transform.position = new Vector3 (transform.position.x, pos [Mathf.RoundToInt ((phase - 1) / 2)].y, 0.0f);
		}
    }

	/// <summary>
	/// Fires bulletNumber bullets fanned across bulletSpread degrees, centred on bulletAngle. Each
	/// bullet takes the first inactive child of the pool, positioned at the boss. A bullet is
	/// skipped when the pool has no inactive child.
	/// </summary>
	void ShootBullet (int bulletNumber, float bulletSpread, float bulletAngle, float bulletSpeed) {
		for (int j = 0; j < bulletNumber; j++) {
			// Every bullet rescans the pool from the start; the previous bullet was just
			// activated, so the scan finds the next free one.
			foreach (Transform child in bulletPoolObject.transform) {
				if (child.gameObject.activeSelf == false) {
                    float tempAngle;
					if (bulletNumber != 1) {
						// With 5 bullets, spread 120 and angle 0, the angles are -60, -30, 0, 30
						// and 60. A single bullet uses bulletAngle directly, which also avoids
						// dividing by zero.
						tempAngle = bulletSpread * j / (bulletNumber - 1) - bulletSpread / 2 + bulletAngle;
					} else {
						tempAngle = bulletAngle;
					}
					child.position = transform.position;
					child.gameObject.GetComponent<MoveInDirection> ().angle = tempAngle;
					child.gameObject.GetComponent<MoveInDirection> ().movementSpeed = bulletSpeed;
					child.gameObject.GetComponent<MoveInDirection> ().GenerateVector ();
					child.gameObject.SetActive (true);
					break;
				}
			}
		}
	}

    /// <summary>
    /// Returns the bearing from the boss to target in degrees, clockwise from up: straight up gives
    /// 0, right 90, down 180 and left 270. Both halves use the same arctangent formula, adding 180
    /// when the target is to the left. The branches only differ when dx is 0: up gives 0, and down
    /// or the same point gives 180. For example, dx = -1 and dy = 1 gives 90 + 45 + 180 = 315.
    /// </summary>
    float VectorToAngle (Vector3 target) {
        float tempFloat;
        float tempX = target.x - transform.position.x;
        float tempY = target.y - transform.position.y;
        if (tempY > 0) {
            if (tempX == 0) {
                return 0;
            }

            tempFloat = 90 - Mathf.Atan (tempY / tempX) / Mathf.PI * 180;
            if (tempX > 0) {
                return tempFloat;
            } else {
                tempFloat += 180;
                return tempFloat;
            }
        } else {
            if (tempX == 0) {
                return 180;
            }

            tempFloat = 90 - Mathf.Atan (tempY / tempX) / Mathf.PI * 180;

            if (tempX > 0) {
                return tempFloat;
            } else {
                tempFloat += 180;
                return tempFloat;
            }
        }
    }

	/// <summary>
	/// Clears the attack state and its timers and refills hp. The 1-second cooldown stops a pattern
	/// from firing on the first step of a new phase.
	/// </summary>
	void InitialisePhase () {
		attackState = 0;
		attackStateTimer = 0;
		attackDuration = 0;
		gearTimer = 0.0f;

		resetTimer = 1.0f;

		hp = maxHP;
	}

    /// <summary>
    /// Creates a spawner at the origin and hands it the enemy type, spawn position and speed. The
    /// spawner goes under PausablesPool when that object exists.
    /// </summary>
    void Spawn (string name, Vector3 pos, float movementSpeed) {
        GameObject tempSpawner = (GameObject)Instantiate (redGenericSpawnerPrefab, new Vector3 (0, 0, 0), Quaternion.identity);
        tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().enemyName = name;
        tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().position = pos;
        tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().movementSpeed = movementSpeed;
        if (GameObject.Find ("PausablesPool") != null) {
            tempSpawner.transform.parent = GameObject.Find ("PausablesPool").transform;
        }
    }

    void Spawn (string name, Vector3 pos, float movementSpeed, float angle) {
        GameObject tempSpawner = (GameObject)Instantiate (redGenericSpawnerPrefab, new Vector3 (0, 0, 0), Quaternion.identity);
        tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().enemyName = name;
        tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().position = pos;
        tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().movementSpeed = movementSpeed;
        tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().angle = angle;
        if (GameObject.Find ("PausablesPool") != null) {
            tempSpawner.transform.parent = GameObject.Find ("PausablesPool").transform;
        }
    }

    void Spawn (string name, Vector3 pos, float movementSpeed, float angle, float delay) {
        GameObject tempSpawner = (GameObject)Instantiate (redGenericSpawnerPrefab, new Vector3 (0, 0, 0), Quaternion.identity);
        tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().enemyName = name;
        tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().position = pos;
        tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().movementSpeed = movementSpeed;
        tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().angle = angle;
        tempSpawner.GetComponent<RedGenericSpawnerBehaviour> ().spawnDelay = delay;
        if (GameObject.Find ("PausablesPool") != null) {
            tempSpawner.transform.parent = GameObject.Find ("PausablesPool").transform;
        }
    }

    void Explode () {
        
        GameObject tempParticle = (GameObject) Instantiate (explosionPrefab, transform.position, Quaternion.identity);
        tempParticle.transform.parent = gameObject.transform;
        if (tempParticle.GetComponent<ParticleSize> () != null) {
            tempParticle.GetComponent<ParticleSize> ().maxSize = 0.5f;
            tempParticle.GetComponent<ParticleSize> ().lifespan = 0.5f;
            tempParticle.GetComponent<ParticleSize> ().shrink = false;
        }
        if (tempParticle.GetComponent<ParticleFade> () != null) {
            tempParticle.GetComponent<ParticleFade> ().lifespan = 0.5f;
        }
    }

    /// <summary>
    /// The explosion is parented to the boss, so it follows the boss's movement. ParticleSize and
    /// ParticleFade share the same lifespan.
    /// </summary>
    void Explode (float size, float lifespan) {
        GameObject tempParticle = (GameObject) Instantiate (explosionPrefab, transform.position, Quaternion.identity);
        tempParticle.transform.parent = gameObject.transform;
        if (tempParticle.GetComponent<ParticleSize> () != null) {
            tempParticle.GetComponent<ParticleSize> ().maxSize = size;
            tempParticle.GetComponent<ParticleSize> ().lifespan = lifespan;
            tempParticle.GetComponent<ParticleSize> ().shrink = false;
        }
        if (tempParticle.GetComponent<ParticleFade> () != null) {
            tempParticle.GetComponent<ParticleFade> ().lifespan = lifespan;
        }
    }

    /// <summary>
    /// Passing true leaves the explosion unparented, so it outlives the boss; the final defeat step
    /// relies on this before destroying the boss.
    /// </summary>
    void Explode (float size, float lifespan, bool parentless) {
        GameObject tempParticle = (GameObject) Instantiate (explosionPrefab, transform.position, Quaternion.identity);
        if (!parentless) {
            tempParticle.transform.parent = gameObject.transform;
        }
        if (tempParticle.GetComponent<ParticleSize> () != null) {
            tempParticle.GetComponent<ParticleSize> ().maxSize = size;
            tempParticle.GetComponent<ParticleSize> ().lifespan = lifespan;
            tempParticle.GetComponent<ParticleSize> ().shrink = false;
        }
        if (tempParticle.GetComponent<ParticleFade> () != null) {
            tempParticle.GetComponent<ParticleFade> ().lifespan = lifespan;
        }
    }
}
