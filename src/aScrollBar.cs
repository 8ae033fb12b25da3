using UnityEngine;

public class aScrollBar : aMenuElement
{
	public Vector2 scrollArea;
	public int scrollIndex;
	
	public SpriteRenderer tracker;
	
	Vector3 trackerPos;
	Sprite cropped;
	
	private void Awake()
	{
		SetPos(0);
		tracker.transform.localPosition = new Vector3(-3.625f, 0, -0.1f);
	}
				
	public void SetPos(float pos)
	{
		// Crops the tracker sprite width linearly from 24 (pos 0) to 916 (pos 1), out of the texture
		// of the sprite produced by the previous call, which is then destroyed.
		Sprite sprite = tracker.sprite.GetArea(new Rect(0, 0, 24.0f + (pos * 892), 192), new Vector2(0, 0.5f));
		tracker.sprite = sprite;
		if(cropped != null)
			Destroy(cropped);
		cropped = sprite;
	}
	
	void UpdateTracker()
	{
		trackerPos.x = Mathf.Clamp(trackerPos.x, -(scrollArea.x * 0.5f), scrollArea.x * 0.5f);
		
		// Maps the clamped x from [-w/2, w/2] to 0..1. For example, with w 8 and x 2, pos is 0.75.
		float pos = (trackerPos.x + (scrollArea.x * 0.5f)) / scrollArea.x;		
		SetPos(pos);

		AppController.Default.DidScrollTo(scrollIndex, pos);
	}
	
	public override void DidPress(bool inside)
	{
		trackerPos = anInterfaceController2.GetCurrentPosition();
		UpdateTracker();
	}
	
	public override void DidSwipe(Vector3 move)
	{
		trackerPos += move;
		UpdateTracker();
	}
}
