using UnityEngine;
using System.Collections.Generic;

namespace calvovo.UI
{
	/// <summary>
	/// The missions panel: the three current missions with their progress. It slides in from the
	/// right over the boost menu (mode 0), the paused table (mode 1) or the finished game (mode 2).
	/// Its buttons call AppController: 26 quits the paused game, 27 goes back (modes 0 and 1), 28
	/// continues to the end screen (mode 2). They take taps once AppController lets the missions
	/// menu take input, after the slide.
	/// </summary>
	public class MissionScroll : MonoBehaviour
	{
		// Missions per tier, as ClassicEndScript's level icons count them.
		const int TierSize = 18;
		const float slideDistance = 14f;

		public GameObject panel;
		public TextMesh tierLabel;
		public TextMesh[] missionLabels;
		public TextMesh[] progressLabels;
		public SpriteRenderer[] missionDots;
		public Sprite dotOff, dotOn;

		public aButton2 quitButton;
		public aButton2 backButton;
		public aButton2 continueButton;
		public TextMesh quitLabel, backLabel, continueLabel;

		private bool isShowing;
		private List<int> completedMissions = new List<int>();

		public void Show(int mode)
		{
			isShowing = true;
			panel.SetActive(true);
			Refresh();
			
			quitButton.gameObject.SetActive(mode == 1);
			backButton.gameObject.SetActive(mode != 2);
			continueButton.gameObject.SetActive(mode == 2);
			quitButton.allowInput = false;
			backButton.allowInput = false;
			continueButton.allowInput = false;
			quitLabel.text = LanguageScript.GetText(LanguageScript.StringType.OverlayTitles, (int)OverlayStyle.QuitGame);
			backLabel.text = LanguageScript.GetText(LanguageScript.StringType.ButtonLabels, 3);
			continueLabel.text = LanguageScript.GetText(LanguageScript.StringType.ButtonLabels, 2);
			
			panel.transform.position = new Vector3(slideDistance, 0f, panel.transform.position.z);
			iTween.MoveTo(panel, new Vector3(0f, 0f, panel.transform.position.z), 1f);
			
			if(completedMissions.Count > 0)
				ObjectController.Default.CallBack(gameObject, "ShowCompleted", 1f);
		}

		/// <summary>
		/// Once hidden, a group that has just advanced is no longer shown as the current one.
		/// </summary>
		public void Hide()
		{
			isShowing = false;
			iTween.MoveTo(panel, new Vector3(slideDistance, 0f, panel.transform.position.z), 1f);
			ObjectController.Default.CallBack(gameObject, "DidHide", 1f);
			
			completedMissions.Clear();
			AccStatus status = AccSession.CurrentStatus;
			if(status.levelGroup < Missions.info.Length / Missions.perLevel)
				status.justAdvanced = false;
		}

		/// <summary>
		/// A mission completed in this game; the panel marks it with an explosion when shown.
		/// </summary>
		public void AddCompletedMission(int mission)
		{
			completedMissions.Add(mission);
		}

		private void DidHide()
		{
			// A Show during the slide out keeps the panel.
			if(!isShowing)
				panel.SetActive(false);
		}

		/// <summary>
		/// Right after a group is done its three missions still show, all completed; past the last
		/// group the header says all is done.
		/// </summary>
		private void Refresh()
		{
			AccStatus status = AccSession.CurrentStatus;
			int group = status.justAdvanced ? status.levelGroup - 1 : status.levelGroup;
			
			if(status.levelGroup >= Missions.info.Length / Missions.perLevel)
				tierLabel.text = LanguageScript.GetText(LanguageScript.StringType.MenuLabels, 11);
			else
				tierLabel.text = LanguageScript.GetText(LanguageScript.StringType.MenuLabels, 10).Replace("1", (status.Levels / TierSize + 1).ToString());
			
			for(int i=0; i<Missions.perLevel; i++) {
				int mission = group * Missions.perLevel + i;
				int goal = Missions.info[mission].goal;
				bool done = status.justAdvanced || status.MissionCompleted(i);
				
				missionLabels[i].text = LanguageScript.GetText(LanguageScript.StringType.MissionMessages, mission);
				if(done)
					progressLabels[i].text = LanguageScript.GetText(LanguageScript.StringType.MenuLabels, 12);
				else
					progressLabels[i].text = goal > 1 ? status.missionStatus[i] + "/" + goal : string.Empty;
				missionDots[i].sprite = done ? dotOn : dotOff;
			}
		}

		private void ShowCompleted()
		{
			if(!isShowing)
				return;
			
			AccStatus status = AccSession.CurrentStatus;
			int group = status.justAdvanced ? status.levelGroup - 1 : status.levelGroup;
			for(int i=0; i<Missions.perLevel; i++) {
				if(completedMissions.Contains(group * Missions.perLevel + i)) {
					EffectController.Default.CreateEffect(EffectController.EffectTypes.Explosion, missionDots[i].transform.position + Vector3.back * 0.1f);
					SoundController.Default.PlayClip(SoundController.Default.fillupExplosion);
				}
			}
		}
	}
}
