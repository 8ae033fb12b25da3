/*
 * Keeps a sprite icon beside a TextMesh label on the same object, recomputing its offset only when
 * the label text changes; ShowIcon toggles the icon's GameObject.
 */
using UnityEngine;

public class anIconLabel : MonoBehaviour {
	public SpriteRenderer icon;
	public IconPosition iconPosition;
	
	public enum IconPosition {
		Left,
		Right
	}
	
	private TextMesh label = null;
	private string text = null;
	private bool showIcon = true;
	
	void Start () {
		label = GetComponent<TextMesh>();
		if (label == null) {
			Debug.LogError("anIconLabel - object does not contain a valid label");
		}
	}
	
	void Update () {
		// only do calculation when text has changed		
		if (label.text == text)
			return;
		
		text = label.text;

		// Center minus min x is half the label's rendered width; adding half the sprite width
		// places the icon just outside the text when the label is centred on the object.
		float xCorrection = label.renderer.bounds.center.x - label.renderer.bounds.min.x + icon.sprite.bounds.size.x / 2;
		if (text.Length > 0)
		{
			if (iconPosition == IconPosition.Left)
				icon.transform.localPosition = new Vector3(-xCorrection,0,0);
			else
				icon.transform.localPosition = new Vector3(xCorrection,0,0);
		}
		else
			icon.transform.localPosition = Vector3.zero;
	}
	
	public bool ShowIcon
	{
		get { return showIcon; }
		set { 
			showIcon = value;
			icon.gameObject.SetActive (showIcon);
		}
	}
}
