/*
 * Tracks which tutorial phase is active, shows the matching chat or info panel or full-screen
 * overlay, and spawns flashing orb, square and hand pointers that guide each step. SetPhase is the
 * entry point: it stops the previous phase's pointers, swaps panels, then builds the new pointers,
 * while NextSubPhase adds pointers for a later step of the same phase. Per-type completion
 * counters live in completedTutorials, load from and save to PlayerPrefs, and are reached through
 * static methods that all go through the Default instance.
 */
using UnityEngine;


public class TutorialController : MonoBehaviour
{
	/// <summary>
	/// Scales the blocked-square counter's starting value: a reset stores -5*4 = -20, and a type
	/// with no saved key loads as -5*5 = -25.
	/// </summary>
	public const int TurnsBeforeRowWarning = 5;
	/// <summary>
	/// Passed as the second StartFlashing argument: 4 seconds for the first orb of a sequence, 2
	/// for later orbs, 1 for squares; the second sub-step of a phase passes 0f.
	/// </summary>
	private const float firstOrbDelay = 4f;
	private const float orbDelay = 2f;
	private const float squareDelay = 1f;

	public TutorialChatScript tutorialChat;
	public TutorialInfoScript tutorialInfo;
	public Transform tutorialInfoPointer;
	
	public GameObject tutorialOrbPrefab;
	/// <summary>
	/// Placement phases and SpecialBalls fill placementPointer, while the first sub-step of the
	/// Special select phases fills selectionPointer; RemoveOrbPointers clears both.
	/// </summary>
	private OrbPointerScript placementPointer;
	private OrbPointerScript selectionPointer;
	
	public GameObject tutorialSquarePrefab;
	private SquarePointerScript squarePointer;
	
	public GameObject tutorialHandPrefab;
	private HandPointerScript handPointer;
	
	public TextMesh tutorialOptionText;
	
	private TutorialPhase currentPhase;
	/// <summary>
	/// Only written when entering BlockedSquare or DefuseInfo, so RevertPhase returns to whatever
	/// phase was active before the latest of those two.
	/// </summary>
	private TutorialPhase prevPhase;
	
	public static TutorialController Default;
	private int subPhase = 0;
	
