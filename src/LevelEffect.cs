/*
 * A one-shot effect: Run pops the level icon in over 0.2 s, plays a sound and both particle
 * systems 0.1 s later, and destroys its own object after 1 s.
 */
using UnityEngine;

public class LevelEffect : MonoBehaviour
{
	public SpriteRenderer levelIcon;
	public ParticleSystem fullParticles;
	public ParticleSystem emptyParticles;

	void Awake ()
	{
		// Hidden until Run, so the icon does not appear before its scale-up.
		levelIcon.gameObject.SetActive (false);
	}

	public void Run ()
	{
		levelIcon.gameObject.SetActive (true);
		iTween.ScaleUpdate (levelIcon.gameObject, Vector3.zero, 0f);
		iTween.ScaleTo (levelIcon.gameObject, Vector3.one, 0.2f);
		ObjectController.Default.CallBack (gameObject, "Explode", 0.1f);
		ObjectController.Default.CallBack (gameObject, "Finish", 1f);
		
	}

	void Explode ()
	{
		SoundController.Default.PlayClip (SoundController.Default.orbExplosion);
		emptyParticles.Play ();
		fullParticles.Play ();
	}
	void Finish ()
	{
		Destroy (gameObject);
	}
}
