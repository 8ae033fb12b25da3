/*
 * A component whose public Flip method takes no arguments and changes nothing.
 */
using UnityEngine;

public class FlippableScript : MonoBehaviour
{
	public void Flip()
	{

	}
}
