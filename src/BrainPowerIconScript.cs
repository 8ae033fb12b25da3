/*
 * Holds a fill-up icon reference; Refresh ignores its argument and does nothing.
 */
using UnityEngine;

public class BrainPowerIconScript : MonoBehaviour
{
	public FillupIconsScript fillupIcons;
	public void Refresh (bool visible)
	{
	}
}
