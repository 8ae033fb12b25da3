/*
 * Switches a SpriteRenderer among its sprites by index, with spriteIndex -1 meaning none.
 * SetSprite returns -1 when nothing changes, 1 after clearing for a negative index, 2 for an empty
 * list or a wrapped index, and 0 otherwise.
 */
using UnityEngine;

public class aSpritePack : MonoBehaviour
{
	public Sprite[] sprites;
	public SpriteRenderer painter;
	public int spriteIndex = 0;

	public void Awake()
	{
		if(painter == null)
			painter = gameObject.GetComponent<SpriteRenderer>();
	}
	
	public int RemoveSprite()
	{
		spriteIndex = -1;
		painter.sprite = null;
		return 0;
	}
	
	public int SetSprite(int index)
	{
		if(index == spriteIndex)
			return -1;
		
		if(index < 0)
		{
			RemoveSprite();
			return 1;
		}

		if(sprites == null || sprites.Length == 0)
			return 2;
		
		if(index >= sprites.Length)
		{
			// With three sprites, index 5 shows sprite 2.
			spriteIndex = index % sprites.Length;
			painter.sprite = sprites[spriteIndex];
			return 2;
		}
		
		spriteIndex = index;
		painter.sprite = sprites[spriteIndex];
		
		return 0;
	}
	
	public int Index
	{
		get { return spriteIndex; }
		set { SetSprite(value); }
	}
	
	public int spriteCount
	{
		get { return sprites.Length; }
	}
	
	public Vector3 size
	{
		get
		{
			return spriteIndex == -1 ? Vector3.zero : painter.sprite.bounds.size;
		}
	}
}
