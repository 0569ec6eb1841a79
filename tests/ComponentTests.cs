// The components for scenes, each on an object of its own in the example's scene.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
	[Fact]
	public void HomingTurnsHarderTheNearerThePlayerByItsFalloff()
	{
		Play.Start();
		new GameObject("Player");
		string[] falloffs = { "Constant", "Linear", "Inverse", "Inverse" };
		float[] distances = { 2.5f, 2.5f, 2.5f, 6 };
		float golden = (Mathf.Sqrt(5) - 1) / 2;
		float[] turns = { 2.5f, 1.25f, 2.5f * (1 / (0.5f + golden) - golden), 0 };
		RedHomingBehaviour[] homings = new RedHomingBehaviour[4];
		for (int i = 0; i < 4; i++)
		{
			homings[i] = new GameObject("Homing").AddComponent<RedHomingBehaviour>();
			homings[i].transform.position = new Vector3(0, distances[i], 0);
			homings[i].falloff = falloffs[i];
			homings[i].angle = 90;
			homings[i].movementSpeed = 1;
		}
		Host.Step();
		for (int i = 0; i < 4; i++)
		{
			Vector3 moved = homings[i].transform.position - new Vector3(0, distances[i], 0);
			Assert.Equal(turns[i], Mathf.Atan(-moved.y / moved.x) * 180 / Mathf.PI, 3);
		}
	}

	[Fact]
	public void GenerateParticlesReusesAnIdlePooledParticleBeforeMakingANewOne()
	{
		ControllerBehaviour controller = Play.Start();
		RedGenericSpawnerBehaviour spawner = controller.endurancePrefab.GetComponent<EnduranceControllerBehaviour>().redGenericSpawnerPrefab.GetComponent<RedGenericSpawnerBehaviour>();
		GenerateParticles particles = new GameObject("Source").AddComponent<GenerateParticles>();
		particles.particle = spawner.redParticlePrefab;
		particles.particlePoolPrefab = spawner.redParticlePoolPrefab;
		particles.usePool = true;
		particles.delay = 100;
		particles.lifespan = 0.1f;
		Host.Step();
		Transform pool = GameObject.Find("Particle Red Pool").transform;
		Assert.Equal(GameObject.Find("Pools").transform, pool.parent);
		int pooled = pool.childCount;
		for (int i = 0; i < pooled; i++)
		{
			Assert.False(pool.GetChild(i).gameObject.activeSelf);
			particles.Generate();
			Assert.True(pool.GetChild(i).gameObject.activeSelf);
		}
		Assert.Null(GameObject.Find("Particle Red(Clone)"));
		particles.Generate();
		Assert.NotNull(GameObject.Find("Particle Red(Clone)"));
		Play.Wait(0.2f);
		Assert.Null(GameObject.Find("Particle Red(Clone)"));
		Assert.Equal(pooled, pool.childCount);
		Assert.False(pool.GetChild(0).gameObject.activeSelf);
		particles.Generate();
		Assert.True(pool.GetChild(0).gameObject.activeSelf);

		particles.usePool = false;
		particles.Generate();
		Assert.False(pool.GetChild(1).gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("Particle Red(Clone)"));
	}

	[Fact]
	public void ParticleSizeGrowsOrShrinksToItsEndThenIsDestroyedOrDisabled()
	{
		Play.Start();
		ParticleSize grow = new GameObject("Grow").AddComponent<ParticleSize>();
		grow.maxSize = 1;
		grow.lifespan = 0.1f;
		ParticleSize shrink = new GameObject("Shrink").AddComponent<ParticleSize>();
		shrink.maxSize = 1;
		shrink.lifespan = 0.1f;
		shrink.shrink = true;
		shrink.disable = true;
		Host.Step();
		Assert.Equal(new Vector3(0.2f, 0.2f, 0), grow.transform.localScale);
		Assert.Equal(new Vector3(0.8f, 0.8f, 0), shrink.transform.localScale);
		Play.Wait(0.2f);
		Assert.True(grow == null);
		Assert.False(shrink == null);
		Assert.False(shrink.gameObject.activeSelf);
	}

	[Fact]
	public void ChangeSceneDelayLoadsItsSceneAfterItsDelay()
	{
		ControllerBehaviour controller = Play.Start();
		Play.Click("Button Play");
		ChangeSceneDelay change = new GameObject("Change").AddComponent<ChangeSceneDelay>();
		change.sceneName = GameScene.sceneName;
		change.timeDelay = 0.5f;
		Play.Wait(0.4f);
		Assert.Equal("Mode", controller.gameState);
		Play.Wait(0.2f);
		Assert.True(controller == null);
		Assert.Null(GameObject.Find("Change"));
		Assert.Equal("Menu", Play.Find<ControllerBehaviour>("Controller").gameState);
		Assert.Equal(new Vector3(0, 20, -10), Camera.main.transform.position);
	}

	[Fact]
	public void MoversGoTheirWayAndEndAtOrBeyondTheirBounds()
	{
		Play.Start();
		DirectionalGearBehaviour directional = new GameObject("Directional").AddComponent<DirectionalGearBehaviour>();
		directional.destination = new Vector3(0, -1, 0);
		directional.movementSpeed = 1;
		DirectionalGearBehaviour offStep = new GameObject("Directional Off Step").AddComponent<DirectionalGearBehaviour>();
		offStep.destination = new Vector3(0, 0.25f, 0);
		offStep.movementSpeed = 1;

		MoveInDirection vector = new GameObject("Vector").AddComponent<MoveInDirection>();
		vector.vector = new Vector3(3, 4, 0);
		vector.isVector = true;
		vector.movementSpeed = 1;
		DestroyBeyond destroyBeyond = vector.gameObject.AddComponent<DestroyBeyond>();
		destroyBeyond.width = 4;
		destroyBeyond.height = 1.4f;

		MoveInDirection angle = new GameObject("Angle").AddComponent<MoveInDirection>();
		angle.angle = 90;
		angle.movementSpeed = 1;
		DisableBeyond disableBeyond = angle.gameObject.AddComponent<DisableBeyond>();
		disableBeyond.width = 1;
		disableBeyond.height = 10;

		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(-3, 0, 0);
		MoveTowardsTarget chaser = new GameObject("Chaser").AddComponent<MoveTowardsTarget>();
		chaser.targetObject = target;
		chaser.useObject = true;
		chaser.movementSpeed = 1;

		Host.Step();
		Assert.Equal(new Vector3(0, -0.1f, 0), directional.transform.position);
		Assert.Equal(new Vector3(0.06f, 0.08f, 0), vector.transform.position);
		Assert.Equal(new Vector3(0.1f, 0, 0), angle.transform.position);
		Assert.Equal(new Vector3(-0.1f, 0, 0), chaser.transform.position);
		Object.Destroy(target);
		Play.Wait(0.2f);
		Assert.Equal(2, chaser.movementSpeed);
		Assert.Equal(new Vector3(-0.2f, -1.8f, 0), chaser.transform.position);
		Assert.True(directional == null);
		Assert.True(offStep == null);
		Assert.True(vector == null);
		Assert.False(angle.gameObject.activeSelf);
		Assert.Equal(new Vector3(0.5f, 0, 0), angle.transform.position);
	}

	[Fact]
	public void EffectsFollowTheFrameTime()
	{
		Play.Start();
		GameObject effects = new GameObject("Effects", typeof(SpriteRenderer));
		effects.transform.position = new Vector3(2, 0, 0);
		effects.AddComponent<Rotate>().rotationTime = 1;
		PulseFromOrigin pulse = effects.AddComponent<PulseFromOrigin>();
		pulse.deltaAmplitude = 0.5f;
		pulse.period = 1;
		effects.AddComponent<FadeInOut>().period = 1;
		SpriteTimer timer = effects.AddComponent<SpriteTimer>();
		timer.timerDuration = 0.5f;
		timer.sprites = new Sprite[] { new Sprite { name = "0" }, new Sprite { name = "1" } };
		GameObject text = new GameObject("Text", typeof(RectTransform), typeof(Text));
		TextCycle cycle = text.AddComponent<TextCycle>();
		cycle.texts = new[] { "a", "b" };
		cycle.cycleDelay = 0.1f;
		CreateObjectCircle circle = text.AddComponent<CreateObjectCircle>();
		circle.objectNumber = 4;
		circle.radius = 1;
		circle.objectPrefab = new GameObject("Point");

		Play.Wait(0.1f);
		float time = Time.time - 0.02f;
		float wave = Mathf.Sin(2 * Mathf.PI * time);
		Assert.Equal(36, effects.transform.localRotation.eulerAngles.z, 3);
		Assert.Equal(new Vector3(2 * (0.5f * wave + 1), 0, 0), effects.transform.position);
		Assert.Equal(0.4f * wave + 0.6f, effects.GetComponent<SpriteRenderer>().color.a, 4);
		Assert.Equal("1", effects.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("a", text.GetComponent<Text>().text);
		Play.Wait(0.04f);
		Assert.Equal("b", text.GetComponent<Text>().text);
		Play.Wait(0.2f);
		Assert.Equal("0", effects.GetComponent<SpriteRenderer>().sprite.name);
		Play.Wait(0.2f);
		Assert.True(effects == null);

		circle.Create();
		Assert.Equal(4, text.transform.childCount);
		Assert.Equal(new Vector3(1, 0, 0), text.transform.GetChild(1).position);
		Assert.Equal(new Vector3(0, -1, 0), text.transform.GetChild(2).position);
	}

	[Fact]
	public void MoveForcesPushesItsBodyByTheAxesAndItSlowsWhenReleased()
	{
		Play.Start();
		GameObject mover = new GameObject("Mover");
		Rigidbody2D body = mover.AddComponent<Rigidbody2D>();
		MoveForces forces = mover.AddComponent<MoveForces>();
		forces.acceleration = 1;
		forces.deceleration = 0.1f;
		forces.maxSpeed = 5;
		forces.axisThreshold = 0.1f;
		Host.SetAxis("Horizontal", 1);
		Host.Step();
		Assert.Equal(0.98f, body.velocity.x, 4);
		Assert.Equal(0.98f * Host.fixedStep, mover.transform.position.x, 4);
		Play.Wait(2);
		Assert.InRange(body.velocity.magnitude, 4.5f, 5.5f);
		Host.SetAxis("Horizontal", 0);
		Play.Wait(2);
		Assert.InRange(body.velocity.magnitude, 0.1f, 0.5f);
	}
}
