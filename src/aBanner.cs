/*
 * Tags a GameObject with one public index.
 */
using UnityEngine;

public class aBanner : MonoBehaviour
{
	public int index;
}
