using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drags its direct children by a shared offset, with inertia on the vertical axis.
/// </summary>
public class aScroll : aMenuElement
{
	[System.Serializable]
	public class ScrollElement
	{
		public Transform transform;
		public Vector3 initialPosition;
		
		public ScrollElement(Transform transform)
		{
			this.transform = transform;
			this.initialPosition = transform.localPosition;
		}
		
		public ScrollElement(Transform transform, Vector3 initialPosition)
		{
			this.transform = transform;
			this.initialPosition = initialPosition;
		}
	}
	
	/// <summary>
	/// The area size that the drag gesture has to be constrained to.
	/// </summary>
	public Vector3 scrollSize = Vector3.zero;
	/// <summary>
	/// The scroll deceleration factor.
	/// </summary>
	public float scrollDeceleration = 0.95f;
	/// <summary>
	/// The bumper for the scroll, decelarating to 0 acceleration below this threshold.
	/// </summary>
	public float decelerationBumper = 0.01f;
	/// <summary>
	/// Determines whether the scroll can continue when the user`s finger is of the scroller.
	/// </summary>
	public bool canScrollOutside = false;
	protected Vector3 offset = Vector3.zero;
	protected Vector3 acceleration;
	protected bool isScrolling;
	
	protected List<ScrollElement> scrollElements;

	/// <summary>
	/// Children are gathered once at wake; ones added later are not scrolled until GetElements runs
	/// again.
	/// </summary>
	protected void Awake()
	{
		GetElements();
	}

	protected virtual void Update()
	{
		// Inertia is paused while the finger holds the scroll.
		if(isScrolling)
			return;

		if(acceleration.y != 0.0f)
		{
			// Only y decays; for example 0.2 at 0.95 falls below 0.01 after about 59 frames and
			// then stops.
			acceleration.y *= scrollDeceleration;
			
			if(Mathf.Abs(acceleration.y) < decelerationBumper)
				acceleration.y = 0.0f;
			else
				Offset += acceleration;
		}
	}

	protected virtual void GetElements()
	{
		if(scrollElements == null)
			scrollElements = new List<ScrollElement>();
		else
			scrollElements.Clear();

		foreach(Transform t in GetComponentsInChildren<Transform>())
		{
			// Only direct children are moved; deeper ones follow their parents.
			if(t.parent == transform)
				scrollElements.Add(new ScrollElement(t.transform));
		}
	}
	
	public override void DidPress(bool inside)
	{
		if(inside)
			isScrolling = true;
	}
	
	public override void DidRelease(bool inside)
	{
		// With canScrollOutside, leaving the area keeps the drag going until a release inside.
		if(inside || !canScrollOutside)
			isScrolling = false;
	}
	
	public override void DidSwipe(Vector3 move)
	{
		if(!isScrolling)
			return;
		
		// The last swipe delta becomes the inertia speed.
		acceleration = move;
		acceleration.z = 0.0f;
		
		Offset += acceleration;
	}
	
	protected virtual void UpdateScroll()
	{
		foreach(ScrollElement e in scrollElements)
			e.transform.localPosition = e.initialPosition + offset;
	}
	
	/// <summary>
	/// Clamps x to 0..scrollSize.x and y to -scrollSize.y..0, so content only moves right and down;
	/// hitting an edge kills speed on that axis.
	/// </summary>
	protected virtual void VerifyOffset()
	{
		if(offset.x < 0.0f)
		{
			offset.x = 0.0f;
			acceleration.x = 0.0f;
		}
		
		if(offset.x > scrollSize.x)
		{
			offset.x = scrollSize.x;
			acceleration.x = 0.0f;
		}
		
		if(offset.y > 0.0f)
		{
			offset.y = 0.0f;
			acceleration.y = 0.0f;
		}
		
		if(offset.y < -scrollSize.y)
		{
			offset.y = -scrollSize.y;
			acceleration.y = 0.0f;
		}
		
		offset.z = 0.0f;
	}
	
	/// <summary>
	/// The offset of the element.
	/// Fresh new offset will be verified to not pass the size of the element. Otherwise set to closest appropriate value.
	/// </summary>
	/// <value>The offset.</value>
	public Vector3 Offset
	{
		get { return offset; }
		set
		{
			offset = value;
			
			VerifyOffset();
			UpdateScroll();
		}
	}
}