	/// <summary>
	/// One counter per TutorialTypes value, indexed by its int cast; Done treats any value above 0
	/// as completed.
	/// </summary>
	private int[] completedTutorials = new int[(int)TutorialTypes.TutorialTypesMax];

	
	/// <summary>
	/// Static members such as Done, SetTutorial and the load/save methods all reach the array
	/// through Default, so an instance must exist before any of them is called.
	/// </summary>
	public TutorialController() : base()
	{
		Default = this;
	}
	
	
	void Awake()
	{
		// Loading must come first, because CheckTutorialState reads TutorialComplete from the
		// loaded counters.
		LoadTutorialInfo();
		CheckTutorialState();
	}
	
	
	public TutorialPhase GetCurrentPhase()
	{
		return currentPhase;
	}
	
	
	/// <summary>
	/// The name passed to ObjectController.CallBack when BlockedSquare is entered.
	/// </summary>
	private void RevertPhase()
	{
		SetPhase(prevPhase);
	}
	
	
	public void SetPhase(TutorialPhase phase)
	{
		Debug.Log("TutorialController: SetPhase("+phase+")");
		// Every phase change restarts the sub-step count, so NextSubPhase always begins from the
		// first pointer layout.
		subPhase = 0;
		
		// Entering BlockedSquare remembers the interrupted phase and registers RevertPhase with
		// ObjectController, passing 5f; a repeat request while already blocked returns early, so
		// prevPhase keeps the earlier phase instead of becoming BlockedSquare.
		if(phase == TutorialPhase.BlockedSquare) {
			if(currentPhase == TutorialPhase.BlockedSquare)
				return;
			
			prevPhase = currentPhase;
			ObjectController.Default.CallBack(gameObject, "RevertPhase", 5f);
		}
		else if(phase == TutorialPhase.DefuseInfo) {
			// DefuseInfo also remembers the phase it interrupts, but registers no callback here.
			prevPhase = currentPhase;
		}
		
		
		// Runs before currentPhase changes, so the old phase's pointers are stopped before the new
		// phase creates its own.
		EndPhase(currentPhase);
		currentPhase = phase;
		
		
		// Message, explode and defuse phases hide both panels, ScrewInfo and BombInfo use the info
		// panel, and every other phase uses the chat panel; both panels receive the phase's int
		// value.
		if(phase==TutorialPhase.None ||
		   phase==TutorialPhase.TutorialMessage || phase==TutorialPhase.TutorialMidMessage || phase==TutorialPhase.TutorialEndMessage ||
		   phase==TutorialPhase.ExplodeOrbs || phase==TutorialPhase.DefuseTutorial || phase==TutorialPhase.DefuseInfo) {
			
			tutorialChat.Hide();
			tutorialInfo.Hide();
		}
		else if(phase==TutorialPhase.ScrewInfo || phase==TutorialPhase.BombInfo) {
			tutorialChat.Hide();
			tutorialInfo.Show((int) phase);
		}
		else {
			tutorialChat.Show((int) phase);
			tutorialInfo.Hide();
		}
		
		
		if(phase == TutorialPhase.TutorialMessage) {
			
			// Switch is used when another overlay style is already up; Show is used only when the
			// overlay is empty.
			if(OverlayScript.Default.GetStyle()!=OverlayStyle.None)
				OverlayScript.Default.Switch(OverlayStyle.TutorialIntro);
			else
				OverlayScript.Default.Show(OverlayStyle.TutorialIntro);
			
			// Tap slot 0 closes the message through TableScript; the intro alone adds slot 1,
			// which skips the tutorial through AppController.
			OverlayScript.Default.SetTapCallback(0, TableScript.Default.gameObject, "DidCloseTutorialMessage");
			OverlayScript.Default.SetTapCallback(1, AppController.Default.gameObject, "DidSkipTutorial");
		}
		else if(phase == TutorialPhase.TutorialMidMessage) {
			OverlayScript.Default.Show(OverlayStyle.TutorialMid);
			OverlayScript.Default.SetTapCallback(0, TableScript.Default.gameObject, "DidCloseTutorialMessage");
		}
		else if(phase == TutorialPhase.TutorialEndMessage) {
			OverlayScript.Default.Show(OverlayStyle.TutorialEnd);
			OverlayScript.Default.SetTapCallback(0, TableScript.Default.gameObject, "DidCloseTutorialMessage");
		}
		else {
			// These two phases need no pointers; any other phase without a case in
			// UpdateTutorialPointers also ends up with none.
			if(phase==TutorialPhase.None || phase==TutorialPhase.ExplodeOrbs)
				return;
			
			UpdateTutorialPointers(phase);
		}
	}

	
	private void ShowBoostTutorial()
	{
		AppController.Default.ShowGoBoostTutorial();
	}
	
	
	private void EndGoTutorial()
	{
		AppController.Default.EndGoTutorial();
	}
	
	
	/// <summary>
	/// Each case instantiates a highlight prefab plus a hand prefab and keeps their components in
	/// fields, so EndPhase can stop them later. The first StartFlashing argument differs per step,
	/// and the second is one of the delay constants.
	/// </summary>
	private void UpdateTutorialPointers(TutorialPhase phase)
	{
		switch(phase)
		{
		case TutorialPhase.PlaceFirstBall:
			GameObject first = Instantiate(tutorialOrbPrefab) as GameObject;
			placementPointer = first.GetComponent<OrbPointerScript>();
			placementPointer.StartFlashing(0, firstOrbDelay);
			
			GameObject hand = Instantiate(tutorialHandPrefab) as GameObject;
			handPointer = hand.GetComponent<HandPointerScript>();
			handPointer.StartFlashing(11, firstOrbDelay);
			break;
			
		case TutorialPhase.MoveFirstSquare:
			GameObject firstSquare = Instantiate(tutorialSquarePrefab) as GameObject;
			squarePointer = firstSquare.GetComponent<SquarePointerScript>();
			squarePointer.StartFlashing(0, squareDelay);
			
			GameObject firstHand = Instantiate(tutorialHandPrefab) as GameObject;
			handPointer = firstHand.GetComponent<HandPointerScript>();
			handPointer.StartFlashing(1, squareDelay);
			break;
			
		case TutorialPhase.PlaceSecondBall:
			GameObject second = Instantiate(tutorialOrbPrefab) as GameObject;
			placementPointer = second.GetComponent<OrbPointerScript>();
			placementPointer.StartFlashing(1, orbDelay);
			
			GameObject hand1 = Instantiate(tutorialHandPrefab) as GameObject;
			handPointer = hand1.GetComponent<HandPointerScript>();
			handPointer.StartFlashing(12, orbDelay);
			break;
			
		case TutorialPhase.MoveSecondSquare:
			GameObject secondSquare = Instantiate(tutorialSquarePrefab) as GameObject;
			squarePointer = secondSquare.GetComponent<SquarePointerScript>();
			squarePointer.StartFlashing(1, squareDelay);
			
			GameObject secondHand = Instantiate(tutorialHandPrefab) as GameObject;
			handPointer = secondHand.GetComponent<HandPointerScript>();
			handPointer.StartFlashing(2, squareDelay);
			break;
			
		case TutorialPhase.PlaceThirdBall:
			GameObject third = Instantiate(tutorialOrbPrefab) as GameObject;
			placementPointer = third.GetComponent<OrbPointerScript>();
			placementPointer.StartFlashing(2, orbDelay);
			
			GameObject hand2 = Instantiate(tutorialHandPrefab) as GameObject;
			handPointer = hand2.GetComponent<HandPointerScript>();
			handPointer.StartFlashing(13, orbDelay);
			break;
			
		case TutorialPhase.MoveThirdSquare:
			GameObject thirdSquare = Instantiate(tutorialSquarePrefab) as GameObject;
			squarePointer = thirdSquare.GetComponent<SquarePointerScript>();
			squarePointer.StartFlashing(2, squareDelay);
			
			GameObject thirdHand = Instantiate(tutorialHandPrefab) as GameObject;
			handPointer = thirdHand.GetComponent<HandPointerScript>();
			handPointer.StartFlashing(3, squareDelay);
			break;
		
		// Uses the same layout and delay as PlaceFirstBall.
		case TutorialPhase.SpecialBalls:
			GameObject orb1 = Instantiate(tutorialOrbPrefab) as GameObject;
			placementPointer = orb1.GetComponent<OrbPointerScript>();
			placementPointer.StartFlashing(0, firstOrbDelay);
			
			GameObject hand3 = Instantiate(tutorialHandPrefab) as GameObject;
			handPointer = hand3.GetComponent<HandPointerScript>();
			handPointer.StartFlashing(11, firstOrbDelay);
			break;
		
		case TutorialPhase.SpecialRotateBall:
			// Sub-step 0 points at the ball to select; after NextSubPhase, the next step points at
			// the destination square.
			if(subPhase == 0) {
				GameObject orb2 = Instantiate(tutorialOrbPrefab) as GameObject;
				selectionPointer = orb2.GetComponent<OrbPointerScript>();
				selectionPointer.StartFlashing(3, orbDelay);
				
				GameObject hand4 = Instantiate(tutorialHandPrefab) as GameObject;
				handPointer = hand4.GetComponent<HandPointerScript>();
				handPointer.StartFlashing(9, orbDelay);
			}
			else {
				GameObject square1 = Instantiate(tutorialSquarePrefab) as GameObject;
				squarePointer = square1.GetComponent<SquarePointerScript>();
				squarePointer.StartFlashing(4, 0f);
				
				// Stopped before handPointer is overwritten; otherwise the sub-step 0 hand would
				// lose its only reference, and EndPhase could no longer stop it. The selection
				// pointer from sub-step 0 stays active until RemoveOrbPointers or EndPhase.
				handPointer.Stop();
				GameObject hand5 = Instantiate(tutorialHandPrefab) as GameObject;
				handPointer = hand5.GetComponent<HandPointerScript>();
				handPointer.StartFlashing(4, 0f);
			}
			break;
			
		case TutorialPhase.SpecialChangeBall:
			// This phase, like SpecialChangeBall2, has only a sub-step 0 layout, so NextSubPhase
			// adds no pointers for it.
			if(subPhase == 0) {
				GameObject orb3 = Instantiate(tutorialOrbPrefab) as GameObject;
				selectionPointer = orb3.GetComponent<OrbPointerScript>();
				selectionPointer.StartFlashing(4, orbDelay);
				
				GameObject hand6 = Instantiate(tutorialHandPrefab) as GameObject;
				handPointer = hand6.GetComponent<HandPointerScript>();
				handPointer.StartFlashing(5, orbDelay);
			}
			break;
			
		case TutorialPhase.SpecialRotateBall2:
			if(subPhase == 0) {
				GameObject orb4 = Instantiate(tutorialOrbPrefab) as GameObject;
				selectionPointer = orb4.GetComponent<OrbPointerScript>();
				selectionPointer.StartFlashing(5, orbDelay);
				
				GameObject hand7 = Instantiate(tutorialHandPrefab) as GameObject;
				handPointer = hand7.GetComponent<HandPointerScript>();
				handPointer.StartFlashing(10, orbDelay);
			}
			else {
				GameObject square2 = Instantiate(tutorialSquarePrefab) as GameObject;
				squarePointer = square2.GetComponent<SquarePointerScript>();
				squarePointer.StartFlashing(5, 0f);
				
				handPointer.Stop();
				GameObject hand8 = Instantiate(tutorialHandPrefab) as GameObject;
				handPointer = hand8.GetComponent<HandPointerScript>();
				handPointer.StartFlashing(6, 0f);
			}
			break;
			
		case TutorialPhase.SpecialSquareSlide:
			GameObject square3 = Instantiate(tutorialSquarePrefab) as GameObject;
			squarePointer = square3.GetComponent<SquarePointerScript>();
			squarePointer.StartFlashing(3, squareDelay);
			
			GameObject hand9 = Instantiate(tutorialHandPrefab) as GameObject;
			handPointer = hand9.GetComponent<HandPointerScript>();
			handPointer.StartFlashing(7, squareDelay);
			break;
			
		case TutorialPhase.SpecialChangeBall2:
			if(subPhase == 0) {
				GameObject orb5 = Instantiate(tutorialOrbPrefab) as GameObject;
				selectionPointer = orb5.GetComponent<OrbPointerScript>();
				selectionPointer.StartFlashing(6, orbDelay);
				
				GameObject hand10 = Instantiate(tutorialHandPrefab) as GameObject;
				handPointer = hand10.GetComponent<HandPointerScript>();
				handPointer.StartFlashing(8, orbDelay);
			}
			break;
		}
	}
		
			
		
