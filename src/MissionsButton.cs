/*
 * Spins its object about the negative z axis at 10 degrees per second.
 */
using UnityEngine;

public class MissionsButton : MonoBehaviour {
	void Update () {
		transform.Rotate(Vector3.back * Time.deltaTime * 10f);
	}
}
