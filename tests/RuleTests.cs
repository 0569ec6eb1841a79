// The rules that the jobs rest on, related cases grouped.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the game's rules by driving a fresh scene through the Play helpers, then asserting on
/// component fields, static score tables, object names and positions. Each test starts its own
/// scene with Play.Start or Play.Begin, but static fields such as score and the best-score tables
/// are not reset and can carry from one test into the next. The boss tests hold both axes at -1,
/// step frame by frame until RedBoss reaches a phase, and press Enter to land hits. LiveBullets
/// counts the active bullets in a pool for the pause and game-over checks.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// Takes the first object tagged ModeControllers, so it needs a game begun in Endurance mode
	/// whose controller object carries that component.
	/// </summary>
	static EnduranceControllerBehaviour Endurance()
	{
		return GameObject.FindGameObjectsWithTag("ModeControllers")[0].GetComponent<EnduranceControllerBehaviour>();
	}

	[Fact]
	public void EachDifficultyGivesTheEnduranceControllerItsSettings()
	{
		// Mode 1 with difficulty 0 presses Horizontal once on the menu and Vertical not at all.
		Play.Begin(1, 0);
		EnduranceControllerBehaviour normal = Endurance();
		Assert.Equal(new[] { true, true, true, false, false }, normal.spawnEnemyArray);
		Assert.Equal(new[] { 1, 1, 0, 0, 0 }, normal.spawnEnemyLevelArray);
		Assert.Equal(1, normal.spawnPatternLevel);
		Assert.Equal(0.1f, normal.patternPercent, 5);
		Assert.Equal(0.5f, normal.circleSpeed, 5);
		Assert.Equal(1, normal.enemySpeed, 5);
		Assert.Equal(1, normal.spawnDelay, 5);

		// Begin builds a new scene, so difficulty 2 is read from a fresh controller and not
		// layered on the first one.
		ControllerBehaviour controller = Play.Begin(1, 2);
		EnduranceControllerBehaviour ultra = Endurance();
		Assert.Equal(new[] { true, true, true, true, true }, ultra.spawnEnemyArray);
		Assert.Equal(new[] { 2, 2, 0, 0, 0 }, ultra.spawnEnemyLevelArray);
		Assert.Equal(5, ultra.spawnPatternLevel);
		Assert.Equal(0.3f, ultra.patternPercent, 5);
		Assert.Equal(0.7f, ultra.circleSpeed, 5);
		Assert.Equal(1.4f, ultra.enemySpeed, 5);
		Assert.Equal(0.8f, ultra.spawnDelay, 5);
		Assert.Equal("Music Endurance Ultra Hyper", Camera.main.transform.FindChild("MusicSource").GetComponent<AudioSource>().clip.name);
		// The prefab keeps its fifth entry false, so the difficulty's settings land on the spawned
		// copy and not on the prefab.
		Assert.False(controller.endurancePrefab.GetComponent<EnduranceControllerBehaviour>().spawnEnemyArray[4]);
	}

	[Fact]
	public void BestScoresKeepTheHigherScoreOrTheHigherPhaseThenHits()
	{
		Play.Start();
		// The later, lower score must not replace 500, and only slot [0, 1] changes while [0, 0]
		// stays 0.
		ControllerBehaviour.score = 500;
		ControllerBehaviour.UpdateHighScore(0, 1);
		ControllerBehaviour.score = 400;
		ControllerBehaviour.UpdateHighScore(0, 1);
		Assert.Equal(500, ControllerBehaviour.bestScore[0, 1]);
		Assert.Equal(0, ControllerBehaviour.bestScore[0, 0]);

		TextScoreBehaviour text = Play.Find<TextScoreBehaviour>("Text Score");
		// Each pair is phase then hits. {2, 2} and {1, 6} lose to the kept {2, 3}, {2, 5} wins on
		// hits in the same phase, and {3, 1} wins on its higher phase despite fewer hits.
		float[][] games = { new float[] { 2, 3 }, new float[] { 2, 2 }, new float[] { 1, 6 }, new float[] { 2, 5 }, new float[] { 3, 1 } };
		float[][] bests = { new float[] { 2, 3 }, new float[] { 2, 3 }, new float[] { 2, 3 }, new float[] { 2, 5 }, new float[] { 3, 1 } };
		for (int i = 0; i < games.Length; i++)
		{
			text.additionalScore = games[i];
			ControllerBehaviour.UpdateAdditionalScore(1, 0);
			Assert.Equal(bests[i], new[] { ControllerBehaviour.bestExtraScore[1, 0, 0], ControllerBehaviour.bestExtraScore[1, 0, 1] });
		}
		// Slot [0, 0] must still be 0 after this call, even though the text's additionalScore
		// still holds {3, 1}.
		ControllerBehaviour.UpdateAdditionalScore(0, 0);
		Assert.Equal(0, ControllerBehaviour.bestExtraScore[0, 0, 0]);
	}

	[Fact]
	public void ButtonKeysActOnlyOnTheirOwnScreen()
	{
		ControllerBehaviour controller = Play.Start();
		// Cancel on the menu and Submit on the mode screen change nothing. Only Submit from the
		// menu and Cancel from the mode screen move between the two.
		Play.Press("Cancel");
		Assert.Equal("Menu", controller.gameState);
		Play.Press("Submit");
		Assert.Equal("Mode", controller.gameState);
		Play.Press("Submit");
		Assert.Equal("Mode", controller.gameState);
		Play.Press("Cancel");
		Assert.Equal("Menu", controller.gameState);

		// After the quit button and one second, Cancel brings back the menu, and the host's quit
		// is never called.
		Play.Click("Button Quit");
		Play.Wait(1);
		Play.Press("Cancel");
		Assert.Equal("Menu", controller.gameState);
		Assert.False(Host.quitCalled);

		Play.Wait(1);
		Play.Click("Button Options");
		Play.Wait(1);
		Play.Press("Submit");
		Assert.Equal("Options", controller.gameState);
		Play.Press("Cancel");
		Assert.Equal("Menu", controller.gameState);

		Play.Begin(1, 0);
		// During a game, Submit neither pauses nor removes the player.
		Play.Press("Submit");
		Assert.False(ControllerBehaviour.paused);
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void DisabledButtonsTurnGreyAndIgnoreClicks()
	{
		ControllerBehaviour controller = Play.Start();
		// The click still returns no error, but the state stays Menu and the sprite shows a
		// quarter-grey tint.
		Play.Find<ButtonBehaviour>("Button Info").disabled = true;
		Play.Click("Button Info");
		Host.Step();
		Assert.Equal("Menu", controller.gameState);
		Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 1), Play.Find<SpriteRenderer>("Button Info").color);
	}

	[Fact]
	public void BossMovesOnAfterEachPhaseThenRisesAndExplodesIntoAWin()
	{
		Play.Begin(2, 0);
		Host.SetAxis("Horizontal", -1);
		Host.SetAxis("Vertical", -1);
		// Both arrays are indexed by phase / 2, so phases 1, 3, 5 and 7 map to entries 0 to 3. In
		// phase 1 no circle is expected at the listed speed.
		Vector3[] places = { new Vector3(0, 0, 0), new Vector3(0, 2.4f, 0), new Vector3(-4.8f, 2.4f, 0), new Vector3(0, 1, 0) };
		float[] circleSpeeds = { 0, 0.15f, 0.2f, 0.25f };
		for (int phase = 1; phase < 8; phase += 2)
		{
			RedBossTurretBehaviour boss = Play.BossInPhase(phase);
			Assert.Equal(places[phase / 2], boss.transform.position);
			Assert.Equal(5, boss.transform.GetChild(0).childCount);
			Assert.Equal(phase > 1, GameObject.Find("RedCircle") != null && Play.Find<MoveTowardsTarget>("RedCircle").movementSpeed == circleSpeeds[phase / 2]);
			Play.Wait(0.5f);
			if (phase == 5)
			{
				// After half a second in phase 5, x is expected at -4.8 × cos(0.25), about -4.65,
				// while y stays at 2.4.
				Assert.Equal(new Vector3(-4.8f * Mathf.Cos(0.25f), 2.4f, 0), boss.transform.position);
			}
			if (phase == 7)
			{
				Assert.Equal(1, boss.transform.position.magnitude, 4);
			}
			// The phase must hold through the first five Enter presses and advance after the
			// sixth.
			for (int hit = 0; hit < 6; hit++)
			{
				Assert.Equal(phase, boss.phase);
				Play.Press("Enter");
			}
			Assert.Equal(phase + 1, boss.phase);
		}
		Host.Step();
		// The score text ends with the same 4 and 6 that are later stored as the best extra score
		// for mode 1, difficulty 0.
		Assert.EndsWith("/4-6", Play.Find<Text>("Text Score").text);
		for (int i = 0; i < 200 && GameObject.Find("RedBoss") != null; i++)
		{
			Host.Step();
		}
		Assert.Null(GameObject.Find("RedBoss"));
		Assert.Null(GameObject.Find("RedCircle"));
		Assert.NotNull(GameObject.Find("Player"));
		// The player outlasts the boss by less than 1.1 seconds. Then the win text sits at its
		// local origin while the lose text stays at y -5.
		Play.Wait(1.1f);
		Assert.Null(GameObject.Find("Player"));
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Text Game End Win").transform.localPosition);
		Assert.Equal(-5, GameObject.Find("Text Game End Lose").transform.localPosition.y);
		Assert.Equal(new float[] { 4, 6 }, new[] { ControllerBehaviour.bestExtraScore[1, 0, 0], ControllerBehaviour.bestExtraScore[1, 0, 1] });
	}

	[Fact]
	public void AGearThatThePlayerTouchesFliesToTheBossAndTakesAnOrb()
	{
		Play.Begin(2, 0);
		Host.SetAxis("Horizontal", -1);
		Host.SetAxis("Vertical", -1);
		RedBossTurretBehaviour boss = Play.BossInPhase(1);
		// Reseeding makes the boss's next random draws the same on every run of this test.
		Random.seed = 2;
		Host.Step();
		// The gear appears on the player under the inactive name. One frame later it is renamed
		// active and targets the boss.
		GameObject gear = (GameObject)Object.Instantiate(boss.blueGearPrefab, Play.Position("Player"), Quaternion.identity);
		gear.name = "BlueGearInactive";
		Host.Step();
		Assert.Equal("BlueGearActive", gear.name);
		Assert.Equal(boss.gameObject, gear.GetComponent<MoveTowardsTarget>().targetObject);
		float score = ControllerBehaviour.score;
		int frames = 0;
		for (; frames < 200 && gear != null; frames++)
		{
			Host.Step();
		}
		Assert.Equal(4, boss.transform.GetChild(0).childCount);
		// The gain is 300 minus 2 for each frame of flight, so a 20-frame flight adds 260. The
		// gear also takes one of the boss's five children.
		Assert.Equal(score + 300 - frames * 2, ControllerBehaviour.score, 1);

		// Waits for a new inactive gear, whose distance from the boss then grows by 0.6 over one
		// second.
		for (int i = 0; i < 200 && gear == null; i++)
		{
			Host.Step();
			gear = GameObject.Find("BlueGearInactive");
		}
		float distance = Vector3.Distance(gear.transform.position, boss.transform.position);
		Play.Wait(1);
		Assert.Equal(distance + 0.6f, Vector3.Distance(gear.transform.position, boss.transform.position), 2);
	}

	[Fact]
	public void PauseTakesLiveBossBulletsOutAndPutsThemBackAndGameOverDisablesThem()
	{
		Play.Begin(2, 0);
		Host.SetAxis("Horizontal", -1);
		Host.SetAxis("Vertical", -1);
		Play.BossInPhase(1);
		Random.seed = 1;
		Transform bullets = null;
		// Steps up to 250 frames until the bullet pool exists and holds an active bullet.
		for (int i = 0; i < 250 && (bullets == null || LiveBullets(bullets) == 0); i++)
		{
			Host.Step();
			bullets = GameObject.Find("RedBossBulletGearPool") == null ? null : GameObject.Find("RedBossBulletGearPool").transform;
		}
		int live = LiveBullets(bullets);
		Assert.True(live > 0);
		int pooled = bullets.childCount;

		// Pausing takes the live bullets out of the pool and leaves red copies tagged
		// PausedObjects, at least one for each bullet removed.
		Play.Press("Pause");
		Assert.Equal(pooled - live, bullets.childCount);
		Assert.Equal(0, LiveBullets(bullets));
		int copies = 0;
		foreach (GameObject copy in GameObject.FindGameObjectsWithTag("PausedObjects"))
		{
			copies += copy.GetComponent<SpriteRenderer>().color.Equals(new Color(1, 0, 0, 1)) ? 1 : 0;
		}
		Assert.True(copies >= live);

		Play.Press("Pause");
		Assert.Equal(pooled, bullets.childCount);
		Assert.Equal(live, LiveBullets(bullets));

		// Quitting from the pause menu, plus two frames, leaves no active bullets and no 2D
		// collider on the boss.
		Play.Press("Pause");
		Play.Click("Button Quit from Game");
		Host.Step();
		Host.Step();
		Assert.Equal(0, LiveBullets(bullets));
		Assert.Null(Play.Find<Collider2D>("RedBoss"));
	}

	/// <summary>
	/// Counts children whose own active flag is set, whatever the state of their parents.
	/// </summary>
	static int LiveBullets(Transform pool)
	{
		int live = 0;
		foreach (Transform bullet in pool)
		{
			live += bullet.gameObject.activeSelf ? 1 : 0;
		}
		return live;
	}
}
