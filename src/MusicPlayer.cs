/*
 * Plays looping music through an AudioSource on the main camera and restarts it whenever
 * targetClip differs from the playing clip. CrossFade only sets targetClip for the next Update.
 */
using UnityEngine;

[System.Serializable]
public class MusicPlayer : MonoBehaviour
{
	public AudioClip clip;
	
	public AudioClip targetClip;
	
	public AudioSource source;
	
	public float volume = 0.3f;

    public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		if (clip == null && targetClip == null)
		{
			return;
		}
		if (source == null)
		{
			SetupSource();
			// An inspector clip with no song asked for yet is the one to play.
			if (targetClip == null)
			{
				targetClip = clip;
			}
			// Clearing clip makes the comparison below differ, so the first song starts in this
			// same frame.
			clip = null;
		}
		if (clip != targetClip)
		{
			clip = targetClip;
			source.clip = clip;
			source.Play();
			Debug.Log("Playing new Song...");
		}
	}
	
	public virtual void CrossFade(AudioClip newClip)
	{
		// Null requests are ignored, so the current song keeps playing.
		if (newClip == null)
		{
			return;
		}
		targetClip = newClip;
		Debug.Log("Fading Song...");
	}
	
	public virtual void SetupSource()
	{
		Camera currentCam = Camera.main;
		if (currentCam.audio == null)
		{
			currentCam.gameObject.AddComponent(typeof(AudioSource));
		}
		source = currentCam.audio;
		source.volume = volume;
		source.loop = true;
	}
	
	public virtual void Main()
	{
	}
}
