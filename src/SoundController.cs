/*
 * Plays music and sound effects from a pool of AudioSources that Init adds to this object on
 * Start. Index 0 is the music source, and the rest serve effects, which PlayOneShot hands to the
 * first idle one. Round events swap music clips, sometimes after a delayed Invoke. Pause, Resume
 * and Stop switch a soundEnabled flag that most playback methods check first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SoundController : MonoBehaviour {

    #region Clips

	/// <summary>
	/// Index 0 carries music. Index 1 carries the sigh in DeadPanelSounds and is also lent out by
	/// PlayOneShot.
	/// </summary>
	private const int MusicSource = 0;
	private const int PlayerSource = 1;
	private const int EnemySource = 2;
	
	public int AudioSourceInstances;
	private AudioSource[] audioSources;
	/// <summary>
	/// PauseSources sets a flag for each effect source that was playing, so ResumeSources restarts
	/// just those.
	/// </summary>
	private bool[] audioSourceStatus;
	private AudioSource Music;
	
	public float MusicVolume = 0.8f;
	public float SfxVolume = 1f;
	
	
	public AudioClip[] StarHorde;
	public AudioClip roundEnd;
	
	public AudioClip DefaultMusic;
	public AudioClip GameOverMusic;
    public AudioClip LastSigh;
	public AudioClip quietTimeClip;
	public AudioClip bossFightMusic;

	#endregion

	//=============
	private static bool initialized;

	#region private properties
	private bool soundEnabled = true;
	private float pitch = 1f;

	private float lastPlayTime = 0.3f;
	#endregion

	#region init

	void Start () {
		Init();
	}
	
	private void Init()
	{
		// AudioSourceInstances must be at least 1, since index 0 becomes Music; each extra source
		// adds one effect slot.
		audioSources = new AudioSource[AudioSourceInstances];
		
		for (int i = 0; i < AudioSourceInstances; i++)
		{
			AudioSource audioSource = gameObject.AddComponent<AudioSource>();
			audioSource.loop = false;
			audioSources[i] = audioSource;
		}
		
		//Create a box to hold all the playing sounds
		audioSourceStatus = new bool[audioSources.Length];
		
		// This runs before Music is assigned and applies SfxVolume to indexes 1 and up;
		// AdjustMusic then sets the music source's volume.
		AdjustSound(SfxVolume);
		Music = audioSources[MusicSource];

		AdjustMusic(MusicVolume);

		initialized = true;
	}

	#endregion
	
	#region playing music tracks


	/// <summary>
	/// Starts the star horde round, marks the time to finish
	/// </summary>
	public void RoundStart()
	{
		if(!soundEnabled) return;
		Music.Stop ();
		int ran = UnityEngine.Random.Range (0, StarHorde.Length);
		PlayOneShot (StarHorde [ran]);
		// Invoke takes a delay in seconds, so default music starts when the chosen clip ends. Stop
		// cancels it through CancelInvoke.
		Invoke ("NormalTime",StarHorde[ran].length);
	}


	/// <summary>
	/// Sets the global context,ends the noise of the round timer
	/// </summary>
	public void NormalTime()
	{
		if(!soundEnabled) return;
		Music.clip = DefaultMusic;
		Music.Play ();
	}



	public void RoundEndBoss()
	{
		if(!soundEnabled) return;
		Music.Stop ();
		PlayOneShot (roundEnd);
		// Quiet-time music follows the round-end clip after a fixed 2.2 s, whereas RoundEndHorde
		// goes straight to boss music.
		Invoke("QuietTime",2.2f);
	}

	public void RoundEndHorde()
	{
		if(!soundEnabled) return;
		Music.Stop ();

		BossFight ();
	}

	public void QuietTime ()
	{
		if(!soundEnabled) return;
		
		Music.clip = quietTimeClip;
		Music.Play();
	}

	public void BossFight()
	{
		if(!soundEnabled) return;
		Music.clip = bossFightMusic;
		Music.Play ();
	}

	#endregion

	#region adjustment of sounds

	/// <summary>
	/// returns the current type volume
	/// </summary>
	/// <returns>The volume.</returns>
	/// <param name="type">Type.</param>
	public float GetVolume(SoundTypes type)
	{
		switch(type)
		{
		case SoundTypes.Music:
			return MusicVolume;
		case SoundTypes.Sound:
			return SfxVolume;
		default:
			return 0.8f;
		}
	}

	/// <summary>
	/// Sets the volume of the music, this doesn't affect other audio sources
	/// </summary>
	/// <param name="value">Value.</param>
	public void AdjustMusic(float value)
	{
		float previousVolume = MusicVolume;
		MusicVolume = value;
		
		if(Music != null)
		{
			// Exactly zero pauses the music, and rising from exactly zero resumes it if a clip is
			// set. Example: going from 0 to 0.5 calls Play, while going from 0.3 to 0.5 only
			// changes the volume.
			if(value == 0)
			{
				Music.Pause();
			}
			else if(previousVolume == 0 && value > 0)
			{
				if(Music.clip != null)
				{
					Music.Play();
				}
			}
			
			Music.volume = value;
		}
	}

	/// <summary>
	/// Sets the volume of sfx, this only affect Audio sources different thant the one being used for music
	/// </summary>
	/// <param name="value">Value.</param>
	public void AdjustSound(float value)
	{
		SfxVolume = value;
		
		// The loop starts at 1 so the music source keeps its own volume; the null check lets a
		// call made before Init just store the value.
		for (int i = 1; audioSources != null && i < audioSources.Length; i++) {
			if (audioSources[i] == null) {
				continue;
			}
			
			audioSources [i].volume = SfxVolume;
			audioSources [i].enabled = true;
			
			if (value == 0) {
				audioSources [i].mute = true;
			} else {
				audioSources [i].mute = false;
			}
		}
		// Any volume change re-enables playback and the effect sources even after Pause or Stop.
		soundEnabled = true;
	}

	#endregion

	#region public methods

	private void StartMusic()
	{
		if(!soundEnabled) return;
		
		Music.loop = true;
		Music.Play();
	}
	
	/// <summary>
	/// Plays a random clip.
	/// </summary>
	/// <returns>The random clip.</returns>
	/// <param name="speed">Speed.</param>
	/// <param name="clips">Clips.</param>
	public AudioSource PlayRandomClip(float speed = 1,params AudioClip[] clips)
	{
		// Random.Range with ints excludes the upper bound, so any index can be picked; an empty
		// array throws on indexing.
		int ran = UnityEngine.Random.Range (0, clips.Length);
		return PlayOneShot (clips [ran],speed);
	}

	public AudioSource PlayOneShot(AudioClip clip)
	{
		return PlayOneShot (clip,1.0f,false);
	}

	public AudioSource PlayOneShot(AudioClip clip, bool loop)
	{
		return PlayOneShot (clip,1.0f,loop);
	}

	public AudioSource PlayOneShot(AudioClip clip,float speed)
	{
		return PlayOneShot (clip, speed, false);
	}

	public AudioSource PlayOneShot(AudioClip clip,float speed, bool loop)
	{
		if(!soundEnabled) return null;

		if(audioSources == null) return null;
		
		// The search starts at 1 so effects never take the music source. It returns the first idle
		// source, reconfigured, or null when all sources are busy or sound is disabled.
		for(int i = 1;i<audioSources.Length;i++)
		{
			AudioSource current = audioSources[i];
			
			if(!current.isPlaying)
			{
				current.pitch = speed;
				current.loop = loop;
				current.volume = SfxVolume;
				current.clip = clip;
				current.Play();
				return current;
			}
		}

		return null;
	}

	public AudioSource GetFreeAudioSource()
	{
		// The search starts at 0, so an idle music source can be returned; the source is
		// re-enabled because Pause or Stop may have disabled it.
		for(int i = 0;i<audioSources.Length;i++)
		{
			AudioSource current = audioSources[i];
			
			if(!current.isPlaying)
			{
				current.enabled = true;
				return current;
			}
		}
		
		return null;
	}

	
	private void PauseSources()
	{
		if(audioSources == null) return;
		for (int i = 1; i < audioSources.Length; i++) {
			if (audioSources [i].isPlaying) {
				audioSourceStatus [i] = true;
				audioSources [i].Pause ();
			}
			// Every effect source is disabled, playing or not; only the ones that were playing get
			// a flag.
			audioSources [i].enabled = false;
		}
	}
	
	private void ResumeSources()
	{
		if(audioSources == null) return;
		for (int i = 1; i < audioSources.Length; i++) {
			audioSources [i].enabled = true;
			// Flags are cleared as they are used, so a second Resume doesn't replay the same
			// sources.
			if (audioSourceStatus [i]) {
				audioSourceStatus [i] = false;
				audioSources [i].Play ();
			}
		}
	}

	public void Resume()
	{
		if(Music != null)
		{
			// Music is played again even if it was not playing before Pause, and after Stop.
			Music.enabled = true;
			Music.Play ();
		}
		ResumeSources ();
		soundEnabled = true;
	}

	public void Pause()
	{
		if(Music != null && Music.isPlaying)
		{
			Music.Pause();
		}
		PauseSources ();
		soundEnabled = false;
	}
	
	public void Stop()
	{
		if(audioSources == null) return;
		
		for (int i = 0; i < audioSources.Length; i++) {
			if(audioSources[i] == null)
			{
				continue;
			}
			
			if(audioSources[i].isPlaying)
			{
				audioSources[i].Stop ();
			}

			// Sources are left disabled and cleared; Resume enables them again, and AdjustSound the
			// effect sources.
			audioSources[i].clip = null;
			audioSourceStatus[i] = false;
			audioSources[i].enabled = false;
		}

		soundEnabled = false;
		// This drops a pending NormalTime or QuietTime so that music doesn't restart after Stop.
		CancelInvoke ();
	}


	public bool isSoundBeingPlayed(AudioClip clip)
	{
		for(int i = 0;i < audioSources.Length;i++)
		{
			if(audioSources[i].clip == clip && audioSources[i].isPlaying)
			{
				return true;
			}
		}
		return false;
	}


	public void AdjustAdudioSourceToTheActualVolume(AudioSource AudioSourc)
	{
		AudioSourc.volume = SfxVolume;
	}

	#endregion

	#region Basic Controls

	public void PauseMusic()
	{
		if(Music.isPlaying)
			Music.Pause();
	}
	
	public void ResumeMusic()
	{
		if(Music.clip != null)
		{
			Music.Play();
		}
	}
	
	public void StopMusic()
	{
		if(Music.isPlaying)
			Music.Stop();
	}
	
	public void SetSoundPitch(float pitch)
	{
		this.pitch = pitch;
		// Only sources playing now get the new pitch; PlayOneShot sets each new sound's pitch from
		// its speed argument.
		for(int i = 0;i<audioSources.Length;i++)
		{
			if (audioSources[i].isPlaying) {
				audioSources[i].pitch = pitch;
			}
		}
	}

	#endregion


	#region AnimationBehaviours


	void DeadPanelSounds ()
	{
		StopAllCoroutines ();
		// Neither the sigh, played on index 1, nor the game-over music checks soundEnabled.
		if (LastSigh != null){
			audioSources[PlayerSource].volume = SfxVolume;
			audioSources[PlayerSource].clip = LastSigh;
			audioSources[PlayerSource].PlayOneShot(LastSigh);
		}
		
		if(GameOverMusic != null){
			Music.clip = GameOverMusic;
			Music.PlayOneShot(GameOverMusic);
		}
	}



	#endregion

}
