/*
 * Wraps a TextMesh so that text set through Text is shown at once. Flip animates a change by
 * rotating to 90 degrees on x, swapping the text while edge-on, then rotating back to 0.
 */
using UnityEngine;
using calvovo;

public class aLabel : MonoBehaviour {
	
	public bool numberFormatting = true;
	public bool tagFormatting;
	
	TextMesh textMesh;

	string text;
	string newText;
	
	public void Awake()
	{
		textMesh = GetComponent<TextMesh>();
		if (textMesh == null) {
			Tool.LogWarning(name+" (aLabel) - Warning: No TextMesh attached.");
		}
	}
	
	public void Refresh()
	{
		// Without a TextMesh the text is still stored but never shown.
		if (textMesh == null)
		{
			return;
		}
		textMesh.text = text;
	}

	public string Text
	{
		get {
			return text; 
		}
		set {			
			text = value;
			Refresh();
		}
	}
	
	public TextMesh Mesh
	{
		get { return textMesh; }
	}
	
	public void Flip(string text)
	{
		newText = text;
		iTween.RotateTo(gameObject, iTween.Hash("x", (float) 90, "time" , 0.2f, "oncomplete" , "DidFlip", "oncompletetarget", gameObject));
	}
	
	void DidFlip()
	{
		Text = newText;
		newText = null;
		
		iTween.RotateTo(gameObject, iTween.Hash("x", (float) 0, "time" , 0.2f, "oncomplete" , "DidFlipBack", "oncompletetarget", gameObject));
	}
	
	void DidFlipBack()
	{
	}
}
