// One short test for each job of the game, played through the example's scene.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
	/// <summary>
	/// yellowGreen has red 0.5, halfway between green and yellow; a mode button shows it one frame
	/// after it is clicked.
	/// </summary>
	static readonly Color yellow = new Color(1, 1, 0, 1), green = new Color(0, 1, 0, 1), yellowGreen = new Color(0.5f, 1, 0, 1);

	[Fact]
	public void MenuButtonsChangeTheScreenAndTheCameraGlidesThere()
	{
		ControllerBehaviour controller = Play.Start();
		Play.Click("Button Play");
		Assert.Equal("Mode", controller.gameState);
		// Two frames after the click the camera has only reached x 2.5. After two more seconds it
		// rests on the mode screen at x 20.
		Host.Step();
		Assert.Equal(new Vector3(2.5f, 20, -10), Camera.main.transform.position);
		Play.Wait(2);
		Assert.Equal(new Vector3(20, 20, -10), Camera.main.transform.position);

		Play.Click("Button Mode Endurance");
		Host.Step();
		Assert.Equal(yellowGreen, Play.Find<SpriteRenderer>("Button Mode Endurance").color);
		// Horizontal +1 sets Endurance back to yellow and Mechanism to green.
		Play.Press("Horizontal", 1);
		Host.Step();
		Assert.Equal(yellow, Play.Find<SpriteRenderer>("Button Mode Endurance").color);
		Assert.Equal(green, Play.Find<SpriteRenderer>("Button Mode Mechanism").color);

		// Cancel leaves the mode screen at once, without waiting for the camera.
		Play.Press("Cancel");
		Assert.Equal("Menu", controller.gameState);
	}

	[Fact]
	public void ModeAndDifficultyArePickedByButtonsOrKeys()
	{
		ControllerBehaviour controller = Play.Start();
		Play.Click("Button Play");
		Play.Wait(2);
		// With no mode picked yet, Submit keeps the mode screen.
		Play.Press("Submit");
		Assert.Equal("Mode", controller.gameState);

		Play.Press("Horizontal", 1);
		Assert.Equal("Endurance", controller.gameMode);
		Assert.Equal("Blip 2", Program.Sounds()[0]);
		// Each Vertical -1 raises the difficulty by one and stops at 2: 0 → 1 → 2 → 2. Vertical +1
		// lowers it again.
		Play.Press("Vertical", -1);
		Assert.Equal(1, controller.gameDifficulty);
		Play.Press("Vertical", -1);
		Play.Press("Vertical", -1);
		Assert.Equal(2, controller.gameDifficulty);
		Play.Press("Vertical", 1);
		Assert.Equal(1, controller.gameDifficulty);
		Play.Wait(2);
		// Endurance's buttons slide in at x -3 and Mechanism's at x 3. Difficulty 1 selects the
		// Hyper button.
		Assert.Equal(new Vector3(-3, -0.8f, 0), GameObject.Find("Button Mode Difficulty Hyper").transform.localPosition);
		Assert.Equal(new Vector3(-3, -3.2f, 0), GameObject.Find("Button Begin").transform.localPosition);
		Assert.True(Play.Find<ButtonBehaviour>("Button Mode Difficulty Hyper").selected);

		// Clicking the other mode resets the difficulty to 0 until a difficulty button is clicked.
		Play.Click("Button Mode Mechanism");
		Play.Click("Button Mode Difficulty Normal");
		Assert.Equal("Mechanism", controller.gameMode);
		Assert.Equal(0, controller.gameDifficulty);
		Play.Wait(2);
		Assert.Equal(new Vector3(3, -0.4f, 0), GameObject.Find("Button Mode Difficulty Normal").transform.localPosition);
		Assert.True(Play.Find<ButtonBehaviour>("Button Mode Mechanism").selected);
	}

	[Fact]
	public void FullscreenTogglesByItsKeyAnywhereAndByItsButton()
	{
		Play.Start();
		// The Fullscreen key works from the menu, before the options screen is ever shown.
		Play.Press("Fullscreen");
		Assert.True(Screen.fullScreen);
		Play.Click("Button Options");
		Play.Wait(2);
		Assert.True(Play.Find<ButtonBehaviour>("Button Fullscreen").selected);
		Play.Click("Button Fullscreen");
		// The button's state follows Screen.fullScreen only one frame after the click.
		Host.Step();
		Assert.False(Screen.fullScreen);
		Assert.False(Play.Find<ButtonBehaviour>("Button Fullscreen").selected);
	}

	[Fact]
	public void QuitAsksThenNoReturnsAndYesEndsTheProgram()
	{
		ControllerBehaviour controller = Play.Start();
		Play.Click("Button Quit");
		Assert.Equal("Quit", controller.gameState);
		Play.Wait(2);
		Play.Click("Button No");
		Assert.Equal("Menu", controller.gameState);
		Assert.False(Host.quitCalled);
		Play.Wait(2);
		Play.Click("Button Quit");
		Play.Wait(2);
		Play.Click("Button Yes");
		Assert.True(Host.quitCalled);
	}

	[Fact]
	public void BeginStartsTheChosenModeWithItsDifficultyMusicAndTexts()
	{
		// Endurance at difficulty 1 (Hyper). Its settings lie between Normal's and Ultra's, for
		// example a spawn delay of 0.9 between 1 and 0.8.
		ControllerBehaviour controller = Play.Begin(1, 1);
		Assert.Equal("Game", controller.gameState);
		Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
		Assert.False(Cursor.visible);
		Assert.Equal(new Vector3(0, 0, 0), Play.Position("Player"));
		Assert.Equal("Explosion(Clone)", GameObject.Find("Player").transform.GetChild(0).name);
		EnduranceControllerBehaviour endurance = GameObject.FindGameObjectsWithTag("ModeControllers")[0].GetComponent<EnduranceControllerBehaviour>();
		Assert.Equal(new[] { true, true, true, true, false }, endurance.spawnEnemyArray);
		Assert.Equal(0.9f, endurance.spawnDelay, 5);
		AudioSource music = Camera.main.transform.FindChild("MusicSource").GetComponent<AudioSource>();
		Assert.Equal("Music Endurance Hyper", music.clip.name);
		Assert.True(music.loop && music.isPlaying);
		Assert.Contains("Game Start", Program.Sounds());
		Assert.Equal(128, Play.Find<Text>("Text Score").fontSize);
		Assert.Equal(new Vector3(-4, 1, 0), Play.Position("Text Score"));
		// A y of -5 keeps the end-of-game texts and buttons out of view until the game ends.
		Assert.Equal(-5, GameObject.Find("Text Game End Lose").transform.localPosition.y);
		Assert.Equal(-5, GameObject.Find("Button Retry").transform.localPosition.y);
	}

	[Fact]
	public void PlayerMovesByTheAxesAndStaysInTheArena()
	{
		Play.Begin(2, 0);
		Transform player = GameObject.Find("Player").transform;
		Host.SetAxis("Horizontal", -1);
		Host.SetAxis("Vertical", -1);
		Play.Wait(0.4f);
		// Diagonal input gives the same 6.2–6.8 units a second as straight input, so the two axes
		// are not added into a faster speed.
		Assert.InRange(Speed(player), 6.2f, 6.8f);
		Host.SetAxis("Horizontal", 1);
		Host.SetAxis("Vertical", 0);
		Play.Wait(0.4f);
		Assert.InRange(Speed(player), 6.2f, 6.8f);
		Host.SetAxis("Modifier", 1);
		Play.Wait(0.3f);
		// Modifier roughly halves the speed.
		Assert.InRange(Speed(player), 3.0f, 3.4f);
		Host.SetAxis("Modifier", 0);
		Host.SetAxis("Brake", 1);
		Play.Wait(0.3f);
		// Brake slows the player but has not stopped it after 0.3 s. Once input is released, the
		// player is still after 0.5 s.
		Assert.InRange(Speed(player), 0.05f, 0.64f);
		Host.SetAxis("Brake", 0);
		Host.SetAxis("Horizontal", 0);
		Play.Wait(0.5f);
		Assert.Equal(0, Speed(player));

		Host.SetAxis("Horizontal", 1);
		Host.SetAxis("Vertical", 1);
		Vector3 before;
		bool turnedBack = false;
		// Right and up are held against the corner for 100 frames. At least one frame must move
		// left, so the edge pushes the player back and does not only stop it. Every frame must
		// stay within ±6.241 by ±3.441.
		for (int i = 0; i < 100; i++)
		{
			before = player.position;
			Host.Step();
			turnedBack |= player.position.x < before.x;
			Assert.InRange(player.position.x, -6.241f, 6.241f);
			Assert.InRange(player.position.y, -3.441f, 3.441f);
		}
		Assert.True(turnedBack);
	}

	/// <summary>
	/// Runs the game for 0.1 s itself, so each call adds to the time waited. For example, 0.65
	/// units in 0.1 s gives 6.5 a second.
	/// </summary>
	static float Speed(Transform player)
	{
		Vector3 before = player.position;
		Play.Wait(0.1f);
		return Vector3.Distance(before, player.position) / 0.1f;
	}

	[Fact]
	public void EnduranceSpawnsTheCircleThenEnemiesAndTheScoreRises()
	{
		Play.Begin(1, 0);
		// Set after Begin so that this game's draws are fixed.
		Random.seed = 3;
		Play.Wait(1.1f);
		Assert.Equal(new Vector3(0, 3.2f, 0), Play.Position("Timer(Clone)"));
		Assert.NotNull(GameObject.Find("Timer Graphic(Clone)"));
		float score = ControllerBehaviour.score;
		Play.Wait(1);
		// Endurance on Normal adds 100 points a second.
		Assert.Equal(score + 100, ControllerBehaviour.score, 2);
		MoveTowardsTarget circle = Play.Find<MoveTowardsTarget>("RedCircle");
		Assert.Equal(GameObject.Find("Player"), circle.targetObject);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Spawners"));
		Play.Wait(0.2f);
		Assert.True(GameObject.Find("Particle Red Pool").transform.GetChild(0).gameObject.activeSelf);
		Play.Wait(0.9f);
		int enemies = 0;
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("PlayerColliders"))
		{
			enemies += enemy.name == "RedSquare" || enemy.name == "RedDiamond" || enemy.name == "RedArrow" ? 1 : 0;
		}
		Assert.True(enemies > 0);
		// The spawn delay starts at 1 on Normal and has dropped below it by now.
		Assert.True(GameObject.FindGameObjectsWithTag("ModeControllers")[0].GetComponent<EnduranceControllerBehaviour>().spawnDelay < 1);
	}

	[Fact]
	public void EnemiesMoveEachInTheirOwnWayAndGoBeyondTheArena()
	{
		ControllerBehaviour controller = Play.Begin(1, 0);
		// Removing the mode controller leaves only the enemies spawned by hand below.
		Object.Destroy(GameObject.FindGameObjectsWithTag("ModeControllers")[0]);
		GameObject spawner = controller.endurancePrefab.GetComponent<EnduranceControllerBehaviour>().redGenericSpawnerPrefab;
		Spawn(spawner, "Square", new Vector3(3, -3.6f, 0), 1, 0);
		Spawn(spawner, "Diamond", new Vector3(-6.4f, -3.6f, 0), 1, 45);
		Spawn(spawner, "Arrow", new Vector3(6.4f, 0, 0), 1, 0);
		Spawn(spawner, "Starburst", new Vector3(-6.4f, 0, 0), 1, 0);
		Spawn(spawner, "Homing", new Vector3(0, 3.6f, 0), 1, 90);
		Play.Wait(1.04f);
		Vector3[] start = { Play.Position("RedSquare"), Play.Position("RedDiamond"), Play.Position("RedArrow"), Play.Position("RedStarburst"), Play.Position("RedHoming") };
		float spin = GameObject.Find("RedStarburst").transform.localRotation.eulerAngles.z;
		Play.Wait(0.2f);
		// At movementSpeed 1 a Square covers 1 unit in 0.2 s, so 5 units a second. The Diamond's
		// 45° splits that unit into 0.7071 on each axis.
		Assert.Equal(start[0] + new Vector3(0, 1, 0), Play.Position("RedSquare"));
		Assert.Equal(start[1] + new Vector3(0.7071f, 0.7071f, 0), Play.Position("RedDiamond"));
		Assert.Equal(start[2] + new Vector3(-1, 0, 0), Play.Position("RedArrow"));
		Assert.Equal(start[3] + new Vector3(0.5f, 0, 0), Play.Position("RedStarburst"));
		// The Starburst turns 50° in 0.2 s while it moves.
		Assert.Equal(spin + 50, GameObject.Find("RedStarburst").transform.localRotation.eulerAngles.z, 3);
		Vector3 homing = Play.Position("RedHoming") - start[4];
		Assert.True(homing.y < 0 && homing.x > 0.99f);
		Object.Destroy(GameObject.Find("RedArrow"));
		Object.Destroy(GameObject.Find("RedHoming"));

		Play.Wait(1.4f);
		// The Square has left the arena and been removed.
		Assert.Null(GameObject.Find("RedSquare"));
		Vector3 still = Play.Position("RedStarburst");
		spin = GameObject.Find("RedStarburst").transform.localRotation.eulerAngles.z;
		Host.Step();
		// The Starburst now stands still for a while, turning 15° a frame. The modulo matches
		// eulerAngles, which wrap into 0–360.
		Assert.Equal(still, Play.Position("RedStarburst"));
		Assert.Equal((spin + 15) % 360, GameObject.Find("RedStarburst").transform.localRotation.eulerAngles.z, 3);
		Play.Wait(1);
		// It then moves on at 1.3–1.5 units a second.
		Assert.InRange(Play.Position("RedStarburst").x - still.x, 1.3f, 1.5f);
	}

	/// <summary>
	/// The fields are set right after Instantiate, so they must be in place before the spawner's
	/// Start runs on the next frame.
	/// </summary>
	static void Spawn(GameObject spawner, string enemyName, Vector3 position, float movementSpeed, float angle)
	{
		RedGenericSpawnerBehaviour behaviour = ((GameObject)Object.Instantiate(spawner, new Vector3(0, 0, 0), Quaternion.identity)).GetComponent<RedGenericSpawnerBehaviour>();
		behaviour.enemyName = enemyName;
		behaviour.position = position;
		behaviour.movementSpeed = movementSpeed;
		behaviour.angle = angle;
	}

	[Fact]
	public void TouchingAnEnemyEndsTheGameThenRetryOrBack()
	{
		ControllerBehaviour controller = Play.Begin(1, 0);
		// Seed 1 sends an enemy into the still player within WaitForDeath's 1000 frames.
		Random.seed = 1;
		WaitForDeath();
		Assert.Equal(128, Named("Particle Player(Clone)"));
		Assert.Contains("Player Death", Program.Sounds());
		Host.Step();
		Assert.True(Cursor.visible);
		// The best score is indexed by mode minus one, then difficulty, so Endurance Normal is [0,
		// 0].
		Assert.Equal(ControllerBehaviour.score, ControllerBehaviour.bestScore[0, 0]);
		Assert.False(Camera.main.transform.FindChild("MusicSource").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Text Game End Lose").transform.localPosition);
		// The playfield is cleared one frame after the lose text shows.
		Host.Step();
		Assert.Empty(GameObject.FindGameObjectsWithTag("ModeControllers"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Spawners"));
		Assert.Equal(0, Named("RedSquare") + Named("RedDiamond") + Named("RedArrow"));
		Assert.Null(Play.Find<Collider2D>("RedCircle"));
		Play.Wait(2);
		Assert.Equal(new Vector3(0, -2.4f, 0), GameObject.Find("Button Retry").transform.localPosition);
		Assert.Equal(new Vector3(0, -3.2f, 0), GameObject.Find("Button Back from Game").transform.localPosition);

		// Submit on the end screen is a retry: a new player and one new mode controller.
		Play.Press("Submit");
		Assert.NotNull(GameObject.Find("Player"));
		Assert.Single(GameObject.FindGameObjectsWithTag("ModeControllers"));
		Assert.Equal(-5, GameObject.Find("Text Game End Lose").transform.localPosition.y);
		WaitForDeath();
		Play.Wait(2);
		Play.Click("Button Back from Game");
		Assert.Equal("Mode", controller.gameState);
	}

	/// <summary>
	/// Fails if the player is still alive after 1000 frames.
	/// </summary>
	static void WaitForDeath()
	{
		for (int i = 0; i < 1000 && GameObject.Find("Player") != null; i++)
		{
			Host.Step();
		}
		Assert.Null(GameObject.Find("Player"));
	}

	static int Named(string name)
	{
		int count = 0;
		// FindObjectsOfType returns only active objects, so pooled, inactive sprites are not
		// counted.
		foreach (SpriteRenderer sprite in Object.FindObjectsOfType<SpriteRenderer>())
		{
			count += sprite.name == name ? 1 : 0;
		}
		return count;
	}

	[Fact]
	public void PauseHidesThePlayfieldLeavingCopiesAndResumeUndoesIt()
	{
		ControllerBehaviour controller = Play.Begin(1, 0);
		Play.Wait(2.2f);
		Transform pausables = GameObject.Find("PausablesPool").transform;
		int enemies = GameObject.FindGameObjectsWithTag("PlayerColliders").Length;
		Assert.True(enemies > 0);
		Vector3 player = Play.Position("Player");
		AudioSource music = Camera.main.transform.FindChild("MusicSource").GetComponent<AudioSource>();
		Play.Press("Pause");
		Assert.True(ControllerBehaviour.paused);
		foreach (Transform child in pausables)
		{
			Assert.False(child.gameObject.activeSelf);
		}
		Assert.Null(GameObject.Find("Player"));
		// Pausing leaves one copy per enemy (red) plus one for the player (blue) in place of the
		// hidden playfield.
		GameObject[] copies = GameObject.FindGameObjectsWithTag("PausedObjects");
		Assert.Equal(enemies + 1, copies.Length);
		Assert.Equal(enemies, System.Array.FindAll(copies, copy => copy.GetComponent<SpriteRenderer>().color.Equals(new Color(1, 0, 0, 1))).Length);
		Assert.Contains(copies, copy => copy.transform.position == player && copy.GetComponent<SpriteRenderer>().color.Equals(new Color(0, 0.5f, 1, 1)));
		Assert.False(music.isPlaying);
		Assert.Contains("Game Pause", Program.Sounds());
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Set Resume").transform.localPosition);
		float score = ControllerBehaviour.score;
		Play.Wait(1);
		// The score does not move while paused.
		Assert.Equal(score, ControllerBehaviour.score);

		// Submit while paused resumes: the copies go and the same enemies and player return.
		Play.Press("Submit");
		Assert.False(ControllerBehaviour.paused);
		Assert.Empty(GameObject.FindGameObjectsWithTag("PausedObjects"));
		Assert.Equal(enemies, GameObject.FindGameObjectsWithTag("PlayerColliders").Length);
		Assert.Equal(player, Play.Position("Player"));
		Assert.True(music.isPlaying);
		Assert.Contains("Game Resume", Program.Sounds());
		Assert.Equal(-5, GameObject.Find("Set Resume").transform.localPosition.y);

		Play.Press("Pause");
		Play.Click("Button Quit from Game");
		// Quitting from pause also ends the pause. The player goes one frame later and the lose
		// text one frame after that.
		Assert.False(ControllerBehaviour.paused);
		Host.Step();
		Assert.Null(GameObject.Find("Player"));
		Host.Step();
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Text Game End Lose").transform.localPosition);
	}

	[Fact]
	public void MechanismBossDescendsWithItsOrbsAndLosesThemToDamage()
	{
		Play.Begin(2, 0);
		// Mechanism starts at 25000 and the score falls 2 a frame until the boss is hit.
		Assert.Equal(25000, ControllerBehaviour.score);
		// Holding left and down keeps the player in the corner, away from the boss.
		Host.SetAxis("Horizontal", -1);
		Host.SetAxis("Vertical", -1);
		Play.Wait(1.1f);
		Assert.Equal(new Vector3(0, 3.2f, 0), Play.Position("Timer(Clone)"));
		Play.Wait(1);
		RedBossTurretBehaviour boss = Play.Find<RedBossTurretBehaviour>("RedBoss");
		float y = boss.transform.position.y;
		Host.Step();
		// The boss descends at least 0.01 a frame and stays above y 3 on the way in.
		Assert.InRange(boss.transform.position.y, 3, y - 0.01f);
		Assert.Same(boss, Play.BossInPhase(1));
		Assert.Equal(new Vector3(0, 0, 0), boss.transform.position);
		Assert.Equal(5, boss.transform.GetChild(0).childCount);
		float score = ControllerBehaviour.score;
		Assert.InRange(score, 24600, 24900);

		Play.Press("Enter");
		// A hit adds 300, less that frame's 2-point drop.
		Assert.Equal(score + 300 - 2, ControllerBehaviour.score, 2);
		Assert.Equal(4, boss.transform.GetChild(0).childCount);
		Host.Step();
		Assert.EndsWith("/1-2", Play.Find<Text>("Text Score").text);
		// Five orbs take five hits; the sixth hit, with no orb left, ends phase 1.
		for (int i = 0; i < 5; i++)
		{
			Play.Press("Enter");
		}
		Assert.Equal(2, boss.phase);
		Assert.Equal(0, boss.transform.GetChild(0).childCount);
		Play.Wait(2);
		Assert.Equal(3, boss.phase);
		Assert.Equal(new Vector3(0, 2.4f, 0), boss.transform.position);
		Assert.Equal(5, boss.transform.GetChild(0).childCount);
		Assert.Equal(0.15f, Play.Find<MoveTowardsTarget>("RedCircle").movementSpeed);
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void ScoreTextsShowTheScoreAndTheBestOfTheModeAndDifficulty()
	{
		Play.Begin(1, 1);
		Assert.Equal("score: 0", Play.Find<Text>("Text Score").text);
		ControllerBehaviour.bestScore[0, 0] = 99;
		ControllerBehaviour.bestScore[0, 1] = 1234;
		Play.Wait(2);
		Assert.Equal("score: " + Mathf.RoundToInt(ControllerBehaviour.score), Play.Find<Text>("Text Score").text);
		Assert.Equal("best: 1234", Play.Find<Text>("Text Highscore").text);

		Play.Begin(2, 0);
		ControllerBehaviour.bestExtraScore[1, 0, 0] = 2;
		ControllerBehaviour.bestExtraScore[1, 0, 1] = 3;
		Host.Step();
		// The Mechanism texts add the extra best after a slash. Best score and extra best come
		// from [mode minus one, difficulty].
		Assert.Equal("score: 25000/0-0", Play.Find<Text>("Text Score").text);
		Assert.Equal("best: 0/2-3", Play.Find<Text>("Text Highscore").text);
		Assert.Equal(96, Play.Find<Text>("Text Highscore").fontSize);
		Assert.Equal(new Vector3(-3.9f, 1, 0), Play.Position("Text Score"));
	}

	[Fact]
	public void SoundsPlayOnAPooledSourceThatReturnsAfterItsClip()
	{
		Play.Start();
		Transform pool = Camera.main.transform.FindChild("AudioSourcePool");
		Play.Click("Button Play");
		AudioSource first = pool.GetChild(0).GetComponent<AudioSource>();
		Assert.True(first.gameObject.activeSelf && first.isPlaying);
		Assert.Equal("Blip 2", first.clip.name);
		Assert.Equal(0.5f, first.volume);
		Play.Press("Cancel");
		Assert.True(pool.GetChild(1).GetComponent<AudioSource>().isPlaying);
		// The source stops with its clip but stays active until about 1.1 s, and only then returns
		// to the pool.
		Play.Wait(0.9f);
		Assert.True(first.gameObject.activeSelf);
		Assert.False(first.isPlaying);
		Play.Wait(0.2f);
		Assert.False(first.gameObject.activeSelf);

		AudioSource music = Camera.main.transform.FindChild("MusicSource").GetComponent<AudioSource>();
		// The music volume is set back to 1 on the next frame.
		music.volume = 0.2f;
		Host.Step();
		Assert.Equal(1, music.volume);
	}

	[Fact]
	public void ShootFiresItsBulletsOverItsSpreadFromItsPool()
	{
		Play.Start();
		GameObject pool = new GameObject("Bullets");
		for (int i = 0; i < 4; i++)
		{
			GameObject bullet = new GameObject("Bullet");
			bullet.AddComponent<MoveInDirection>();
			bullet.transform.parent = pool.transform;
			bullet.SetActive(false);
		}
		GameObject gun = new GameObject("Gun");
		gun.transform.position = new Vector3(1, 2, 0);
		gun.transform.Rotate(0, 0, 90);
		Shoot shoot = gun.AddComponent<Shoot>();
		shoot.shootDelay = 0.1f;
		shoot.spread = 90;
		shoot.bulletNumber = 3;
		shoot.bulletSpeed = 1;
		shoot.bulletPoolObject = pool;
		// No shot in the first 0.08 s; the first comes only after shootDelay.
		Play.Wait(0.08f);
		Assert.False(pool.transform.GetChild(0).gameObject.activeSelf);
		Play.Wait(0.04f);
		for (int i = 0; i < 3; i++)
		{
			MoveInDirection bullet = pool.transform.GetChild(i).GetComponent<MoveInDirection>();
			Assert.True(bullet.gameObject.activeSelf);
			// A 90° spread over 3 bullets gives 45° steps: -135, -90 and -45.
			Assert.Equal(-135 + 45 * i, bullet.angle, 3);
			Assert.Equal(1, bullet.movementSpeed);
		}
		// Only bulletNumber bullets leave the pool per shot; the fourth waits for the next shot.
		Assert.False(pool.transform.GetChild(3).gameObject.activeSelf);
		Play.Wait(0.1f);
		Assert.True(pool.transform.GetChild(3).gameObject.activeSelf);
	}
}
