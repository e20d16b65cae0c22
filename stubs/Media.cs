// Stand-in for Unity 4's engine (namespace UnityEngine), written for this project because Unity
// can't be had here: sound (each play prints a line naming the clip), animation states and
// particle emitters.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool looping;
		float playEnd = -1;

		public bool isPlaying { get { return looping || Time.time < playEnd; } }

		public void Play()
		{
			looping = loop;
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip aClip)
		{
			playEnd = Time.time + aClip.length;
			System.Console.WriteLine("sound: " + aClip.name);
		}
	}

	public enum WrapMode { Once = 1, Loop = 2 }

	public class AnimationState
	{
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string animName]
		{
			get
			{
				if (!states.ContainsKey(animName))
					states[animName] = new AnimationState();
				return states[animName];
			}
		}

		public void Play(string animName) { playing = animName; }
		public void CrossFade(string animName, float fadeLength) { playing = animName; }
		// The placeholder clips have no length, so a queued state never comes up: the faded one stays.
		public void CrossFadeQueued(string animName, float fadeLength) { }
		public bool IsPlaying(string animName) { return playing == animName; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}
}
