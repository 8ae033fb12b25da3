/*
 * Plays one-shot sound clips by adding a temporary AudioSource per call. IsOn gates all playback
 * and starts false, so nothing sounds until it is set. Volume clamps the master level to 0..1, and
 * the getter reports 0 while sound is off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundController : MonoBehaviour 
{
	const int maxSources = 28;
	public AudioClip orbExplosion, fillupExplosion;
	public AudioClip newBoostSound;
	
	public static SoundController Default;
	bool isOn = false;
	float generalVolume = 0.5f;
	Queue<AudioSource> audioSources = new Queue<AudioSource>();
	
	public SoundController() : base() 
	{ Default = this; }
	
	public float Volume
	{
		get{ return isOn? generalVolume : 0f; }
		set
		{ 
			generalVolume = value;
			if(generalVolume<0f) generalVolume = 0;
			else if(generalVolume>1f) generalVolume = 1;
		}
	}
	
	public void PlayClip(AudioClip audioClip, float volume, float pitch)
	{
		if(!isOn) return;
		
		// Each call adds a new component, which is destroyed once the clip's length has elapsed.
		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
		float realVolume = volume;
		
		if(realVolume>1f) realVolume = 1f;
		else if(realVolume<0f) realVolume = 0f;
		
		// The per-call volume is clamped, then scaled by the master level. For example, 1.5
		// becomes 1, which times 0.5 gives 0.5.
		realVolume *= generalVolume;
		
		audioSource.pitch = pitch;
		audioSource.loop = false;
		audioSource.PlayOneShot(audioClip, realVolume);
		Destroy(audioSource,audioClip.length);
		
		audioSources.Enqueue(audioSource);
		// Once the queue reaches 28 entries the oldest source is destroyed early, so at most 27
		// stay queued.
		if(audioSources.Count>=maxSources)
		{
			Destroy(audioSources.Dequeue());
		}
	}
	
	public void PlayClip(AudioClip audioClip, float volume)
	{
		PlayClip(audioClip, volume, 1);
	}
	
	public void PlayClip(AudioClip audioClip)
	{
		PlayClip(audioClip, 1, 1);
	}
	
	public bool IsOn
	{
		get{ return isOn; }
		set{ isOn = value; }
	}
}
