/*
 * Plays show and hide animations on a menu object with iTween. aTransition holds one serializable
 * animation, a move between local positions or a fade between alpha values, with delay and
 * duration. aMenuTransition runs its in or out transition by snapping to the start state and then
 * tweening to the end state, while FastHide jumps straight to the hide end state.
 */
using System;
using UnityEngine;

namespace calvovo {
	[Serializable]
	public class aTransition {
		public TransitionType type;
		public float delay;
		public float duration = 1f;
		public float fromValue;
		public float toValue;
		public Vector3 fromPos = Vector3.zero;
		public Vector3 toPos = Vector3.zero;
		
		public aTransition ()
		{
			type = TransitionType.None;
		}
	
		public bool IsValid
		{
			// None and Mirror describe no runnable animation.
			get { return (type != TransitionType.None && type != TransitionType.Mirror); }
		}
		
		public aTransition Mirror()
		{
			// Swaps start and end positions and values while keeping type, delay and duration,
			// giving the reverse animation.
			return new aTransition() { type = this.type, duration = this.duration, delay = this.delay, fromPos = this.toPos, toPos = this.fromPos, fromValue = this.toValue, toValue = this.fromValue };
		}
	}
}

[Serializable]
public class aMenuTransition : MonoBehaviour {
	public calvovo.aTransition inTransition;
	public calvovo.aTransition outTransition;
	public bool deactivateOnHide;
	
	private GameObject callbackTarget;
	private string callbackMethod;
	
	private void PerformTransition(calvovo.aTransition transition)
	{
		// Activates the object first so a hidden menu can be shown and animated.
		if (! gameObject.activeSelf) gameObject.SetActive (true);
		switch (transition.type)
		{
		case calvovo.TransitionType.Move:
			// A zero-time MoveUpdate puts the object at fromPos before the tween, so each run
			// starts from the same place.
			iTween.MoveUpdate(this.gameObject, iTween.Hash("time", 0, "position", transition.fromPos, "islocal", true));
			iTween.MoveTo(this.gameObject, iTween.Hash("time", transition.duration, "delay", transition.delay, "position", transition.toPos, "islocal", true));
			break;

		case calvovo.TransitionType.Fade:
			iTween.FadeUpdate(this.gameObject, transition.fromValue, 0f);
			iTween.FadeTo(this.gameObject, iTween.Hash("time", transition.duration, "delay", transition.delay, "alpha", transition.toValue));
			break;
		}
	}

	public void Show()
	{
		PerformTransition(inTransition);
	}

	public void Show(GameObject callbackTarget, string callbackMethod)
	{
		PerformTransition(inTransition);
		this.callbackTarget = callbackTarget;
		this.callbackMethod = callbackMethod;
	}

	public void Hide()
	{
		PerformTransition(outTransition);
	}

	public void Hide(GameObject callbackTarget, string callbackMethod)
	{
		PerformTransition(outTransition);
		this.callbackTarget = callbackTarget;
		this.callbackMethod = callbackMethod;
	}

	private void PerformCallback()
	{
	}
	
	public void FastHide()
	{
		switch (outTransition.type)
		{
		case calvovo.TransitionType.Move:
			iTween.MoveUpdate(this.gameObject, iTween.Hash("time", 0, "position", outTransition.toPos, "islocal", true));
			break;
			
		case calvovo.TransitionType.Fade:
			iTween.FadeUpdate(this.gameObject, outTransition.toValue, 0f);
			break;

		}
	}
}
