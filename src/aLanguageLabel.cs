/*
 * Sets a TextMesh from LanguageScript using a string type and label index, both set in the
 * Inspector.
 */
using UnityEngine;

public class aLanguageLabel : MonoBehaviour
{
	private TextMesh label;
	public int labelIndex;
	public LanguageScript.StringType stringType = LanguageScript.StringType.MenuLabels;
	
	
	void Awake() 
	{
		label = GetComponent(typeof(TextMesh)) as TextMesh;
		
		if(label==null) {
			Debug.LogWarning(gameObject.name+": aLanguageLabel - no TextMesh available");
		}
		else {
			// Awake also passes this component to GetText, while DidUpdateLanguage only re-reads
			// the text.
			label.text = LanguageScript.GetText(this, stringType, labelIndex);
		}
	}
	
		
	
	public void DidUpdateLanguage()
	{
		// Stays silent when Awake found no TextMesh.
		if(label != null)
		{
			label.text = LanguageScript.GetText(stringType, labelIndex);
		}
	}
}
