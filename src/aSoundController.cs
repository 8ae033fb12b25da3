/*
 * Fades an AudioSource's volume between minVolume and maxVolume in steps of fadingModifier per
 * FixedUpdate, scaled by the global SoundController volume. FadeIn and FadeOut only set the step
 * direction, and FixedUpdate applies the step and stops at either bound. At the minimum it can
 * also stop and deactivate the source. SetVolume sets a new ceiling no higher than volumeCap.
 */
using UnityEngine;

public class aSoundController : MonoBehaviour 
{
	public float fadingModifier = 0.050f;
	public bool shouldStopOnMin = true;
	public float minVolume;
	
	public float volumeCap = 1.0f;
	public float maxVolume = 1.0f;
	
	private AudioSource audioSource;
	
	private float currentVolume;
	/// <summary>
	/// Signed step added each fixed tick; 0 means no fade is running.
	/// </summary>
	private float modifier;
	
	private void Awake()
	{
		modifier = 0;
		
		audioSource = GetComponent("AudioSource") as AudioSource;
		currentVolume = audioSource.volume;
	}
		
	private void FixedUpdate()
	{
		// Example: fading in from 0.5 toward 1.0 by 0.05 takes about ten fixed ticks, and the last
		// step is clamped to maxVolume.
		if (modifier != 0) {
			currentVolume += modifier;
			
			if (currentVolume > maxVolume) {
				currentVolume = maxVolume;
				modifier = 0;
			} else if (currentVolume < minVolume) {
				currentVolume = minVolume;
				modifier = 0;
				
				if (shouldStopOnMin) {
					audioSource.Stop();
					audioSource.gameObject.SetActive(false);
				}
			}
			
			// currentVolume is this source's own level and is multiplied by the global volume, so
			// 0.8 with a global 0.5 plays at 0.4.
			audioSource.volume = currentVolume * SoundController.Default.Volume;
		}
	}
	
	public void FadeIn()
	{
		// Does nothing when already at maxVolume, so a finished fade is not restarted.
		if (currentVolume < maxVolume) {
			audioSource.gameObject.SetActive(true);
			
			if (!audioSource.isPlaying) {
				audioSource.Play();
			}
			
			modifier = fadingModifier;
		}
	}
	
	public void FadeOut()
	{
		if (currentVolume > minVolume) {
			modifier = -fadingModifier;
		}
	}
	
	public void SetVolume(float newVolume)
	{
		if (newVolume > volumeCap) {
			maxVolume = volumeCap;
		} else {
			maxVolume = newVolume;
		}
		
		// A lower target takes the volume down at once; FadeIn only raises it.
		if (currentVolume > maxVolume) {
			currentVolume = maxVolume;
			audioSource.volume = currentVolume * SoundController.Default.Volume;
		}
		
		FadeIn();
	}
	
	public void Play()
	{
		audioSource.gameObject.SetActive(true);
		
		maxVolume = volumeCap;
		currentVolume = maxVolume;
		audioSource.volume = currentVolume * SoundController.Default.Volume;
		
		audioSource.Play();
	}
	
	public void Stop()
	{
		// With maxVolume at 0, a later FadeIn does nothing until SetVolume or Play raises the
		// ceiling again.
		maxVolume = 0.0f;
		currentVolume = 0.0f;
	
		audioSource.volume = currentVolume * SoundController.Default.Volume;
		
		audioSource.Stop();
		audioSource.gameObject.SetActive(false);
	}
	
	public bool IsPlaying
	{
		get { return audioSource.isPlaying; }
	}
	
	public float Volume
	{
		get { return currentVolume; }	
	}
}
