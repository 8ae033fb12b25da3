// aButton2 grew out of aButton; the scripts that still say aButton mean this class.
global using aButton = aButton2;
using UnityEngine;

/// <summary>
/// Sprite-swapping button fed by anInterfaceController2's press and release calls, each of which
/// changes its state, shows stateSprites[state], plays a sound, recolours the child TextMesh and
/// calls the delegate component chosen by SetDelegate.
/// </summary>
public class aButton2 : aMenuElement
{
	public enum Style { SimpleButton, StateButton, RadioButton }
	/// <summary>
	/// State values index stateSprites and each colorSchemes row; Count, which is 3, is the state
	/// count of buttons other than StateButton.
	/// </summary>
	public enum State { Default, Pressed, Disabled, Count }
	
	public const int maxStateCount = 32;
	public Style buttonStyle = Style.SimpleButton;
	public int index = 0;
	/// <summary>
	/// For a StateButton this is the number of states: StateCount returns it and SetState wraps by
	/// it, so it must be nonzero there.
	/// </summary>
	public int info = 0;
	
	public static bool debugButtons = false;
	public bool allowTapFromOutside = true;
	/// <summary>
	/// -1 leaves label colours alone; 0 to 3 picks a colorSchemes row, ordered Default, Pressed,
	/// Disabled.
	/// </summary>
	public int colorScheme = -1;
	public static readonly Color[][] colorSchemes =
	{
		new Color[]{new Color(0.56f, 0.4196f, 0.42745f), new Color(1.0f, 1.0f, 0.87f), Color.gray},
		new Color[]{Color.white, new Color(0.56f, 0.4196f, 0.42745f), Color.gray},
		new Color[]{new Color(0.56f, 0.4196f, 0.42745f), new Color(0.56f, 0.4196f, 0.42745f), Color.gray},
		new Color[]{new Color(1.0f, 1.0f, 0.87f), new Color(1.0f, 1.0f, 0.87f), Color.gray}
	};
	
	private SpriteRenderer spriteRenderer;
	private BoxCollider collisionArea;

	public Sprite[] stateSprites;
	private int state;
	public AudioClip pressSound;
	public bool playPressSoundFromOutside = false;
	public AudioClip releaseSound;
	public GameObject delegateObject;
	public Component buttonDelegate;
	public aLabel label;

	public bool allowInput = true;

	public Color[] stateColors;
	private TextMesh textLabel;
	
	private void Awake()
	{
	}
	
	public int StateCount
	{
		get {return buttonStyle == Style.StateButton ? info : (int)State.Count;}
	}
	
	public Style style
	{
		get { return buttonStyle; }
		// The delegate is looked up again because StateButton needs aStateButtonDelegate and the
		// other styles need aButtonDelegate; the object is kept first since SetDelegate(null)
		// clears delegateObject.
		set { if(value != buttonStyle) {buttonStyle = value; GameObject o = delegateObject; SetDelegate(null); SetDelegate(o);} }
	}
	
	public SpriteRenderer painter
	{
		get { if(spriteRenderer == null) AcquirePainter(); return spriteRenderer; }
	}
	
	public void AcquirePainter()
	{
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		
		if(spriteRenderer == null)
			calvovo.Log.Error(name + "(aButton): Could not aquire a <SpriteRenderer> component");
	}
	
	public BoxCollider collision
	{
		// Unlike painter this is not fetched on demand; it stays null until AcquireCollision or
		// ResetAspect runs.
		get { return collisionArea; }
	}
	
	public void AcquireCollision()
	{
		collisionArea = gameObject.GetComponent<BoxCollider>();
		
		if(collision == null)
			calvovo.Log.Error(name + "(aButton): Could not aquire a <BoxCollider> component");
	}

	public Component Delegate
	{
		get { return buttonDelegate; }
	}
	
	/// <summary>
	/// The first component with the interface the style needs becomes the delegate, and any later
	/// match only logs a warning; with null or no match both fields end null and the result is
	/// false.
	/// </summary>
	public bool SetDelegate(GameObject delegateObject)
	{
		if(delegateObject == null)
		{
			this.delegateObject = null;
			buttonDelegate = null;
			return false;
		}

		Component[] components = delegateObject.GetComponents<Component>();
		bool foundDelegate = false;
		this.delegateObject = null;
		buttonDelegate = null;
		
		for(int i=0; i<components.Length; i++)
		{
			if(
				(buttonStyle == Style.StateButton && components[i] is aStateButtonDelegate)
				||
				(buttonStyle != Style.StateButton && components[i] is aButtonDelegate)
			)
			{
				if(foundDelegate)
				{
					calvovo.Log.Warning("aButton<" + name + ">.SetDelegate(delegateObject: " + delegateObject + ") - object has more than one component that implements the button delegate interface.");
				}
				else
				{
					foundDelegate = true;

					buttonDelegate = components[i];
					this.delegateObject = delegateObject;
				}
			}
		}
		
		return foundDelegate;
	}
	
