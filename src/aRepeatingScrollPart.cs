using UnityEngine;

/// <summary>
/// A page of a repeating scroll, refilled for the page index it is shown at.
/// </summary>
public abstract class aRepeatingScrollPart : MonoBehaviour
{
	public abstract void IsBeingShown(int index, bool refresh);
}
