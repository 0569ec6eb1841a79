// One short test for each job of the game, played through the example's scene.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
	static readonly Color yellow = new Color(1, 1, 0, 1), green = new Color(0, 1, 0, 1), yellowGreen = new Color(0.5f, 1, 0, 1);

	[Fact]
	public void MenuButtonsChangeTheScreenAndTheCameraGlidesThere()
	{
		ControllerBehaviour controller = Play.Start();
		Play.Click("Button Play");
		Assert.Equal("Mode", controller.gameState);
		Host.Step();
		Assert.Equal(new Vector3(2.5f, 20, -10), Camera.main.transform.position);
		Play.Wait(2);
		Assert.Equal(new Vector3(20, 20, -10), Camera.main.transform.position);

		Play.Click("Button Mode Endurance");
		Host.Step();
		Assert.Equal(yellowGreen, Play.Find<SpriteRenderer>("Button Mode Endurance").color);
		Play.Press("Horizontal", 1);
		Host.Step();
		Assert.Equal(yellow, Play.Find<SpriteRenderer>("Button Mode Endurance").color);
		Assert.Equal(green, Play.Find<SpriteRenderer>("Button Mode Mechanism").color);

		Play.Press("Cancel");
		Assert.Equal("Menu", controller.gameState);
	}

	[Fact]
	public void ModeAndDifficultyArePickedByButtonsOrKeys()
	{
		ControllerBehaviour controller = Play.Start();
		Play.Click("Button Play");
		Play.Wait(2);
		Play.Press("Submit");
		Assert.Equal("Mode", controller.gameState);

		Play.Press("Horizontal", 1);
		Assert.Equal("Endurance", controller.gameMode);
		Assert.Equal("Blip 2", Playing()[0]);
		Play.Press("Vertical", -1);
		Play.Press("Vertical", -1);
		Play.Press("Vertical", -1);
		Assert.Equal(2, controller.gameDifficulty);
		Play.Press("Vertical", 1);
		Assert.Equal(1, controller.gameDifficulty);
		Play.Wait(2);
		Assert.Equal(new Vector3(-3, -0.8f, 0), GameObject.Find("Button Mode Difficulty Hyper").transform.localPosition);
		Assert.Equal(new Vector3(-3, -3.2f, 0), GameObject.Find("Button Begin").transform.localPosition);
		Assert.True(Play.Find<ButtonBehaviour>("Button Mode Difficulty Hyper").selected);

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
		Play.Press("Fullscreen");
		Assert.True(Screen.fullScreen);
		Play.Click("Button Options");
		Play.Wait(2);
		Assert.True(Play.Find<ButtonBehaviour>("Button Fullscreen").selected);
		Play.Click("Button Fullscreen");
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
		Assert.Contains("Game Start", Playing());
		Assert.Equal(128, Play.Find<Text>("Text Score").fontSize);
		Assert.Equal(new Vector3(-4, 1, 0), Play.Position("Text Score"));
		Assert.Equal(-5, GameObject.Find("Text Game End Lose").transform.localPosition.y);
		Assert.Equal(-5, GameObject.Find("Button Retry").transform.localPosition.y);
	}

	static System.Collections.Generic.List<string> Playing()
	{
		System.Collections.Generic.List<string> clips = new System.Collections.Generic.List<string>();
		foreach (Transform source in Camera.main.transform.FindChild("AudioSourcePool"))
		{
			if (source.gameObject.activeSelf && source.GetComponent<AudioSource>().isPlaying)
			{
				clips.Add(source.GetComponent<AudioSource>().clip.name);
			}
		}
		return clips;
	}
}
