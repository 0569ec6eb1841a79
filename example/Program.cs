// The start: does Unity's part for the game's scripts. It builds the scene, runs frames on typed
// input and, since nothing is drawn, prints what the camera sees after each wait.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Reads one command per line until the game quits or the input ends. Blank lines and lines
	/// starting with # are skipped, and an unreadable line goes to standard error without stopping
	/// the run. The result is 0 either way.
	/// </summary>
	public static int Main()
	{
		GameScene.Start();
		string line;
		// quitCalled is checked before each read, so nothing after the wait that led to quitting
		// is read.
		while (!Host.quitCalled && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length > 0 && !line.StartsWith("#") && !Execute(line))
			{
				Console.Error.WriteLine("cannot read: " + line);
			}
		}
		if (Host.quitCalled)
		{
			Console.WriteLine("quit");
		}
		return 0;
	}

	// wait S | axis NAME V | press NAME [V] | click OBJECT
	static bool Execute(string line)
	{
		// Runs of spaces count as one. words[0] always exists, because Main passes only trimmed,
		// non-empty lines.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float value = 0;
		// A value counts only with exactly three words and an invariant-culture number. "axis
		// Horizontal -1" sets the axis, while "axis Horizontal" or "1,5" is refused.
		bool hasValue = words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		switch (words[0])
		{
		case "wait":
			float seconds;
			if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				return false;
			}
			Host.Run(seconds);
			// A wait that ends in a quit prints no screen.
			if (!Host.quitCalled)
			{
				PrintScreen();
			}
			return true;
		case "axis":
			if (hasValue)
			{
				Host.SetAxis(words[1], value);
			}
			return hasValue;
		case "press":
			// "press Fire" presses with no value and "press Fire 0.5" presses with one; a third
			// word that is no number is refused.
			if (hasValue)
			{
				Host.PressButton(words[1], value);
			}
			else if (words.Length == 2)
			{
				Host.PressButton(words[1]);
			}
			return hasValue || words.Length == 2;
		case "click":
			// The name is the rest of the line, so names with spaces, such as Button Play, work.
			string name = line.Substring(words[0].Length).Trim();
			string error = name.Length > 0 ? Click(name) : null;
			if (error != null)
			{
				Console.Error.WriteLine(error + ": " + name);
			}
			// A click on a missing or off-screen object is reported, but the line still counts as
			// read.
			return name.Length > 0;
		}
		return false;
	}

	// The mouse moves onto the named object's place on the screen, and button 0 goes down for the next frame.
	public static string Click(string name)
	{
		// Find sees only active objects, so a prefab or a hidden button gives this error.
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			return "no object in the scene";
		}
		Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
		if (point.x < 0 || point.x > Screen.width || point.y < 0 || point.y > Screen.height)
		{
			return "not on the screen";
		}
		Host.Click(point);
		return null;
	}

	static void PrintScreen()
	{
		ControllerBehaviour controller = GameObject.Find("Controller").GetComponent<ControllerBehaviour>();
		Camera camera = Camera.main;
		Console.WriteLine("time {0:F2}  state {1}  mode {2}  difficulty {3}  paused {4}", Time.time, controller.gameState, controller.gameMode, controller.gameDifficulty, ControllerBehaviour.paused);
		Console.WriteLine("camera {0}  fullscreen {1}  cursor {2}", camera.transform.position, Screen.fullScreen, Cursor.visible);
		foreach (Text text in Object.FindObjectsOfType<Text>())
		{
			if (InView(camera, text.transform.position))
			{
				Console.WriteLine("text \"{0}\" ({1})", text.text, text.name);
			}
		}

		//sprites in view, grouped by name, with a button's colour where it is not white; a lone one's place
		List<string> names = new List<string>();
		Dictionary<string, int> counts = new Dictionary<string, int>();
		Dictionary<string, Vector3> places = new Dictionary<string, Vector3>();
		foreach (SpriteRenderer sprite in Object.FindObjectsOfType<SpriteRenderer>())
		{
			if (InView(camera, sprite.transform.position))
			{
				Color colour = sprite.color;
				bool white = colour.r == 1 && colour.g == 1 && colour.b == 1 && colour.a == 1;
				// Only a button adds its colour, and only when it is not pure white, so a tinted
				// button is counted apart from white ones.
				string name = sprite.GetComponent<ButtonBehaviour>() != null && !white ? sprite.name + " " + colour : sprite.name;
				if (!counts.ContainsKey(name))
				{
					names.Add(name);
					counts[name] = 0;
					places[name] = sprite.transform.position;
				}
				counts[name]++;
			}
		}
		// A name seen once is printed with its place, as "Player at (0.00, 0.00)"; a name seen
		// more often gets a count, as "RedBossBulletGear x12", and no place.
		Console.WriteLine("sprites: " + string.Join(", ", names.ConvertAll(name => counts[name] == 1 ? string.Format("{0} at ({1:F2}, {2:F2})", name, places[name].x, places[name].y) : name + " x" + counts[name])));

		AudioSource music = camera.transform.FindChild("MusicSource").GetComponent<AudioSource>();
		Console.WriteLine("music: {0}{1}", music.clip == null ? "none" : music.clip.name, music.isPlaying ? " (playing)" : "");
		Console.WriteLine("sounds: " + string.Join(", ", Sounds()));
	}

	// The clips playing on the sources of the camera's AudioSourcePool.
	public static List<string> Sounds()
	{
		List<string> sounds = new List<string>();
		foreach (Transform source in Camera.main.transform.FindChild("AudioSourcePool"))
		{
			AudioSource audioSource = source.GetComponent<AudioSource>();
			// Sources start inactive, so only ones that some script has activated and started are
			// counted.
			if (source.gameObject.activeSelf && audioSource.isPlaying)
			{
				sounds.Add(audioSource.clip.name);
			}
		}
		return sounds;
	}

	static bool InView(Camera camera, Vector3 position)
	{
		Vector3 centre = camera.transform.position;
		float halfHeight = camera.orthographicSize;
		// With 1280 by 720 and size 3.6, the half-width is 6.4. The bounds are inclusive, so a
		// sprite exactly on the edge counts as in view.
		float halfWidth = halfHeight * Screen.width / Screen.height;
		return Mathf.Abs(position.x - centre.x) <= halfWidth && Mathf.Abs(position.y - centre.y) <= halfHeight;
	}
}
