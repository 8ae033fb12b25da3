/*
 * Runs one timed step through repeated Update calls. It waits out a delay, fires the beginning
 * callback and Begin, runs for a set time, then fires the ending callback and End and counts down
 * its loops. updateMethod holds the current stage, switching from WaitUpdate to RunUpdate, and is
 * cleared when the last loop finishes. Settings should go through SetTime and SetDelay so the
 * stage is reselected. The generic subclass wraps these setters in chainable calls.
 */
using UnityEngine;

public abstract class aTween
{
	public enum Type
	{
		None, Movement, Scaling, Rotation, Colour, Fade, Custom1
	}
	
	protected delegate void UpdateMethod();
	
	protected readonly aTween.Type tweenType;
	
	protected float time;
	protected float currentTime;
	protected float delay;
	protected float currentDelay;
	protected bool paused;
	protected bool finished;
	protected bool removeOnFinish = true;
	
	/// <summary>
	/// loops is the configured count and currentLoops is what remains. A negative value never
	/// reaches zero in Finish, so the step repeats without end.
	/// </summary>
	protected int loops = 1;
	protected int currentLoops = 1;
	
	protected aCallable beginningCallback;
	protected aCallable endingCallback;
	
	protected aTween.UpdateMethod updateMethod;
	
	protected aTween()
	{
	}
	
	public void SetTime(float time)
	{
		// With time above zero the reselected stage is WaitUpdate, so the beginning callback fires
		// again on the next update.
		this.time = time;
		currentTime = 0;
		SelectUpdateMethod();
	}
	
	public void SetDelay(float delay)
	{
		this.delay = delay;
		currentDelay = delay;
		SelectUpdateMethod();
	}
	
	public void SetLoops(int loops)
	{
		// The stage is left alone here because Finish is the only place that reads the loop count.
		this.loops = loops;
		currentLoops = loops;
	}
	
	public bool Finished
	{
		get
		{
			return finished;
		}
	}
	
	public bool RemoveOnFinish
	{
		get
		{
			return removeOnFinish;
		}
	}
	
	public void SetBeginningCallback(aSimpleCallback.Method call)
	{
		beginningCallback = new aSimpleCallback(call);
	}
	
	public void SetBeginningCallback(aSingleParamCallback<int>.Method call, int param)
	{
		beginningCallback = new aSingleParamCallback<int>(call, param);
	}
	
	public void SetBeginningCallback(aSingleParamCallback<float>.Method call, float param)
	{
		beginningCallback = new aSingleParamCallback<float>(call, param);
	}
	
	public void SetBeginningCallback(aSingleParamCallback<string>.Method call, string param)
	{
		beginningCallback = new aSingleParamCallback<string>(call, param);
	}
	
	public void SetBeginningCallback(aCallable callback)
	{
		beginningCallback = callback;
	}
	
	public void SetEndingCallback(aSimpleCallback.Method call)
	{
		endingCallback = new aSimpleCallback(call);
	}
	
	public void SetEndingCallback(aSingleParamCallback<int>.Method call, int param)
	{
		endingCallback = new aSingleParamCallback<int>(call, param);
	}
	
	public void SetEndingCallback(aSingleParamCallback<float>.Method call, float param)
	{
		endingCallback = new aSingleParamCallback<float>(call, param);
	}
	
	public void SetEndingCallback(aSingleParamCallback<string>.Method call, string param)
	{
		endingCallback = new aSingleParamCallback<string>(call, param);
	}
	
	public void SetEndingCallback(aCallable callback)
	{
		endingCallback = callback;
	}
	
	protected virtual void Begin()
	{
	}
	
	protected virtual void End()
	{
	}
	
	public void Update()
	{
		if(paused)
			return;
		
		// With no updateMethod (zero delay and time, or none set), WaitUpdate begins and ends the step
		// at once; a finished step is removed before its next update unless removeOnFinish is false,
		// which pauses instead.
		(updateMethod ?? WaitUpdate)();
	}
	
	protected void SelectUpdateMethod()
	{
		if(currentDelay > 0)
		{
			updateMethod = new aTween.UpdateMethod(WaitUpdate);
		}
		else if(currentTime < time)
		{
			// With no delay the wait still begins the step, then hands on to RunUpdate.
			updateMethod = new aTween.UpdateMethod(WaitUpdate);
		}
		else
		{
			// With zero delay and zero time, Update falls back to WaitUpdate.
			updateMethod = null;
		}
	}
	
