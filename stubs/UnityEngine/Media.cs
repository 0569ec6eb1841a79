// Stand-in for the Unity engine, which cannot run here: nothing is drawn or heard,
// so sprites, texts, animators and sounds only keep their state.
namespace UnityEngine
{
	// A blank placeholder with a name.
	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	// Plays its clip against the frame time: a clip that is not looping ends after its length.
	public class AudioSource : Behaviour
	{
		bool playing, paused;
		float startTime, pausedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }

		public bool isPlaying
		{
			get { return playing && !paused && clip != null && (loop || Time.time - startTime < clip.length); }
		}

		public void Play()
		{
			playing = true;
			paused = false;
			startTime = Time.time;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		public void Pause()
		{
			if (playing && !paused)
			{
				paused = true;
				pausedAt = Time.time - startTime;
			}
		}

		public void UnPause()
		{
			if (paused)
			{
				paused = false;
				startTime = Time.time - pausedAt;
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public int fontSize { get; set; } = 14;
	}
}
