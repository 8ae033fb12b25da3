/*
 * Looks up a level's picture from aFriendsController.main and shows it on the sprite renderer,
 * keeping the object hidden when no sprite comes back.
 */
using UnityEngine;
using Facebook;

public class ProfilePictureScript : MonoBehaviour
{
	private int currentLevel = -1;
	public SpriteRenderer spriteRenderer;
	
	public void SetLevel(int level)
	{
		currentLevel = level;
		gameObject.SetActive(false);
		
		GetPicture();
	}
	
	private void GetPicture()
	{
		Sprite s = aFriendsController.main.GetPictureForLevel(currentLevel);
		if(s == null) return;
		
		spriteRenderer.sprite = s;
		gameObject.SetActive(true);
	}
}