	/// <summary>
	/// Each field is stopped and set to null, so a second call finds nothing left and does not stop
	/// the same pointer twice.
	/// </summary>
	private void EndPhase(TutorialPhase phase)
	{
		RemoveOrbPointers();
		
		if(squarePointer != null) {
			squarePointer.Stop();
			squarePointer = null;
		}
		
		if(handPointer != null) {
			handPointer.Stop();
			handPointer = null;
		}
	}
	
	
	/// <summary>
	/// Public so callers can drop only the orb highlights, leaving the square and hand pointers
	/// running.
	/// </summary>
	public void RemoveOrbPointers()
	{
		if(placementPointer != null) {
			placementPointer.Stop();
			placementPointer = null;
		}
		
		if(selectionPointer != null) {
			selectionPointer.Stop();
			selectionPointer = null;
		}
	}


	/// <summary>
	/// Does not call EndPhase, so the pointers already shown stay up and UpdateTutorialPointers
	/// adds the next step's pointers on top.
	/// </summary>
	public void NextSubPhase()
	{
		Debug.Log("Tutorial Controller: Next SubPhase");
		subPhase++;
		UpdateTutorialPointers(currentPhase);
	}
	
	
	public static bool Done(TutorialTypes type)
	{
		return (Default.completedTutorials[(int)type] > 0);
	}
	
	
	/// <summary>
	/// Completing any type other than BlockedSquareTutorial stores 1. Each completion of
	/// BlockedSquareTutorial adds 1 instead: after a reset to -20, Done first returns true on the
	/// 21st completion, when the counter reaches 1. Every change is written to PlayerPrefs
	/// immediately.
	/// </summary>
	public static void SetTutorial(TutorialTypes type, bool completed)
	{
		if(completed) {
			if(type == TutorialTypes.BlockedSquareTutorial)
				Default.completedTutorials[(int)type] += 1;
			else
				Default.completedTutorials[(int)type] = 1;
		}
		else {
			if(type == TutorialTypes.BlockedSquareTutorial)
				Default.completedTutorials[(int)type] = -TutorialController.TurnsBeforeRowWarning*4;
			else
				Default.completedTutorials[(int)type] = 0;
		}
		
		SaveTutorialInfo(type);
	}
	
