/*
 * Plays a looping counter sound. Awake stores the source's own volume, so each Play scales that
 * base by the global volume instead of compounding it.
 */
using UnityEngine;

public class CounterSoundScript : MonoBehaviour
{
	public AudioClip[] sounds;
	public AudioSource audioSource;
	float sourceVolume;
	
	public void Awake()
	{
		sourceVolume = audioSource.volume;
	}
	
	public void Play( int soundIndex )
	{
		audioSource.volume = sourceVolume * SoundController.Default.Volume;
		audioSource.clip = sounds[ soundIndex ];
		audioSource.loop = true;
		audioSource.Play();
	}
	
	public void Stop()
	{
		audioSource.loop = false;
		audioSource.Stop();
	}
}
