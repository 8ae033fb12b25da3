using UnityEngine;

/// <summary>
/// The mission tiers in the mission overlays: one icon per tier of 18 missions, the done ones
/// opaque, and the share of the current tier that is done.
/// </summary>
public class MissionTreeScript : MonoBehaviour
{
	// Missions per tier, as ClassicEndScript's level icons count them.
	const int TierSize = 18;

	public SpriteRenderer[] tierIcons;
	public TextMesh tierStatus;

	private int levels;

	public void SetLevel(int levels)
	{
		this.levels = levels;
	}

	/// <summary>
	/// The icons light up one after the other, 0.2 s apart, up to the current tier.
	/// </summary>
	public void Run()
	{
		int tier = levels / TierSize;
		for(int i=0; i<tierIcons.Length; i++) {
			tierIcons[i].color = new Color(1f, 1f, 1f, 0.5f);
			if(i < tier)
				ObjectController.Default.CallBack(gameObject, "LightTier", i, 0.2f * (i + 1));
		}
		
		tierStatus.gameObject.SetActive(tier < tierIcons.Length);
		if(tier < tierIcons.Length) {
			tierStatus.transform.position = tierIcons[tier].transform.position + Vector3.up * 0.95f;
			tierStatus.text = (levels % TierSize * 100 / TierSize) + "%";
		}
	}

	private void LightTier(int index)
	{
		tierIcons[index].color = new Color(1f, 1f, 1f, 1f);
	}
}