	/// <summary>
	/// Loops over every type from GameTutorial up to, but not including, TutorialTypesMax; each
	/// SetTutorial call saves its own key.
	/// </summary>
	public static void ResetAllTutorials(bool completed)
	{
		for(TutorialTypes i=TutorialTypes.GameTutorial; i<TutorialTypes.TutorialTypesMax; ++i) {
			SetTutorial(i, completed);
		}
	}
	
	
	private static int LoadTutorialInfo(TutorialTypes type)
	{
		// Keys are "tut" followed by the enum's int value, so a type with value 2 is stored under
		// "tut2".
		string name = "tut"+ (int)type;
		// A type with no saved key starts at 0, except BlockedSquareTutorial, which starts at -25.
		Default.completedTutorials[(int)type] = (PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name) : ((type == TutorialTypes.BlockedSquareTutorial) ? -TutorialController.TurnsBeforeRowWarning*5 : 0));
		return Default.completedTutorials[(int)type];
	}
	
	
	private static void SaveTutorialInfo(TutorialTypes type)
	{
		string name = "tut"+ (int)type;
		PlayerPrefs.SetInt(name, Default.completedTutorials[(int)type]);
	}
	
	
	public static void LoadTutorialInfo()
	{
		for(TutorialTypes i=TutorialTypes.GameTutorial; i<TutorialTypes.TutorialTypesMax; ++i)
			LoadTutorialInfo(i);
	}
	
	
	public static void SaveTutorialInfo()
	{
		for(TutorialTypes i=TutorialTypes.GameTutorial; i<TutorialTypes.TutorialTypesMax; ++i)
			SaveTutorialInfo(i);
	}
	
	
	/// <summary>
	/// Reading checks only GameTutorial. Setting the value resets every type to that state and
	/// refreshes the option label to match.
	/// </summary>
	public static bool TutorialComplete
	{
		get {
			return Done(TutorialTypes.GameTutorial);
		}
		set {
			ResetAllTutorials(value);
			CheckTutorialState();
		}
	}
	
	/// <summary>
	/// Unlike TutorialComplete, setting this changes only the boost counter and leaves the label as
	/// it is.
	/// </summary>
	public static bool BoostTutorialComplete
	{
		get {
			return Done(TutorialTypes.BoostTutorial);
		}
		set {
			SetTutorial(TutorialTypes.BoostTutorial, value);
		}
	}
	
	
	public static void CheckTutorialState()
	{		
		// Label 16 is shown once the game tutorial is done, label 15 before that, both from the
		// ButtonLabels set.
		Default.tutorialOptionText.text = LanguageScript.GetText(LanguageScript.StringType.ButtonLabels, (TutorialComplete ? 16 : 15));
	}

}
