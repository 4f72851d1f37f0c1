// Stand-in for UnityEngine's sound, animation, particles, lights, renderers and cameras. Nothing is heard
// or drawn: each records its state for a run to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>Clips played by PlayOneShot, in order.</summary>
		[NonSerialized] public List<AudioClip> oneShots = new List<AudioClip>();
		/// <summary>Clips played by PlayClipAtPoint since the last reset.</summary>
		public static List<AudioClip> clipsAtPoint = new List<AudioClip>();

		public void Play() { isPlaying = clip != null; }
		public void PlayOneShot(AudioClip shot) { oneShots.Add(shot); }
		public static void PlayClipAtPoint(AudioClip shot, Vector3 position) { clipsAtPoint.Add(shot); }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationState
	{
		public string name;
		public float speed = 1, normalizedTime;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>The clip last played or faded to, null when stopped.</summary>
		[NonSerialized] public string playing;

		public AnimationState this[string clipName]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(clipName, out state)) states[clipName] = state = new AnimationState { name = clipName };
				return state;
			}
		}

		public bool Play(string clipName) { playing = this[clipName].name; return true; }
		public void CrossFade(string clipName, float fadeLength) { Play(clipName); }
		public void Stop() { playing = null; }
		public bool IsPlaying(string clipName) { return playing == clipName; }
	}

	public class ParticleSystem : Component
	{
		public float startSpeed = 5;
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }
		/// <summary>Particles emitted by Emit.</summary>
		[NonSerialized] public int emitted;
		public void Play() { isPlaying = true; }
		public void Emit(int count) { emitted += count; }
	}

	public class Light : Behaviour { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		[NonSerialized] Material own;
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		/// <summary>The first enabled camera in the scene.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)))
					if (cam.enabled) return cam;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public static Camera current { get { return main; } }

		/// <summary>Perspective projection to pixels, origin bottom-left; z is the depth along the view.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float f = Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(Screen.width * 0.5f + p.x / p.z * f, Screen.height * 0.5f + p.y / p.z * f, p.z);
		}
	}

	internal static class Media
	{
		internal static void ResetState() { AudioSource.clipsAtPoint.Clear(); }
	}
}
