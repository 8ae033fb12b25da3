/*
 * Shows an integer level in a TextMesh.
 */
using UnityEngine;

public class CounterBoxScript : MonoBehaviour
{
	public Transform box;
	public TextMesh counter;

	int level = 0;

	public int Level { get { return level; } set { SetLevel (value); } }

	/// <summary>
	/// Returns -1 and leaves the text alone when the level is unchanged, otherwise 0.
	/// </summary>
	public int SetLevel (int level)
	{
		if (level == this.level) {
			return -1;
		} else {
			this.level = level;
			counter.text = this.level.ToString ();
			return 0;
		}
	}
}
