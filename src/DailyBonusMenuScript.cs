using UnityEngine;

/// <summary>
/// The daily bonus in the overlay: each day count played in a row brings its boost (boost i from
/// i days on), which the player claims once. The claimed boost is selected by BoostController
/// when the boost menu next shows. Claiming, or going on once it is claimed, leads on to
/// AppController.TapBonusContinue.
/// </summary>
public class DailyBonusMenuScript : MonoBehaviour, aButtonDelegate
{
	static readonly string keyDailyStatus = "dly";

	/// <summary>
	/// The boost claimed and not yet selected; -1 for none.
	/// </summary>
	public static int claimedBoost = -1;

	public TextMesh dayLabel;
	public SpriteRenderer boostIcon;
	public Sprite[] boostSprites;
	public TextMesh boostLabel;
	public aButton2 claimButton;
	public TextMesh claimLabel;

	private int days;
	private int boost;
	private bool claimable;

	/// <summary>
	/// The day count whose bonus was claimed, kept for the next start; -1 before the first claim.
	/// </summary>
	public static int DailyStatus
	{
		get { return PlayerPrefs.GetInt(keyDailyStatus, -1); }
		set { PlayerPrefs.SetInt(keyDailyStatus, value); }
	}

	public void SetState(int days)
	{
		this.days = days;
		boost = Mathf.Min(days, boostSprites.Length - 1);
		claimable = days != DailyStatus;
		
		// "1 day", "2 days": the days played in a row, today included.
		if(days == 0)
			dayLabel.text = LanguageScript.GetText(LanguageScript.StringType.MenuLabels, 6);
		else
			dayLabel.text = LanguageScript.GetText(LanguageScript.StringType.MenuLabels, 7).Replace("2", (days + 1).ToString());
		
		boostIcon.sprite = boostSprites[boost];
		boostLabel.text = LanguageScript.GetText(LanguageScript.StringType.Boosts, boost).Replace("<f1>", string.Empty).Replace("<f2>", string.Empty);
		claimLabel.text = LanguageScript.GetText(LanguageScript.StringType.MenuLabels, claimable ? 4 : 5);
		claimButton.allowInput = true;
	}

	public void DidPressButton(int index)
	{
	}

	public void DidReleaseButton(int index)
	{
		// One tap only: the overlay takes a while to close.
		claimButton.allowInput = false;
		if(claimable) {
			claimedBoost = boost;
			DailyStatus = days;
		}
		AppController.Default.TapBonusContinue();
	}
}
