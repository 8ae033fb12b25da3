/*
 * Spawns effect animations from prefab Animators indexed by EffectTypes. Each copy is put on a
 * render layer chosen by EffectColors and placed at a position. The overloads without a color
 * default to Gray, and the orb overload maps Black and White orbs to their colors. Awake only
 * warns when the prefab array length differs from EffectTypes.Count, which is 4.
 */
using UnityEngine;

public class EffectController : MonoBehaviour 
{
	public enum EffectTypes
	{
		Explosion,
		UseRotation,
		UseChanger,
		ScrewExplosion,
		
		Count
	}
	
	public static EffectController Default;
	public Animator[] effects;
	
	public EffectController() : base() 
	{ Default = this; }
	
	public enum EffectColors
	{
		Gray,
		Black,
		White,
		Count
	}
	
	/// <summary>
	/// Indexed by EffectColors: Gray gives layer 0, Black gives 16 and White gives 17.
	/// </summary>
	static int[] layers = new int[]{0, 16, 17};

	void Awake()
	{
		if(effects.Length!=(int)EffectTypes.Count) Debug.LogWarning("Effect Controller : Not enough effects have been set");
	}
	
	public Animator CreateEffect( EffectTypes type, EffectColors color, Vector3 position)
	{
		Animator animator;
		animator = Instantiate(effects[(int)type]) as Animator;
		animator.gameObject.layer = layers[(int)color];
		animator.transform.position = position;
		// The same state name is played whatever the effect type, so every prefab's controller
		// needs a state with this name.
		animator.Play("ExplosionEffect");
		
		return animator;
	}
	
	public Animator CreateEffect( EffectTypes type, Vector3 position)
	{ return CreateEffect(type, EffectColors.Gray, position); }
	
	public Animator CreateEffect( EffectTypes type, BlastBall.OrbType orbType, Vector3 position)
	{ 
		if(orbType==BlastBall.OrbType.Black) return CreateEffect(type, EffectColors.Black, position);
		if(orbType==BlastBall.OrbType.White) return CreateEffect(type, EffectColors.White, position);
		return CreateEffect(type, EffectColors.Gray, position);
	}
}
