/*
 * Picks the background and part sprites from the screen's height-to-width ratio on Awake. Its
 * static members all act through the instance stored in Default.
 */
using UnityEngine;

public class BackgroundScript : MonoBehaviour
{
	public Sprite backgroundIPad;
	public Sprite backgroundIPhone5;
	private SpriteRenderer spriteRenderer;
	public bool forceIPhone;
	
	public aSpritePack backgroundPart;
	
	private static BackgroundScript Default;
	
	private bool partShow;
	
	/// <summary>
	/// The constructor stores the instance, so the static members use whichever instance was built
	/// last.
	/// </summary>
	public BackgroundScript()
	{
		Default = this;	
	}
	
	private void Awake()
	{
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		float heightPerWidthRatio = (float)Screen.height / (float)Screen.width;
		
		// A 1136 by 640 screen gives 1.775, which is above 1.66, so the tall sprite and part
		// sprite 1 are used. A 1024 by 768 screen gives 1.33, which picks index 0.
		if(heightPerWidthRatio > 1.66f || forceIPhone)
		{
			spriteRenderer.sprite = backgroundIPhone5;
			backgroundPart.SetSprite(1);
		}
		else
		{
			spriteRenderer.sprite = backgroundIPad;
			backgroundPart.SetSprite(0);
		}
	}
	
	public static void SetPartStyle(bool show)
	{
		Default.partShow = show;
	}
	
	public static void ShowPart(bool show)
	{
		// A request that differs from the style set by SetPartStyle is ignored, so the part can
		// only be switched to match that style.
		if(show == Default.partShow)
		{
			Default.backgroundPart.gameObject.SetActive(show);
		}
	}
	
	public static bool showingPart
	{
		get
		{
			return Default.backgroundPart.gameObject.activeInHierarchy;	
		}
	}
	
	public static float partBorder
	{
		get
		{
			return Default.backgroundPart.transform.position.y + Default.backgroundPart.size.y / 2.0f;	
		}
	}
}
