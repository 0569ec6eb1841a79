// Plays the example's scene through the stand-in's frames, as a player would.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share static state (paused, scores, the host's frames), so they must run one at a time.
/// </summary>
static class Play
{
	// A new scene, one frame in, so that every script has started; the draws no longer follow the clock.
	public static ControllerBehaviour Start()
	{
		// paused is static and would carry over from an earlier test.
		ControllerBehaviour.paused = false;
		GameScene.Start();
		Host.Step();
		Random.seed = 0;
		return Find<ControllerBehaviour>("Controller");
	}

	// From the menu to a game of that mode (1 Endurance, 2 Mechanism) and difficulty, by the keys;
	// one frame in, so that the game's scripts have started.
	public static ControllerBehaviour Begin(int mode, int difficulty)
	{
		ControllerBehaviour controller = Start();
		Press("Submit");
		for (int i = 0; i < mode; i++)
		{
			Press("Horizontal", 1);
		}
		for (int i = 0; i < difficulty; i++)
		{
			Press("Vertical", -1);
		}
		Press("Submit");
		Host.Step();
		return controller;
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static void Click(string name)
	{
		// Program.Click must return null, or the test fails.
		Assert.Null(Program.Click(name));
		Host.Step();
	}

	public static void Press(string button)
	{
		Host.PressButton(button);
		Host.Step();
	}

	public static void Press(string button, float value)
	{
		Host.PressButton(button, value);
		Host.Step();
	}

	public static void Wait(float seconds)
	{
		Host.Run(seconds);
	}

	public static Vector3 Position(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	public static RedBossTurretBehaviour BossInPhase(int phase)
	{
		// The boss may not exist yet; gives up after 1000 frames, and the assert reports the phase
		// reached.
		for (int i = 0; i < 1000 && (GameObject.Find("RedBoss") == null || Find<RedBossTurretBehaviour>("RedBoss").phase != phase); i++)
		{
			Host.Step();
		}
		RedBossTurretBehaviour boss = Find<RedBossTurretBehaviour>("RedBoss");
		Assert.Equal(phase, boss.phase);
		return boss;
	}
}
