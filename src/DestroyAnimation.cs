/*
 * Destroys its own game object when DestroyObject is invoked by name.
 */
using UnityEngine;

public class DestroyAnimation : MonoBehaviour {
	
	void DestroyObject () {
		Destroy(gameObject);
	}
}