	protected void Finish()
	{
		// With loops 3, each completion takes currentLoops from 3 to 2 to 1 to 0. Only the third
		// sets finished, and the earlier ones rearm the delay and restart time from zero.
		if(currentLoops > 0)
			currentLoops --;
		
		if(currentLoops == 0)
		{
			finished = true;
			updateMethod = null;
			// A step kept after finishing gets its delay and loop count restored, then pauses, so
			// Update does nothing further.
			if(!removeOnFinish)
			{
				currentDelay = delay;
				currentTime = time;
				SelectUpdateMethod();
				currentLoops = loops;
				paused = true;
			}
		}
		else
		{
			currentDelay = delay;
			currentTime = 0;
			SelectUpdateMethod();
		}
	}
	
	protected void WaitUpdate()
	{
		// With delay 0.5 and 0.2-second frames, the delay reads 0.3, then 0.1, then -0.1, so the
		// step begins on the third update. A zero delay begins on the first update with any
		// nonzero frame time.
		currentDelay -= Time.deltaTime;
		if(currentDelay < 0)
		{
			currentDelay = 0;
			Begin();
			if(beginningCallback != null)
			{
				beginningCallback.Call();
			}
			// With time 0, the end and the ending callback run immediately after the start.
			if(currentTime < time)
			{
				updateMethod = new aTween.UpdateMethod(RunUpdate);
			}
			else
			{
				if(endingCallback != null)
				{
					endingCallback.Call();
				}
				End();
				Finish();
			}
		}
	}
	
	protected void RunUpdate()
	{
		// With time 1.0 and 0.4-second frames, the elapsed time reads 0.4, then 0.8, then 1.2.
		// That last value is clamped to 1.0 before the ending callback, End and Finish run in that
		// order.
		currentTime += Time.deltaTime;
		if(currentTime > time)
		{
			currentTime = time;
			if(endingCallback != null)
			{
				endingCallback.Call();
			}
			End();
			Finish();
		}
	}
}

/// <summary>
/// T is the concrete subclass, so every chained call returns that type, as in
/// After(1).In(2).EndWith(m).
/// </summary>
public abstract class aTween<T> : aTween where T : aTween<T>
{
	protected aTween()
	{
	}
	
	public T BeginWith(aSimpleCallback.Method call)
	{
		SetBeginningCallback(call);
		return (T)this;
	}
	
	public T BeginWith(aSingleParamCallback<int>.Method call, int param)
	{
		SetBeginningCallback(call, param);
		return (T)this;
	}
	
	public T BeginWith(aSingleParamCallback<float>.Method call, float param)
	{
		SetBeginningCallback(call, param);
		return (T)this;
	}
	
	public T BeginWith(aSingleParamCallback<string>.Method call, string param)
	{
		SetBeginningCallback(call, param);
		return (T)this;
	}
	
	public T BeginWith(aCallable callback)
	{
		SetBeginningCallback(callback);
		return (T)this;
	}
	
	public T After(float delay)
	{
		SetDelay(delay);
		return (T)this;
	}
	
	public T EndWith(aSimpleCallback.Method call)
	{
		SetEndingCallback(call);
		return (T)this;
	}
	
	public T EndWith(aSingleParamCallback<int>.Method call, int param)
	{
		SetEndingCallback(call, param);
		return (T)this;
	}
	
	public T EndWith(aSingleParamCallback<float>.Method call, float param)
	{
		SetEndingCallback(call, param);
		return (T)this;
	}
	
	public T EndWith(aSingleParamCallback<string>.Method call, string param)
	{
		SetEndingCallback(call, param);
		return (T)this;
	}
	
	public T EndWith(aCallable callback)
	{
		SetEndingCallback(callback);
		return (T)this;
	}
	
	public T In(float time)
	{
		SetTime(time);
		return (T)this;
	}
	
	public T Loop(int loops)
	{
		SetLoops(loops);
		return (T)this;
	}
	
	public T LoopInfinitely()
	{
		// Uses a loop count of -1, which Finish never brings down to zero.
		SetLoops(-1);
		return (T)this;
	}
}
