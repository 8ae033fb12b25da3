using UnityEngine;

/// <summary>
/// The map of the 250 "Go" levels, a path of slots (MissionSlotScript) that waves left and right
/// on its way up. A tapped slot opens its level's info panel.
/// </summary>
public class WavyScrollScript : MonoBehaviour
{
	public static WavyScrollScript main;

	/// <summary>
	/// The heading from slot k-1 to slot k, in 15° steps: 0 is up, 6 is right, -6 is left. The
	/// path sways 45° to either side every ten slots.
	/// </summary>
	public static float[] slotAngle = MakeSlotAngles();

	// The slots pulse one after the other, five rounds 10 s apart (MissionSlotScript.Update), then
	// rest until the cycle starts again.
	const float dotEffectCycle = 100f;

	public float slotDistance = 2f;
	public MissionInfoScript missionInfo;

	private float dotEffectTimer;

	public WavyScrollScript()
	{
		main = this;
	}

	static float[] MakeSlotAngles()
	{
		float[] angles = new float[GoMission.levelCount];
		for(int i=0; i<angles.Length; i++)
			angles[i] = (float)System.Math.Round(3.0 * System.Math.Sin(i * System.Math.PI / 5.0));
		return angles;
	}

	/// <summary>
	/// Seconds into the slots' pulse cycle.
	/// </summary>
	public float DotEffectTimer
	{
		get { return dotEffectTimer; }
	}

	void Update()
	{
		dotEffectTimer = (dotEffectTimer + Time.deltaTime) % dotEffectCycle;
	}

	public void DidTapSlot(int index)
	{
		missionInfo.SetLevel(index);
		missionInfo.Show();
	}
}