	public void ResetLabelColors()
	{
		if(style == Style.StateButton)
		{
		}
		else
		{
			// Needs colorScheme 0 to 3 and at most three stateColors, one per scheme entry.
			for(int i=0; i<stateColors.Length; i++)
				stateColors[i] = colorSchemes[colorScheme][i];
		}
	}
	
	public void ResetAspect()
	{
		painter.sprite = stateSprites[0];
		
		if(collision == null)
		{
			AcquireCollision();
			
			if(collision == null)
			{
				gameObject.AddComponent<BoxCollider>();
				AcquireCollision();
			}
		}
		
		// A collider with any nonzero size is kept; a zero-sized one takes the first sprite's
		// width and height with no depth.
		if(collision.size == Vector3.zero)
			collision.size = new Vector3(stateSprites[0].bounds.size.x, stateSprites[0].bounds.size.y, 0.0f);
	}

	public TextMesh Label
	{
		get
		{
			if(textLabel == null)
				textLabel = gameObject.GetComponentInChildren<TextMesh>();

			return textLabel;
		}
	}

	public void Disable()
	{
		// Only the state changes; the sprite follows on Refresh or the next press.
		state = (int)State.Disabled;
	}

	public void Enable()
	{
		state= (int)State.Default;
	}

	public bool IsDisabled
	{
		get{ return state == (int)State.Disabled; }
	}
	
	public void Hide()
	{
		// Hide and Show use the cached renderer, so painter or AcquirePainter must have run
		// before.
		spriteRenderer.sprite = null;
	}
	
	public void Show()
	{
		spriteRenderer.sprite = stateSprites[0];
	}
	
	public void Refresh()
	{
		painter.sprite = stateSprites[state];
	}

	public override void DidPress(bool onButton)
	{
		if(debugButtons)
			calvovo.Log.Message("aButton<" + name + ">.DidTap(onButton: " + (onButton ? "true" : "false") + ")");

		// With allowTapFromOutside off, a finger sliding onto the button, which arrives as
		// DidPress(false), is ignored.
		if(!allowInput || (!allowTapFromOutside && !onButton))
			return;
		
		if(buttonStyle == Style.StateButton)
		{
			// A StateButton goes to Pressed even when disabled; other styles ignore presses while
			// disabled.
			if(state != (int)State.Pressed)
				state = (int)State.Pressed;
		}
		else
		{
			if(state == (int)State.Disabled)
				return;
			
			state = (int)State.Pressed;
		}
		
		painter.sprite = stateSprites[state];
		
		if(pressSound != null)
		{
			SoundController.Default.PlayClip(pressSound);
		}
		
		// Sliding in still changes the sprite and plays the sound, but only a touch that began on
		// the button reaches the delegate.
		if(onButton && Delegate != null)
		{
			if(buttonStyle == Style.StateButton)
				(Delegate as aStateButtonDelegate).DidPressButton(index, state);
			else
				(Delegate as aButtonDelegate).DidPressButton(index);
		}
		
		TextMesh label = Label;
		
		if(label != null && colorScheme >= 0)
			label.color = colorSchemes[colorScheme][(int)State.Pressed];
	}
	
	public override void DidRelease(bool onButton)
	{
		if(debugButtons)
			calvovo.Log.Message("aButton<" + name + ">.DidRelease(onButton: " + (onButton ? "true" : "false") + ")");

		if(!allowInput)
			return;
		
		// A StateButton keeps its state and just redraws and reports it; other styles go from
		// Pressed to Default, and a release with no press before it does nothing.
		if(buttonStyle == Style.StateButton)
		{
		}
		else
		{
			if(state == (int)State.Pressed)
				state = (int)State.Default;
			else
				return;
		}

		painter.sprite = stateSprites[state];
		
		if(releaseSound != null)
			SoundController.Default.PlayClip(releaseSound);
		
		if(onButton && Delegate != null)
		{
			if(buttonStyle == Style.StateButton)
				(Delegate as aStateButtonDelegate).DidReleaseButton(index, state);
			else
				(Delegate as aButtonDelegate).DidReleaseButton(index);
		}
		
		TextMesh label = Label;
		
		if(label != null && colorScheme >= 0)
			label.color = colorSchemes[colorScheme][(int)State.Default];
	}
	
	// The calls of the older aButton, as anInterfaceController and the panels make them.
	public void Press(bool first)
	{
		// Press(false) comes every frame while held, so only a button not pressed yet reacts.
		if(first || state != (int)State.Pressed)
			DidPress(first);
	}

	public void Release(bool onButton)
	{
		DidRelease(onButton);
	}

	public void SetLabel(string text)
	{
		Label.text = text;
	}

	public void Activate()
	{
		allowInput = true;
	}

	public void Deactivate()
	{
		allowInput = false;
	}

	public void Uncheck()
	{
		state = (int)State.Default;
		Refresh();
	}

	public void SetState(int newState)
	{
		// With info 3, SetState(4) shows sprite 1.
		state = newState % info;
		painter.sprite = stateSprites[state];
	}
}
