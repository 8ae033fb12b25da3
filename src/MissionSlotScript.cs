/*
 * Shows one level slot of WavyScrollScript's list: its 1-based number, a row of stars drawn from
 * GoSession.main.levelStatus for that level, and a dot placed toward the next slot. Setting Index
 * redraws at once. Refresh(true) instead leaves stars that are hidden or on sprite 0 to
 * ObjectController callbacks staggered 0.4 apart: ShowEffect for earned stars and ShowStar for the
 * rest. Each frame Update fades the dot by the shared DotEffectTimer, and a press and release that
 * are both inside the slot report a tap.
 */
using UnityEngine;

public class MissionSlotScript : aMenuElement
{
	public LevelEffect levelEffect;
	private int levelsGained;
	public aSpritePack[] stars;

	private int index = -1;
	public TextMesh indexLabel;
	public Transform slot;
	public SpriteRenderer dot;

	private bool pressed;

	public int Index
	{
		get { return index; }
		set { index = value; Refresh(false); }
	}

	public void Refresh(bool withEffects)
	{
		indexLabel.text = (index + 1).ToString();
		levelsGained = 0;
		
		int levelStatus = GoSession.main.levelStatus[index];
		
		// A positive status n gives stars 0 to n-1 sprite 1 and the rest sprite 0; a status of 0
		// or less hides every star.
		if(levelStatus > 0)
		{
			for(int i=0; i<stars.Length; i++)
			{
				if(i < levelStatus)
				{
					if(withEffects)
					{
						// The first star needing an effect waits 0, the second 0.4, the third 0.8,
						// counting earned and unearned stars together.
						if(!stars[i].gameObject.activeInHierarchy || stars[i].spriteIndex == 0)
						{
							levelsGained++;
							ObjectController.Default.CallBack(gameObject, "ShowEffect", i, (levelsGained-1) * 0.4f);
							
							continue;
						}
					}
					
					stars[i].gameObject.SetActive(true);
					stars[i].SetSprite(1);
				}
				else
				{
					if(withEffects)
					{
						if(!stars[i].gameObject.activeInHierarchy || stars[i].spriteIndex == 0)
						{
							levelsGained++;
							ObjectController.Default.CallBack(gameObject, "ShowStar", i, (levelsGained-1) * 0.4f);
							
							continue;
						}
					}
					
					stars[i].gameObject.SetActive(true);
					stars[i].SetSprite(0);
				}
			}
		}
		else
		{
			for(int i=0; i<stars.Length; i++)
				stars[i].gameObject.SetActive(false);
		}
		
		// dot
		
		if(index < 249)
		{
			float scale = WavyScrollScript.main.slotDistance * 0.5f;
			float angle = WavyScrollScript.slotAngle[index + 1];
			
			dot.gameObject.SetActive(true);
			// slotAngle is in steps of π/12: 0 puts the dot straight above the slot, 6 puts it
			// straight to the right.
			dot.transform.localPosition = new Vector3(scale * Mathf.Sin(angle * Mathf.PI / 12), scale * Mathf.Cos(angle * Mathf.PI / 12), 0);
		}
		else
			dot.gameObject.SetActive(false);
	}
	
	private void UpdateDot(float effectTimer)
	{
		if(effectTimer < 0.4f)
		{
			Color color = dot.color;
			
			// Alpha falls from 1 to 0 over the first 0.4 and climbs back to 1 by 0.8, so 0.2 gives
			// 0.5 and 0.6 gives 0.5.
			color.a = 1 - effectTimer/0.4f;
			
			dot.color = color;
		}
		else
		{
			Color color = dot.color;
			
			color.a = 1 - (0.8f - effectTimer)/0.4f;
			dot.color = color;
		}
	}
	
	private void Update()
	{
		float effectTimer = WavyScrollScript.main.DotEffectTimer;
		
		bool updatedDot = false;
		
		for(int i=0; i<5; i++)
		{
			// Each slot has five 0.8-long windows starting at index/5 + 10i, so slot 10 fades at
			// 2, 12, 22, 32 and 42.
			if(effectTimer > index/5f + i * 10 && effectTimer < index/5f + i * 10 + 0.8f)
			{
				UpdateDot(effectTimer - index/5f - i * 10);
				updatedDot = true;
				break;
			}
		}
		
		if(!updatedDot)
		{
			Color color = dot.color;
			color.a = 1;
			dot.color = color;
		}
	}
	
	private void ShowEffect(int index)
	{
		LevelEffect effect = Instantiate(levelEffect) as LevelEffect;
		effect.transform.position = stars[index].transform.position + Vector3.back * 0.1f;
		
		effect.Run();
		
		ObjectController.Default.CallBack(gameObject, "ShowStar", index, 0.2f);
	}
	
	private void ShowStar(int index)
	{
		stars[index].gameObject.SetActive(true);
		
		// this.index is the slot's level because the parameter names the star; the status is read
		// again when the callback fires.
		if(index < GoSession.main.levelStatus[this.index])
			stars[index].SetSprite(1);
		else
			stars[index].SetSprite(0);
		
	}
	
	public override void DidPress(bool inside)
	{
		if(inside)
			pressed = true;
		else
			pressed = false;
	}
	
	public override void DidRelease(bool inside)
	{
		if(inside)
		{
			if(pressed)
				WavyScrollScript.main.DidTapSlot(index);
		}
		
		pressed = false;
	}
}
