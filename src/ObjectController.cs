using UnityEngine;
using System.Collections;

/// <summary>
/// Delayed calls by name: after delay seconds of game time the method is called on the target as
/// SendMessage does. The waits run on this object, not on the target; a target destroyed meanwhile
/// is skipped.
/// </summary>
public class ObjectController : MonoBehaviour
{
	public static ObjectController Default;

	public ObjectController() : base()
	{ Default = this; }

	public void CallBack(GameObject target, string method, float delay)
	{
		StartCoroutine(DelayedCall(target, method, null, false, delay));
	}

	public void CallBack(GameObject target, string method, object param, float delay)
	{
		StartCoroutine(DelayedCall(target, method, param, true, delay));
	}

	private IEnumerator DelayedCall(GameObject target, string method, object param, bool withParam, float delay)
	{
		yield return new WaitForSeconds(delay);

		if (target == null)
			yield break;

		if (withParam)
			target.SendMessage(method, param);
		else
			target.SendMessage(method);
	}
}
