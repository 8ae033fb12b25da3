using UnityEngine;
using calvovo.UI;

/// <summary>
/// The scene parts of the app's panels (MissionScroll, DailyBonusMenuScript, MenuBubbles), as
/// the Unity editor's scene held them; AppScene places them.
/// </summary>
public static class AppPanels {
	// the ten boosts by id, as their sprites are named
	static readonly string[] boostArt = {
		"unscrew", "super_finish", "bomb_defuse", "rewind", "super_start",
		"extra_score", "extra_balls", "multiplier_maximiser", "multiplier_cooldown", "x6_multiplier"
	};

	// The missions panel, for the missions menu (menus[6], which stays active): three missions
	// with a dot and a progress line each, the tier, and the buttons 26 (quit), 27 (back) and
	// 28 (continue) calling buttonDelegate (AppController). The panel starts hidden.
	public static MissionScroll MissionScroll(GameObject parent, Component buttonDelegate) {
		GameObject go = Kit.Object("MissionScroll", parent, 0f, 0f);
		MissionScroll scroll = go.AddComponent<MissionScroll>();
		GameObject panel = Kit.Object("MissionsPanel", go, 0f, 0f);
		SetZ(panel, -1f);
		Kit.Sprite(panel, "missions_panel", 9.6f, 13f);
		scroll.panel = panel;
		scroll.tierLabel = Kit.Text("MissionsTier", panel, 0f, 5f, "");

		scroll.missionLabels = new TextMesh[3];
		scroll.progressLabels = new TextMesh[3];
		scroll.missionDots = new SpriteRenderer[3];
		scroll.dotOff = EngineHost.BlankSprite("mission_dot_off", 0.6f, 0.6f);
		scroll.dotOn = EngineHost.BlankSprite("mission_dot_on", 0.6f, 0.6f);
		for(int i = 0; i < 3; i++) {
			float y = 2.5f - i * 2.5f;
			scroll.missionDots[i] = Kit.Sprite(Kit.Object("Mission" + (i + 1) + "Dot", panel, -3.8f, y), "mission_dot_off", 0.6f, 0.6f);
			scroll.missionLabels[i] = Kit.Text("Mission" + (i + 1), panel, 0.4f, y + 0.3f, "");
			scroll.progressLabels[i] = Kit.Text("Mission" + (i + 1) + "Progress", panel, 0.4f, y - 0.7f, "");
		}

		scroll.quitButton = Kit.Button("MissionsQuit", panel, -2.4f, -5.3f, 26, buttonDelegate, 3.4f, 1.2f, "button_quit_game");
		scroll.quitLabel = Kit.Text("MissionsQuitLabel", scroll.quitButton.gameObject, 0f, 0f, "");
		scroll.backButton = Kit.Button("MissionsBack", panel, 2.4f, -5.3f, 27, buttonDelegate, 3.4f, 1.2f, "button_back");
		scroll.backLabel = Kit.Text("MissionsBackLabel", scroll.backButton.gameObject, 0f, 0f, "");
		scroll.continueButton = Kit.Button("MissionsContinue", panel, 0f, -5.3f, 28, buttonDelegate, 3.4f, 1.2f, "button_continue");
		scroll.continueLabel = Kit.Text("MissionsContinueLabel", scroll.continueButton.gameObject, 0f, 0f, "");
		panel.SetActive(false);
		return scroll;
	}

	// The daily bonus, for the overlay: overlay.bonusMenu and extraObjects[3]. Its button (index 1)
	// claims the bonus. Starts inactive, in front of the overlay's collider.
	public static DailyBonusMenuScript DailyBonusMenu(GameObject overlay) {
		GameObject go = Kit.Object("DailyBonusMenu", overlay, 0f, 0f);
		SetZ(go, -0.1f);
		DailyBonusMenuScript bonus = go.AddComponent<DailyBonusMenuScript>();
		bonus.dayLabel = Kit.Text("BonusDays", go, 0f, 2.6f, "");
		bonus.boostSprites = new Sprite[10];
		for(int i = 0; i < 10; i++)
			bonus.boostSprites[i] = EngineHost.BlankSprite("boost_" + boostArt[i], 1.8f, 1.8f);
		bonus.boostIcon = Kit.Sprite(Kit.Object("BonusBoost", go, 0f, 0.6f), "boost_" + boostArt[0], 1.8f, 1.8f);
		bonus.boostLabel = Kit.Text("BonusBoostName", go, 0f, -1.2f, "");
		bonus.claimButton = Kit.Button("ClaimBonus", go, 0f, -4f, 1, bonus, 3.4f, 1.2f, "button_claim");
		bonus.claimLabel = Kit.Text("ClaimBonusLabel", bonus.claimButton.gameObject, 0f, 0f, "");
		go.SetActive(false);
		return bonus;
	}

	// The menus' background bubbles, for a place behind the menus.
	public static MenuBubbles MenuBubbles(GameObject parent) {
		GameObject go = Kit.Object("MenuBubbles", parent, 0f, 0f);
		MenuBubbles bubbles = go.AddComponent<MenuBubbles>();
		float[][] places = { new float[] { -3f, 5f, 3f }, new float[] { 3.2f, 2.5f, 2.2f }, new float[] { -2.6f, -1f, 2.6f },
			new float[] { 2.8f, -4f, 3.2f }, new float[] { -3.4f, -6f, 2f } };
		bubbles.bubbles = new Transform[places.Length];
		for(int i = 0; i < places.Length; i++) {
			GameObject bubble = Kit.Object("MenuBubble" + (i + 1), go, places[i][0], places[i][1]);
			Kit.Sprite(bubble, "menu_bubble", places[i][2], places[i][2]);
			bubbles.bubbles[i] = bubble.transform;
		}
		return bubbles;
	}

	static void SetZ(GameObject go, float z) {
		Vector3 p = go.transform.localPosition;
		go.transform.localPosition = new Vector3(p.x, p.y, z);
	}
}
