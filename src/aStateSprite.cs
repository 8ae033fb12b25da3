/*
 * Switches a SpriteRenderer among an array of sprites by index, or clears it.
 */
using UnityEngine;

public class aStateSprite : MonoBehaviour
{
	public Sprite[] sprites;
	private SpriteRenderer painter;
	/// <summary>
	/// -2 means no sprite; SetSprite treats -1 as a request to clear.
	/// </summary>
	int currentSprite = -2;
	
	
	void Awake()
	{
		AcquirePainter();
	}
	
	
	public void SetSprite(int index)
	{
		// Ignores out-of-range indexes, repeat indexes and a missing renderer.
		if(painter == null || index < -1 || index >= sprites.Length || index == currentSprite)
			return;
		
		currentSprite = index;
		
		// A request for -1 stores -1, but RemoveSprite then sets it to -2, so GetSprite reports -2
		// after clearing.
		if(currentSprite == -1)
			RemoveSprite();
		else
			painter.sprite = sprites[currentSprite];
	}
	
	
	private void AcquirePainter()
	{
		painter = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		
		if(painter == null)
		{
			calvovo.Tool.LogWarning(name+" (aStateSprite): Error - No UnityEngine.SpriteRenderer component found.");
		}
	}
	
	
	public void RemoveSprite()
	{
		currentSprite = -2;
		
		if(painter == null)
			AcquirePainter();
		
		painter.sprite = null;
	}
	
	
	public int GetSprite()
	{
		return currentSprite;
	}
	
	
	public int spriteCount
	{
		get {return this.sprites.Length;}
	}
}
