/*
 * Fills one score row with a ranked name, a formatted score and a level orb sprite.
 */
using UnityEngine;

public class ScoreEntryScript : MonoBehaviour
{
	public TextMesh nameLabel;
	public TextMesh scoreLabel;
	public aSpritePack levelOrb;
	
	public void Init(int rank, string name, int score, int level)
	{
		nameLabel.text = rank + ". " + name;
		
		scoreLabel.text = calvovo.Functions.ValueToScore(score);
		
		level = Mathf.Clamp(level, 0, 5);
		
		levelOrb.SetSprite(level - 1);
	}
	
	/// <summary>
	/// A level above 5 is capped at 5. A level of zero or less removes the orb, and any other level
	/// selects sprite level - 1.
	/// </summary>
	public void SetInfo(int level)
	{
		if(level > 5)
			level = 5;
		
		if(level <= 0)
		{
			levelOrb.RemoveSprite();
		}
		else
		{
			levelOrb.SetSprite(level - 1);
		}
	}
}
