// The host's part that a Unity scene file and its prefabs would do (../shared/SCENE.md): exactly
// what the scripts look up by name or tag, or read from an inspector field. Art and sound do not
// exist: each Sprite is a blank placeholder named after what it shows, each AudioClip a blank
// half-second clip.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
	/// <summary>
	/// Start registers Build under this name and loads the scene by the same name, so one constant
	/// serves both calls.
	/// </summary>
	public const string sceneName = "Main";

	// Forgets what ran before, registers the scene for Application.LoadLevel and builds it.
	public static void Start()
	{
		Host.Reset();
		// With the camera's orthographicSize of 3.6, this 16:9 screen shows 3.6 × 1280 / 720 = 6.4
		// units to each side of the centre and 3.6 up and down, a 12.8 by 7.2 view.
		Host.SetScreen(1280, 720);
		Host.RegisterScene(sceneName, Build);
		Host.LoadScene(sceneName);
	}

	/// <summary>
	/// Builds in dependency order: places, camera and audio, then the prefabs under an inactive
	/// holder, then the Controller and the screens. Every prefab is stored in public fields of
	/// objects made after it. The stub's Instantiate copies public fields and redirects only
	/// references into the cloned tree, so a field naming another prefab still names that prefab in
	/// every clone.
	/// </summary>
	static void Build()
	{
		//places; the scripts use absolute arena coordinates around Origin Game
		Transform originGame = Make("Origin Game", null, 0, 0).transform;
		// The camera starts at (0, 20), on Origin Menu, so the menu is the first screen in view.
		// The places lie 20 apart, more than the 12.8 by 7.2 view, so a camera centred on one
		// place shows nothing placed around another.
		Transform originMenu = Make("Origin Menu", null, 0, 20).transform;
		Transform originMode = Make("Origin Mode", null, 20, 20).transform;
		Transform originOptions = Make("Origin Options", null, -20, 20).transform;
		Transform originInfo = Make("Origin Info", null, 0, 40).transform;
		Transform originQuit = Make("Origin Quit", null, 20, 40).transform;

		//camera, with the music and the pool of sound sources
		GameObject mainCamera = Make("Main Camera", null, 0, 0);
		mainCamera.transform.position = new Vector3(0, 20, -10);
		// Camera.main, which Program uses for clicks and for deciding what is in view, finds the
		// camera by this tag.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>().orthographicSize = 3.6f;
		// Program reaches MusicSource and AudioSourcePool with FindChild, which looks only at
		// direct children, so both must stay directly under the camera.
		Make("MusicSource", mainCamera.transform, 0, 0).AddComponent<AudioSource>();
		Transform audioSourcePool = Make("AudioSourcePool", mainCamera.transform, 0, 0).transform;
		// Eight sources, all inactive at first; Program.Sounds reports only the active ones that
		// are playing.
		for (int i = 0; i < 8; i++)
		{
			GameObject source = Make("AudioSource", audioSourcePool, 0, 0, typeof(AudioSource), typeof(AudioSourceBehaviour));
			source.SetActive(false);
		}

		Make("Pools", null, 0, 0);
		Make("PausablesPool", null, 0, 0);

		//prefabs stay out of the scene under an inactive holder
		Transform prefabs = Make("Prefabs", null, 0, 0).transform;
		// GameObject.Find, FindGameObjectsWithTag and FindObjectsOfType test activeInHierarchy, so
		// this hides every prefab from them, while each prefab keeps activeSelf true. Instantiate
		// copies activeSelf and puts the clone at the root, so clones come out active and can be
		// found.
		prefabs.gameObject.SetActive(false);

		GameObject explosion = Make("Explosion", prefabs, 0, 0, typeof(SpriteRenderer), typeof(ParticleSize), typeof(ParticleFade));
		Draw(explosion);

		GameObject player = Make("Player", prefabs, 0, 0, typeof(SpriteRenderer));
		Draw(player);
		player.AddComponent<CircleCollider2D>().radius = 0.16f;
		Move move = player.AddComponent<Move>();
		move.acceleration = 0.5f;
		move.deceleration = 0.5f;
		move.maxSpeed = 6.4f;
		move.slowMaxSpeed = 3.2f;
		move.minSpeed = 0.05f;
		move.divideFactor = 50;
		PlayerBehaviour playerBehaviour = player.AddComponent<PlayerBehaviour>();
		playerBehaviour.explosionPrefab = explosion;
		playerBehaviour.playerDeathAudio = Clip("Player Death");
		GenerateParticles playerParticles = player.AddComponent<GenerateParticles>();
		// The particle is a separate prefab under the holder, not a child of the player, so
		// cloning the player does not clone it.
		playerParticles.particle = Particle("Particle Player", prefabs);
		playerParticles.radius = 0.16f;
		// CopyFields carries enabled over, so every player clone starts with its particle
		// generator off.
		playerParticles.enabled = false;

		GameObject timer = Make("Timer", prefabs, 0, 0, typeof(SpriteRenderer));
		SpriteTimer ring = timer.AddComponent<SpriteTimer>();
		ring.timerDuration = 1;
		// Eight frames, Timer 0 to Timer 7. Instantiate copies the array, so each clone gets its
		// own array holding the same Sprite objects, which lie outside the cloned tree.
		ring.sprites = new Sprite[8];
		for (int i = 0; i < ring.sprites.Length; i++)
		{
			ring.sprites[i] = Blank("Timer " + i);
		}

		GameObject timerGraphic = Make("Timer Graphic", prefabs, 0, 0, typeof(SpriteRenderer));
		SpriteTimer silhouette = timerGraphic.AddComponent<SpriteTimer>();
		silhouette.timerDuration = 1;
		silhouette.animArray = false;
		string[] enemyNames = { "Square", "Diamond", "Arrow", "Starburst", "Homing" };
		silhouette.sprites = Array.ConvertAll(enemyNames, enemyName => Blank("Silhouette " + enemyName));

		GameObject redMoverGeneric = Make("Red Mover Generic", prefabs, 0, 0, typeof(SpriteRenderer));
		redMoverGeneric.tag = "PlayerColliders";
		redMoverGeneric.AddComponent<CircleCollider2D>().radius = 0.2f;
		Beyond(redMoverGeneric.AddComponent<DestroyBeyond>());

		GameObject redParticlePool = Make("Particle Red Pool", prefabs, 0, 0);
		// CloneTree copies activeSelf, so the eight particles in a cloned pool start inactive too.
		for (int i = 0; i < 8; i++)
		{
			Particle("Particle Red", redParticlePool.transform).SetActive(false);
		}

		GameObject redGenericSpawner = Make("Red Generic Spawner", prefabs, 0, 0);
		redGenericSpawner.tag = "Spawners";
		RedGenericSpawnerBehaviour spawner = redGenericSpawner.AddComponent<RedGenericSpawnerBehaviour>();
		spawner.timerPrefab = timer;
		spawner.timerGraphicPrefab = timerGraphic;
		spawner.redMoverGenericPrefab = redMoverGeneric;
		spawner.redParticlePrefab = Particle("Particle Red", prefabs);
		spawner.redParticlePoolPrefab = redParticlePool;
		spawner.redSquareSprite = Blank("Red Square");
		spawner.redDiamondSprite = Blank("Red Diamond");
		spawner.redArrowSprite = Blank("Red Arrow");
		spawner.redStarburstSprite = Blank("Red Starburst");
		spawner.redHomingSprite = Blank("Red Homing");
		spawner.redCircleSprite = Blank("Red Circle");
		spawner.redHomingAnimatorController = new RuntimeAnimatorController { name = "Red Homing" };

		GameObject endurance = Make("Endurance Controller", prefabs, 0, 0);
		endurance.tag = "ModeControllers";
		EnduranceControllerBehaviour enduranceController = endurance.AddComponent<EnduranceControllerBehaviour>();
		enduranceController.redGenericSpawnerPrefab = redGenericSpawner;
		enduranceController.spawnEnemyArray = new bool[] { true, true, true, false, false };
		enduranceController.warmupCountdown = 1;

		GameObject lifeOrb = Make("Red Boss Life", prefabs, 0, 0, typeof(SpriteRenderer));
		Draw(lifeOrb);
		RedBossLifeBehaviour life = lifeOrb.AddComponent<RedBossLifeBehaviour>();
		life.deltaAmplitude = 0.1f;
		life.period = 2;
		life.angularSpeed = 2;

		GameObject blueGear = Make("Blue Gear", prefabs, 0, 0, typeof(SpriteRenderer), typeof(MoveTowardsTarget));
		Draw(blueGear);
		blueGear.tag = "BlueGears";
		blueGear.AddComponent<CircleCollider2D>().radius = 0.2f;
		GenerateParticles gearParticles = blueGear.AddComponent<GenerateParticles>();
		gearParticles.particle = Particle("Particle Blue", prefabs);
		gearParticles.enabled = false;
		blueGear.AddComponent<BlueGearBehaviour>();

		GameObject bulletPool = Make("RedBossBulletGearPool", prefabs, 0, 0);
		// Instantiate walks the whole tree, so cloning this pool prefab creates all 500 bullets
		// with their components and copied fields.
		for (int i = 0; i < 500; i++)
		{
			GameObject bullet = Make("RedBossBulletGear", bulletPool.transform, 0, 0, typeof(SpriteRenderer), typeof(MoveInDirection));
			Draw(bullet);
			bullet.tag = "PlayerColliders";
			bullet.AddComponent<CircleCollider2D>().radius = 0.08f;
			Beyond(bullet.AddComponent<DisableBeyond>());
			bullet.SetActive(false);
		}

		GameObject redBoss = Make("Red Boss", prefabs, 0, 0, typeof(SpriteRenderer), typeof(Animator));
		Draw(redBoss);
		redBoss.tag = "PlayerColliders";
		redBoss.AddComponent<CircleCollider2D>().radius = 0.5f;
		RedBossTurretBehaviour turret = redBoss.AddComponent<RedBossTurretBehaviour>();
		turret.redGenericSpawnerPrefab = redGenericSpawner;
		turret.blueGearPrefab = blueGear;
		turret.explosionPrefab = explosion;
		turret.bulletPoolPrefab = bulletPool;
		turret.gearDuration = 3;
		turret.maxHP = 5;
		turret.redExplosionAudio = Clip("Red Explosion");
		// As a child of the boss, this object is cloned with every Red Boss, while objectPrefab
		// keeps naming the life orb prefab outside the cloned tree.
		CreateObjectCircle lifeCircle = Make("Red Boss Life Circle", redBoss.transform, 0, 0).AddComponent<CreateObjectCircle>();
		lifeCircle.radius = 0.8f;
		lifeCircle.objectPrefab = lifeOrb;

		GameObject mechanism = Make("Mechanism Controller", prefabs, 0, 0);
		mechanism.tag = "ModeControllers";
		MechanismControllerBehaviour mechanismController = mechanism.AddComponent<MechanismControllerBehaviour>();
		mechanismController.timerPrefab = timer;
		mechanismController.timerGraphicPrefab = timerGraphic;
		mechanismController.redBossPrefab = redBoss;
		mechanismController.warmupCountdown = 1;

		GameObject pauseObject = Make("Pause Copy", prefabs, 0, 0, typeof(SpriteRenderer));
		Draw(pauseObject);
		pauseObject.tag = "PausedObjects";

		//controller
		ControllerBehaviour controller = Make("Controller", null, 0, 0).AddComponent<ControllerBehaviour>();
		controller.playerPrefab = player;
		controller.endurancePrefab = endurance;
		controller.mechanismPrefab = mechanism;
		controller.pauseObjectPrefab = pauseObject;
		controller.gameStartAudio = Clip("Game Start");
		controller.gamePauseAudio = Clip("Game Pause");
		controller.gameResumeAudio = Clip("Game Resume");
		controller.blipAudio = new AudioClip[] { Clip("Blip 0"), Clip("Blip 1"), Clip("Blip 2") };
		string[] difficultyNames = { "Normal", "Hyper", "Ultra Hyper" };
		// Both arrays follow the order of difficultyNames: element 0 is the Normal track and
		// element 2 the Ultra Hyper one.
		controller.musicEnduranceAudio = Array.ConvertAll(difficultyNames, difficulty => Clip("Music Endurance " + difficulty));
		controller.musicMechanismAudio = Array.ConvertAll(difficultyNames, difficulty => Clip("Music Mechanism " + difficulty));

		//game screen: scores on a canvas whose units are pixels, end texts, walls
		Transform canvas = Make("Canvas", originGame, 0, 0, typeof(RectTransform)).transform;
		// Scale 0.01 turns pixel offsets into world units. Text Score at (-400, 100) lands at (-4,
		// 1) from Origin Game and Text Highscore at (-3.2, -1), both inside the 6.4 by 3.6
		// half-view.
		canvas.localScale = new Vector3(0.01f, 0.01f, 1);
		Make("Text Score", canvas, -400, 100, typeof(RectTransform), typeof(Text)).AddComponent<TextScoreBehaviour>().scoreName = "Score";
		Make("Text Highscore", canvas, -320, -100, typeof(RectTransform), typeof(Text)).AddComponent<TextScoreBehaviour>().scoreName = "Best";
		// At y -5, both end texts lie below a view centred on Origin Game, whose half-height is
		// 3.6.
		Make("Text Game End Win", originGame, 0, -5, typeof(RectTransform), typeof(Text)).GetComponent<Text>().text = "you win";
		Make("Text Game End Lose", originGame, 0, -5, typeof(RectTransform), typeof(Text)).GetComponent<Text>().text = "game over";
		// side takes -1 and then 1, giving four walls. The vertical ones stand at x ±6.4, 0.4
		// thick and 8 tall. The horizontal ones lie at y ±3.6 and are 13.6 wide, reaching x ±6.8,
		// past the vertical walls' outer faces at ±6.6.
		for (int side = -1; side <= 1; side += 2)
		{
			Wall("Wall Vertical", originGame, side * 6.4f, 0, new Vector2(0.4f, 8));
			Wall("Wall Horizontal", originGame, 0, side * 3.6f, new Vector2(13.6f, 0.4f));
		}

		//buttons
		Button("Button Play", originMenu, 0, 0.8f, "Mode", "Submit");
		Button("Button Options", originMenu, 0, 0, "Options");
		Button("Button Info", originMenu, 0, -0.8f, "Info");
		Button("Button Quit", originMenu, 0, -1.6f, "Quit");
		Button("Button Back from Mode", originMode, -4.8f, 3.2f, "Menu", "Cancel");
		Button("Button Mode Endurance", originMode, -3, 0, "Endurance");
		Button("Button Mode Mechanism", originMode, 3, 0, "Mechanism");
		// The three difficulty buttons and Button Begin share one place, (20, 15) in the world.
		Button("Button Mode Difficulty Normal", originMode, 0, -5, "Normal");
		Button("Button Mode Difficulty Hyper", originMode, 0, -5, "Hyper");
		Button("Button Mode Difficulty Ultra Hyper", originMode, 0, -5, "Ultra Hyper");
		Button("Button Begin", originMode, 0, -5, "Game", "Submit");
		Button("Button Retry", originGame, 0, -5, "Game", "Submit");
		Button("Button Back from Game", originGame, 0, -5, "Mode", "Cancel");
		Transform setResume = Make("Set Resume", originGame, 0, -5).transform;
		Button("Button Resume", setResume, 0, 0.4f, "Resume", "Submit");
		Button("Button Quit from Game", setResume, 0, -0.4f, "QuitGame");
		Button("Button Fullscreen", originOptions, 0, 0, "Fullscreen");
		Button("Button Back from Options", originOptions, 0, -2, "Menu", "Cancel");
		Button("Button Back from Info", originInfo, 0, -2, "Menu", "Cancel");
		Button("Button Yes", originQuit, -1.8f, 0, "QuitFull", "Submit");
		Button("Button No", originQuit, 1.8f, 0, "Menu", "Cancel");
	}

	/// <summary>
	/// The constructor attaches the listed components in order, and a listed RectTransform becomes
	/// the transform. SetParent keeps the world position, which is the origin, and the next line
	/// then overwrites it, so x and y are relative to the parent and z is always 0.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y, params Type[] components)
	{
		GameObject gameObject = new GameObject(name, components);
		gameObject.transform.SetParent(parent);
		gameObject.transform.localPosition = new Vector3(x, y, 0);
		return gameObject;
	}

	static Sprite Blank(string name)
	{
		return new Sprite { name = name };
	}

	static void Draw(GameObject gameObject)
	{
		// The object must already carry a SpriteRenderer; otherwise GetComponent gives null and
		// this assignment throws.
		gameObject.GetComponent<SpriteRenderer>().sprite = Blank(gameObject.name);
	}

	static AudioClip Clip(string name)
	{
		// 22050 mono samples at 44100 Hz make a 0.5 s clip, and the stub AudioSource reports a
		// non-looping clip as playing for only that long after Play.
		return AudioClip.Create(name, 22050, 1, 44100, false);
	}

	// A pooled or generated particle: it flies out, shrinks and fades.
	static GameObject Particle(string name, Transform parent)
	{
		GameObject particle = Make(name, parent, 0, 0, typeof(SpriteRenderer), typeof(MoveInDirection), typeof(ParticleFade));
		Draw(particle);
		ParticleSize size = particle.AddComponent<ParticleSize>();
		size.shrink = true;
		size.maxSize = 0.1f;
		return particle;
	}

	// A little larger than the arena, so that what spawns on its edge lives.
	static void Beyond(DestroyBeyond beyond)
	{
		// 14 and 8.4 are each 1.2 more than the 12.8 by 7.2 between the wall centres.
		beyond.width = 14;
		beyond.height = 8.4f;
	}

	static void Beyond(DisableBeyond beyond)
	{
		beyond.width = 14;
		beyond.height = 8.4f;
	}

	static void Wall(string name, Transform parent, float x, float y, Vector2 size)
	{
		// A wall has a collider but no SpriteRenderer, so Program.PrintScreen never lists it.
		GameObject wall = Make(name, parent, x, y);
		wall.tag = "Walls";
		wall.AddComponent<BoxCollider2D>().size = size;
	}

	static void Button(string name, Transform parent, float x, float y, string buttonName, params string[] keys)
	{
		GameObject button = Make(name, parent, x, y, typeof(SpriteRenderer));
		Draw(button);
		button.AddComponent<BoxCollider2D>().size = new Vector2(3, 0.36f);
		ButtonBehaviour buttonBehaviour = button.AddComponent<ButtonBehaviour>();
		buttonBehaviour.buttonName = buttonName;
		buttonBehaviour.useKeys = keys.Length > 0;
		buttonBehaviour.key = keys;
	}
}
