/*
 * Drives the board view of a game played on a 4x4 grid that holds twelve movable squares. Touches
 * become calls on a BlastBall.GameSession, and the session's queued events become effects, sounds
 * and score bubbles. Awake builds the square views and the current orb, and Init creates the
 * session. Show and Reset start a round, and ShowTable reveals it. Each frame Update advances the
 * session, drains its events, refreshes timer and score, then runs UpdateInput, a state machine
 * keyed on TablePhase. SetPhase is the single place where phase entry and exit effects happen.
 * Delayed steps are invoked by method name through ObjectController.CallBack and iTween, so those
 * names must stay in step with the strings.
 */
using UnityEngine;

/// <summary>
/// Implements aButtonDelegate so the on-screen buttons report press and release by index: 1 to 6
/// are boost slots, 7 and 8 pause, 9 dismisses an info message.
/// </summary>
public class TableScript : MonoBehaviour, aButtonDelegate {
    /// <summary>
    /// Points at the most recently constructed instance, because the constructor assigns it rather
    /// than Awake.
    /// </summary>
    static public TableScript Default = null;

    public TableScript() {
        Default = this;
    }

    void OnGUI() {

    }    

    /// <summary>
    /// Clears the turns label and its animation and sets the timer bar's maximum back to 1.
    /// </summary>
    public void Restart() {
        animateTurnsLeft = false;
        turnsAnimAmount = 0f;
        turnsLabel.text = string.Empty;
        timerBar.MaxTimer = 1f;
    }

    /// <summary>
    /// View-level state that UpdateInput switches on. SetPhase has entry effects for only some of
    /// these values; the rest only trigger EndPhase for the phase being left.
    /// </summary>
    public enum TablePhase {
        NoPhase,
        OrbPick,
        OrbMove,
        SquareSelect,
        SquareMove,
        SquareSlide,
        RotationSelect,
        RotationStart,
        RotationPerform,
        OrbChangeSelect,
        OrbUnscrewSelect,
        OrbDefuseSelect,
        WaitPhase,
        EndPhase
    }
        
    /// <summary>
    /// Sentinel returned by the hit tests when nothing is hit. The extended square test yields
    /// indices from -5 to 19, so -100 cannot collide with a real result.
    /// </summary>
    private const int noOrbTouched = -100;
    /// <summary>
    /// Duration of each half of the score-label flip, and the delay before squares shake on an
    /// electric uber effect.
    /// </summary>
    private const float flipDuration = 0.4f;
    /// <summary>
    /// How long the combo text stays visible between the two flips.
    /// </summary>
    private const float comboWaitDuration = 1.5f;

    /// <summary>
    /// Update raises turnsAnimAmount by 0.01 per frame while this is set, stopping once the amount
    /// passes 1, so the rate depends on frame rate.
    /// </summary>
    static public bool animateTurnsLeft = false;
    float turnsAnimAmount = 0;

    public GameObject orbPrefab;
    public GameObject squarePrefab;
    public GameObject scoreBubble;
    public GameObject flyingMultiplier;
    public aSpritePack multiplierMenu;
    
    public ScoreScript scoreScript;
    public ClassicEndScript endScript;
    public BackgroundScript backgroundScript;
    
    public aMenu[] interfaces;
    public aMenu table;
    
    public aFlashEffect orbSlotEffect;
    public Transform orbSlotSquare;
    
    public BoardBoostScript[] selectedBoosts;
    public TimeBarScript timerBar;

    public TextMesh turnsLabel;
    
    public AudioClip orbExplodeA;
    public AudioClip orbPickA;
    public AudioClip orbPutA;
    
    public AudioClip orbUseSpecialA;
    public AudioClip orbChangeA;
    
    public AudioClip squareRotateA;
    public AudioClip squareSlideA;
    
    public AudioClip bombExplodeA;
    public AudioClip rewindA;
    public AudioClip unscrewA;
    public AudioClip defuseA;
    
    public AudioClip negativeA;
    public AudioClip electricSurgeA;
    
    public AudioClip uberSoundA;
    
    public AudioClip multiplierUpA;
    public AudioClip multiplierDownA;
    
    public AudioClip gameOverSound;
    
    public aSoundController orbHoldSound;
    public aSoundController powerSquareSound;
    public aSoundController endingSound;
    
    public aSoundController clockTick;
    
    public GameObject circleEffect;
    
    public FillupIconsScript missionFillup;

    /// <summary>
    /// Four per-row values plus one per-orb value, loaded from PlayerPrefs by LoadDebugInfo. The
    /// array is allocated in Reset before it is filled.
    /// </summary>
    float[] timeBonusPerRow;
   
    float timeBonusPerOrb;

    public BlastBall.GameSession game;
    
    /// <summary>
    /// Written only at the very end of SetPhase, so code inside SetPhase still sees the phase being
    /// left.
    /// </summary>
    TablePhase currentPhase = TablePhase.NoPhase;
    
    /// <summary>
    /// Twelve views created once in Awake. Slot i is bound to the session square with id i. Grid
    /// positions (line*4+column, 0..15) must be converted through game.GetSquareId before indexing
    /// this array.
    /// </summary>
    SquareScript[] squares;
    
    OrbScript currentOrb;

    public bool isPaused;
    
    /// <summary>
    /// World touch point where the rotation drag started. The current angle is measured against it
    /// around the square's center.
    /// </summary>
    Vector3 rotationPos;

    /// <summary>
    /// Session id of the square being dragged, while selectedPos holds its grid cell.
    /// </summary>
    int selectedSquare;
    BlastBall.Position selectedPos;
    /// <summary>
    /// Last target cell for which a push was accepted, or null. A release or an off-board drag
    /// commits to it when the current target is not valid. It is cleared on each new tap down in
    /// SquareSelect.
    /// </summary>
    BlastBall.Position validSlidePos;
    int rotatingSquare;
    BlastBall.Direction lastMoveDirection = BlastBall.Direction.None;

    /// <summary>
    /// Finger position at tap down, and its offset from the square's center. The offset is
    /// subtracted while dragging so the square stays under the point where it was grabbed.
    /// </summary>
    Vector3 squareTapPos;
    Vector3 squareTapOffset;

    static public Vector3 TopLeftSquare = new Vector3(-3.6f, 3.8f, 0f);
    static public float SquareSize = 2.4f;

    public aSpritePack[] boostCounters;

    /// <summary>
    /// Local copy of the session multiplier. The multiplier menu shows sprite index
    /// currentMultiplier-1.
    /// </summary>
    int currentMultiplier = 0;
    
    public ParticleSystem orbParticles;
    public Material yellow_material;
    public Material purple_material;

    /// <summary>
    /// Six boost types in BlastBall.BoostType numbering. Reset stores each input value minus one,
    /// so an input of 0 becomes -1 (empty slot). A null input gives -2 in every slot.
    /// </summary>
    int[] currentBoosts;
      
    /// <summary>
    /// Keeps the active boost icon blinking during unscrew or defuse selection. EndPhase clears it
    /// when either phase is left, and that ends the BlinkOn/BlinkOff chain.
    /// </summary>
    bool shouldBlinkBoost = false;
    /// <summary>
    /// Remaining charges of the unscrew and defuse boosts, set to 2 by SetBoosts and counted down
    /// in DidReleaseBoost.
    /// </summary>
    int unscrewsLeft;
    int defusesLeft;
	
	/// <summary>
	/// Set by a touch that begins inside the unscrew or defuse phase, and cleared when either phase
	/// is entered. A tap up counts only if its touch started after the phase began.
	/// </summary>
	bool selectingOrb = false;
    
    public bool hasScrews;
    
    /// <summary>
    /// Record which special orbs the second tutorial has had tapped. CheckTutorial2Phase reads them
    /// to pick the next step.
    /// </summary>
    bool didTapFirstBlackSpecial = false;
    bool didTapFirstWhiteSpecial = false;
    bool didTapSecondBlackSpecial = false;
    bool didTapSecondWhiteSpecial = false;

    /// <summary>
    /// tutorialMode is derived from the game mode in Show. firstGame is set after the tutorial end
    /// message and cleared once FinishGame has reported the result.
    /// </summary>
    bool tutorialMode = false;
    bool firstGame = false;
    
    /// <summary>
    /// Make sure each row-count hint of the first tutorial is shown once per round.
    /// </summary>
    bool firstRow = false;
    bool secondRow = false;
    bool thirdRow = false;
    
    /// <summary>
    /// Counted up on each SquareSlide entry in tutorial mode and reset at the start of turn 3.
    /// Above 5 it switches the hints to their "more rows" variants.
    /// </summary>
    int turnsSinceLastRow = 0;

    public SpriteRenderer rewindFlash;
    
    public aButton2 infoButton;
    
    public GameObject scoreMenu;
    
    /// <summary>
    /// Builds the views once: twelve hidden squares parented to the table, and one orb placed 0.1
    /// toward -z in front of the orb slot. Init runs last because it needs both.
    /// </summary>
    void Awake() {
        calvovo.Tool.Log("TableScript.Awake()");

        squares = new SquareScript[12];
        
        for(int i = 0; i < squares.Length; i++) {
            GameObject square = (GameObject)Instantiate(squarePrefab);
            square.transform.parent = table.transform;
            square.transform.localPosition = Vector3.zero;

            // The component is looked up by name, so the prefab must carry a component called
            // SquareScript.
            squares[i] = (SquareScript) square.GetComponent("SquareScript");
            squares[i].gameObject.SetActive(false);
        }
        
        GameObject orb = (GameObject)Instantiate(orbPrefab);
        currentOrb = orb.GetComponent<OrbScript>();
        currentOrb.transform.parent = interfaces[0].transform;
        currentOrb.transform.position = orbSlotEffect.transform.position + Vector3.back * 0.1f;
        currentOrb.gameObject.SetActive(false);

        // Parenting the particles to the orb makes them follow it while it is dragged. SetPhase
        // detaches and reattaches them as the orb is hidden and shown.
        orbParticles.transform.parent = currentOrb.transform;
        orbParticles.transform.localPosition = Vector3.zero + Vector3.back * 0.2f;
        orbParticles.Stop();

        Init();
    }
    
    /// <summary>
    /// Replaces the session and rebinds every square view to the session square with the same
    /// index, then binds the orb view to the session's current orb.
    /// </summary>
    public void Init() {
        game = new BlastBall.GameSession();
        
        for(int i = 0; i < 12; i++) {
            squares[i].Init(this, game.GetSquare(i));
        }

        currentOrb.InitCurrent(game.currentOrb);
    }
    
    /// <summary>
    /// Exposes the view phase. CheckTutorial1Phase reads it to choose between place-ball and
    /// move-square hints.
    /// </summary>
    public TablePhase Phase {
        get {
            return currentPhase;
        }
    }

    /// <summary>
    /// Pop pitches start at 1 and rise by 0.03 per pop. Update puts them back to 1 once two seconds
    /// have been accumulated while raised; the timer is not restarted by later pops.
    /// </summary>
    private float popOrbPitch = 0f;
    private float orbPitchTimer = 0f;
    public AudioClip popOrbSound;

    private float popSquarePitch = 0f;
    private float squarePitchTimer = 0f;
    public AudioClip popSquareSound;
    public aButton2 pauseButton;
    public aButton2 quitButton;

    /// <summary>
    /// combo holds the shown combo count. comboPhase drives the label: 1 flips it edge-on, 2 flips
    /// it back, 3 holds the text, and 0 is idle.
    /// </summary>
    int combo = 0;
    float comboTimer = 0f;
    int comboPhase = 0;
    public TextMesh scoreLabel;
    
    /// <summary>
    /// Prepares a round: it loads the tuning values, rebuilds the boost slots, resets the session,
    /// score, squares and end screen, and starts the table reveal. Input stays off in WaitPhase
    /// until ShowCurrentOrb enters OrbPick.
    /// </summary>
    public void Reset(BlastBall.GameMode gameMode, int[] boosts) {
        timeBonusPerRow = new float[4];

        LoadDebugInfo();
        
        missionFillup.SetByte(AppController.Default.CurrentMissionByte(), false);

        orbSlotSquare.gameObject.SetActive(false);

        currentBoosts = new int[6];
        for (int i = 0; i < 6; i++) {
            // A non-null boosts array must have at least six entries.
            currentBoosts[i] = (boosts != null) ? boosts[i] - 1 : -2;
        }

        // Must come before the multiplier is read and before SetBoosts, since both depend on the
        // freshly reset session.
        game.Reset(gameMode, currentBoosts, AppController.Default);

        scoreScript.Reset(0, !tutorialMode, string.Empty, string.Empty);

        // ShowTable deactivates these again right away and reveals them one at a time.
        for(int i = 0; i < 12; i++) {
            squares[i].Reset();
            squares[i].Activate();
        }

        SetBoosts(currentBoosts);

        ShowTable();
        interfaces[0].Show();

        isPaused = false;

        currentMultiplier = game.Multiplier;
        multiplierMenu.SetSprite(currentMultiplier - 1);

        didTapFirstBlackSpecial = false;
        didTapFirstWhiteSpecial = false;
        didTapSecondBlackSpecial = false;
        didTapSecondWhiteSpecial = false;
        
        // WaitPhase has no entry case in SetPhase; only the exit handling of the previous phase
        // runs.
        SetPhase(TablePhase.WaitPhase);
        firstRow = secondRow = thirdRow = false;

        shouldBlinkBoost = false;

        endingSound.maxVolume = 0f;

        popOrbPitch = 1;
        popSquarePitch = 1;
        
        lastBannerUpdate = 0;
        
        endScript.ResetLevel();
        
        timerBar.MaxTimer = 1f;
        
        ballsPlaced = 0;
        rowsMade = 0;
    }

   /// <summary>
   /// Fades the full-screen flash in over 0.5 s from alpha 0. iTween then calls StopRewindingGame
   /// by name on this object, so the rewind happens while the screen is covered.
   /// </summary>
   void StartRewindingGame() {
        rewindFlash.gameObject.SetActive(true);

        iTween.FadeUpdate(rewindFlash.gameObject, 0f, 0f);

        iTween.FadeTo(rewindFlash.gameObject, 
                       iTween.Hash("alpha", 1f,
                                   "time", 0.5f,
                                   "onComplete", "StopRewindingGame",
                                   "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Performs the rewind under the covered screen, then fades back out. DidStopRewindingGame
    /// disables the flash when the fade ends.
    /// </summary>
    void StopRewindingGame() {
        RewindGame(false);
        
        iTween.FadeTo(rewindFlash.gameObject, 
                      iTween.Hash("alpha", 0f,
                                  "time", 0.5f,
                                  "onComplete", "DidStopRewindingGame",
                                  "onCompleteTarget", gameObject));        
    }

    void DidStopRewindingGame() {
        rewindFlash.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Undoes on the session, then maps the session phase to the view: PlaceOrb goes to OrbPick,
    /// and any other phase to SquareSelect.
    /// </summary>
    public void RewindGame(bool fromBomb) {
        game.Rewind(fromBomb);
        
        if(game.phase == BlastBall.GameSession.Phase.PlaceOrb) {
            SetPhase(TablePhase.OrbPick);
        }
        else {
            SetPhase(TablePhase.SquareSelect);
        }
    }
    
    /// <summary>
    /// Starts a round. When check is true in a tutorial mode it only raises the intro message and
    /// returns. DidCloseTutorialMessage later reaches here through DelayedShow with check false.
    /// Tutorials and the first game offer quit instead of pause.
    /// </summary>
    public void Show(BlastBall.GameMode gameMode, int[] boosts, bool check) {
        tutorialMode = (gameMode == BlastBall.GameMode.ClassicTutorial1) || (gameMode == BlastBall.GameMode.ClassicTutorial2);

        if(check && tutorialMode) {
            CurrentTutorialPhase = TutorialPhase.TutorialMessage;
            return;
        }
        
        if(tutorialMode || firstGame) {
            pauseButton.gameObject.SetActive(false);
            quitButton.gameObject.SetActive(true);
        }
        else {
            pauseButton.gameObject.SetActive(true);
            quitButton.gameObject.SetActive(false);
        }
        
        interfaces[0].Show();
        Reset(gameMode, boosts);
        
        CheckTutorialPhase();
    }
    
    public void Show(int level) {

    }

    /// <summary>
    /// Defaults check to true, so a tutorial always opens with its intro message first.
    /// </summary>
    public void Show(BlastBall.GameMode gameMode, int[] boosts) {
        Show(gameMode, boosts, true);
    }

    /// <summary>
    /// Resets placement, hides all squares, then schedules them to appear in random order. The
    /// first appears at 0.6 s and each next one 0.1 s later, so the last appears at 1.7 s and the
    /// orb at 1.7+1.6+0.5 = 3.8 s.
    /// </summary>
    public void ShowTable() {
        gameObject.transform.localPosition = Vector3.zero;
        table.gameObject.SetActive(true);
        table.transform.localPosition = Vector3.zero;

        for (int i = 0; i < squares.Length; i++) {
            squares[i].gameObject.SetActive(false);
        }

        bool[] squareVisible = new bool[squares.Length];
        int rand = squares.Length;
        float delay = 0.5f;
        for (int i = 0; i < squares.Length; i++) {
            // With i slots taken, selRand is below 12-i, so cells selRand..11 number more than i
            // and the forward probe always finds a free cell before index 11.
            int selRand = Random.Range(0, rand);
            if (squareVisible[selRand]) {
                for (; squareVisible[selRand]; selRand++) ;
            }
            squareVisible[selRand] = true;
            rand--;

            delay += 0.1f;
            ObjectController.Default.CallBack(gameObject, "ShowSquare", selRand, delay);
        }
        
        currentOrb.gameObject.SetActive(false);
        ObjectController.Default.CallBack(gameObject, "ShowCurrentOrb", delay + 1.6f + 0.5f);
        // Binds the orb view now, although it stays inactive until ShowCurrentOrb.
        currentOrb.InitCurrent(game.currentOrb);
    }

    void ShowSquare(int squareId) {
        squares[squareId].Show();
    }

    /// <summary>
    /// Ends the reveal: the orb appears with a pop and OrbPick turns input on.
    /// </summary>
    void ShowCurrentOrb() {
        currentOrb.gameObject.SetActive(true);
        PlayPopOrb();
        SetPhase(TablePhase.OrbPick);
    }

    /// <summary>
    /// Center of a grid cell. Negative or out-of-range indices give positions beyond the board,
    /// which GetTouchedSquareEx relies on.
    /// </summary>
    static public Vector3 GetSquarePos(int line, int column) {
        return TopLeftSquare + new Vector3(column * SquareSize, -line * SquareSize, 0f);
    }

    /// <summary>
    /// Orb coordinates use an 8x8 grid, two orbs per square per axis. Halving finds the cell, and
    /// (line%2)*2+(column%2) picks one of its four slots. For example, orb (3,4) is in cell (1,2),
    /// slot 2.
    /// </summary>
    static public Vector3 GetOrbPos(int line, int column) {
        return TopLeftSquare + new Vector3((column / 2) * SquareSize, (-line / 2) * SquareSize, 0f) + SquareScript.GetOrbPosition((line % 2) * 2 + (column % 2));
    }
    
    /// <summary>
    /// Halves the given indices once more, takes two orb positions, and returns their midpoint at z
    /// -2.5. For example, (3,3) averages orbs (1,1) and (2,2).
    /// </summary>
    static public Vector3 GetMultiplierPosition(int line, int column) {
        Vector3 pos1 = GetOrbPos(line  / 2,     column / 2);
        Vector3 pos2 = GetOrbPos((line+1) / 2, (column+1) / 2);
        
        return new Vector3((pos1.x + pos2.x) * 0.5f, (pos1.y + pos2.y) * 0.5f, -2.5f);
    }
    
    /// <summary>
    /// Scans the sixteen cells line by line and returns line*4+column for the first one hit. The
    /// half-width is slightly over half of SquareSize (1.2), so neighbouring boxes overlap and the
    /// earlier cell in the scan wins.
    /// </summary>
    int GetTouchedSquare(Vector3 tapPos) {
        for (int line = 0; line < 4; line++) {
            for (int col = 0; col < 4; col++) {
                Vector3 pos = GetSquarePos(line, col);
                Vector3 dif = tapPos - pos;

                if (dif.x > -1.2421875f && dif.x < 1.2421875f && 
                    dif.y > -1.2421875f && dif.y < 1.2421875f) {
                    return line * 4 + col;
                }
            }
        }
        
        return noOrbTouched;
    }

    /// <summary>
    /// Every read and write goes through the TutorialController singleton; no copy is kept here.
    /// </summary>
    public TutorialPhase CurrentTutorialPhase {
        get { 
            return TutorialController.Default.GetCurrentPhase();
        }
        set {
            TutorialController.Default.SetPhase(value);
        }
    }

    /// <summary>
    /// Same test over a ring one cell wider, lines and columns -1..4. Indices can coincide, for
    /// example (0,-1) and (-1,3) both give -1, so callers only compare the result with
    /// noOrbTouched.
    /// </summary>
    int GetTouchedSquareEx(Vector3 tapPos) {
        for (int line = -1; line < 5; line++) {
            for (int col = -1; col < 5; col++) {
                Vector3 pos = GetSquarePos(line, col);
                Vector3 dif = tapPos - pos;
                
                if (dif.x > -1.2421875f && dif.x < 1.2421875f && 
                    dif.y > -1.2421875f && dif.y < 1.2421875f) {
                    return line * 4 + col;
                }
            }
        }
        
        return noOrbTouched;
    }

    /// <summary>
    /// Asks each square view in turn and returns the first orb index reported. Callers decode it as
    /// line = orb/8 and column = orb%8.
    /// </summary>
    int GetTouchedOrb(Vector3 tapPos) {
        for(int i = 0; i < 12; i++) {
            int orb = squares[i].TappedMarble(tapPos);
            
            if(orb != -1) {
                return orb;
            }
        }
        
        return noOrbTouched;
    }

    /// <summary>
    /// Runs every frame in a fixed order: advance the session, drain its events, refresh timer,
    /// mission and score, handle the end of the game, then read input. Pitch decay and the combo
    /// label animation come last.
    /// </summary>
    void Update() {
        if (animateTurnsLeft && turnsAnimAmount <= 1) {
            turnsAnimAmount += 0.01f;
        }

        // NoPhase stops everything below, including input and the combo animation.
        if(currentPhase == TablePhase.NoPhase) {
            return;   
        }
            
        // Changing the tutorial phase right after FinishGame makes this fire only once.
        if(tutorialMode && CurrentTutorialPhase == TutorialPhase.TriggerExplode) {
            game.FinishGame(true, false);
            CurrentTutorialPhase = TutorialPhase.ExplodeOrbs;
        }
        
        // Pausing freezes the session clock but not event handling or the displays.
        if(!isPaused) {
            game.Update(Time.deltaTime);
        }
        
        if(game.HasPowerSquares) {
            if(!powerSquareSound.IsPlaying && currentPhase != TablePhase.EndPhase && !isPaused) {
                powerSquareSound.FadeIn();
            }
        }
        else {
            if(powerSquareSound.IsPlaying) {
                powerSquareSound.FadeOut();
            }
        }
        
        HandleEvents();

        UpdateTimer();
        
        // The mission display is refreshed with animation only when the session reports no pending
        // events.
        if(!game.HasEvents()) {
            missionFillup.SetByte(AppController.Default.CurrentMissionByte(), true);
        }
        
        if(!tutorialMode) {
            scoreScript.Set(game.Score);
        }

        // The clock ticks while the smallest bomb counter is 1, unless the game is ending.
        if(currentPhase != TablePhase.EndPhase && game.HasBomb && game.GetMinCounter() == 1) {
            if(!clockTick.IsPlaying) {
                clockTick.Play();
            }
        }
        else {
            clockTick.Stop();
        }
              
        // EndGame returns at once in EndPhase, so calling it on every frame after the game is over
        // has no further effect.
        if(game.IsOver) {
            EndGame(false, game.GetEndType() == BlastBall.EndType.Bomb);
        }
        
        if(!isPaused && currentPhase != TablePhase.NoPhase && currentPhase != TablePhase.EndPhase) {
            UpdateInput();
        }

        if (popOrbPitch > 1) {
            orbPitchTimer += Time.deltaTime;
            if (orbPitchTimer > 2f) {
                orbPitchTimer = 0;
                popOrbPitch = 1;
            }
        }
        if (popSquarePitch > 1) {
            squarePitchTimer += Time.deltaTime;
            if (squarePitchTimer > 2f) {
                squarePitchTimer = 0;
                popSquarePitch = 1;
            }
        }
        // Phase 1 turns the label from 0 to 90 degrees. When the flip ends, it either swaps in the
        // combo text with the score paused, or restores the score when combo is 0. Both paths
        // continue into phase 2.
        if (comboPhase == 1) {
            comboTimer -= Time.deltaTime;
            if(comboTimer < 0) {
                scoreLabel.transform.eulerAngles = new Vector3(90f, 0f, 0f);

                if (combo == 0) {
                    scoreScript.Pause = false;
                    comboPhase = 0;
                    scoreLabel.characterSize = 0.14f;
                } else if(combo > 1) {
                    scoreScript.Pause = true;
                    scoreLabel.text = "COMBO X" + combo;
                    scoreLabel.characterSize = 0.13f;
                }

                comboTimer = flipDuration;
                comboPhase = 2;
            } else {
                scoreLabel.transform.eulerAngles = new Vector3(90f * (1f - comboTimer / flipDuration), 0f, 0f);
            }
        } else if (comboPhase == 2) {
            comboTimer -= Time.deltaTime;
            if (comboTimer < 0) {
                scoreLabel.transform.eulerAngles = new Vector3(0f, 0f, 0f);

                if (combo == 0) {
                    comboPhase = 0;
                } else if (combo > 1) {
                    comboTimer = comboWaitDuration;
                    comboPhase = 3;
                }
            } else {
                scoreLabel.transform.eulerAngles = new Vector3(90f * (comboTimer / flipDuration), 0f, 0f);
            }            
        } else if (comboPhase == 3) {
            comboTimer -= Time.deltaTime;
            if (comboTimer < 0) {
                combo = 0;

                comboTimer = flipDuration;
                comboPhase = 1;
            }
        }
    }

    void PlayOrbExplosion() {
        SoundController.Default.PlayClip(orbExplodeA);
    }

    /// <summary>
    /// Drains the session's event queue until GetEvent returns null, turning each event into
    /// visuals, sounds, counters or phase changes. A UseSpecial event switches the view into
    /// rotation or color-change selection.
    /// </summary>
    void HandleEvents() {
        BlastBall.AppEvent evt;
        
        while((evt = game.GetEvent()) != null) {
            switch(evt.Type) {
            case BlastBall.AppEventType.OrbExplosion: {
                    BlastBall.OrbInfo orb = evt.OrbInfo;
                    BlastBall.Position pos = evt.Position;
                    Vector3 explosionPos = GetOrbPos(pos.line, pos.column) + Vector3.back * 2.2f;
                    
                    // Screwed orbs get the screw explosion; every other orb gets the standard
                    // explosion effect.
                    if(orb.IsScrewed) {
                        EffectController.Default.CreateEffect(EffectController.EffectTypes.ScrewExplosion, orb.Type, explosionPos);
                    }
                    else if(orb.HasBomb) {
                        EffectController.Default.CreateEffect(EffectController.EffectTypes.Explosion, orb.Type, explosionPos);
                    }
                    else {
                        EffectController.Default.CreateEffect(EffectController.EffectTypes.Explosion, orb.Type, explosionPos);
                    }

                    PlayOrbExplosion();
                }
                break;

            case BlastBall.AppEventType.UberExplosion: {
                    BlastBall.Position pos = evt.Position;
                    Vector3 explosionPos = GetOrbPos(pos.line, pos.column) + Vector3.back * 2.2f;
                    
                    EffectController.Default.CreateEffect(EffectController.EffectTypes.ScrewExplosion, explosionPos);
                    
                    PlayOrbExplosion();
                }
                break;

            case BlastBall.AppEventType.ScoreBubble: {
                    BlastBall.Position pos = evt.Position;
                    Vector3 position = GetOrbPos(pos.line, pos.column) + Vector3.back * 2.2f;

                    GameObject sb = (GameObject)Instantiate(scoreBubble, position, Quaternion.identity);
                    sb.transform.parent = transform;
                    ScoreBubble bubble = sb.GetComponent("ScoreBubble") as ScoreBubble;
                    bubble.Init(evt.Info);
                    bubble.Run();
                }
                break;

            // A white special starts rotation selection; any other special starts color-change
            // selection.
            case BlastBall.AppEventType.UseSpecial: {
                    BlastBall.Position pos = evt.Position;
                    Vector3 position = GetOrbPos(pos.line, pos.column) + Vector3.back * 2.2f;

                    BlastBall.OrbInfo orb = evt.OrbInfo;

                    if(orb.Type == BlastBall.OrbType.White) {
                        EffectController.Default.CreateEffect(EffectController.EffectTypes.UseRotation, position);
                        SoundController.Default.PlayClip(orbUseSpecialA);
                        SetPhase(TablePhase.RotationSelect);
                    }
                    else {
                        EffectController.Default.CreateEffect(EffectController.EffectTypes.UseChanger, position);
                        SoundController.Default.PlayClip(orbUseSpecialA);
                        SetPhase(TablePhase.OrbChangeSelect);
                    }
                }
                break;

            case BlastBall.AppEventType.MultiplierFly: {
                    int multiplier = evt.Info;
                    
                    // An increase with a real position flies a multiplier marker and updates the
                    // menu after 1 s. A decrease, an unchanged value, or position (-1,-1) updates
                    // the menu at once with the down sound.
                    if(multiplier > currentMultiplier && !(evt.Position == new BlastBall.Position(-1, -1))) {
                        currentMultiplier = multiplier;
                        GameObject obj          = Instantiate(flyingMultiplier) as GameObject;
                        FlyingMultiplierScript script   = obj.GetComponent<FlyingMultiplierScript>();
                        script.Init(GetMultiplierPosition(evt.Position.line, evt.Position.column), currentMultiplier);
                        
                        ObjectController.Default.CallBack(gameObject, "UpdateMultiplierMenu", 1, 1.0f);
                        
                        SoundController.Default.PlayClip(multiplierUpA);
                    }
                    else {
                        currentMultiplier = multiplier;
                        UpdateMultiplierMenu(-1);
                        SoundController.Default.PlayClip(multiplierDownA, 0.5f);
                    }
                }
                break;
                
            // In the tutorials the end of the game opens the next tutorial message instead of the
            // game over.
            case BlastBall.AppEventType.EndGame: {
                    if(game.gameMode == BlastBall.GameMode.ClassicTutorial1) {
                        CurrentTutorialPhase = TutorialPhase.TutorialMidMessage;
                    }
                    else if(game.gameMode == BlastBall.GameMode.ClassicTutorial2) {
                        CurrentTutorialPhase = TutorialPhase.TutorialEndMessage;
                    }
                    else {
                        GameOverPhase();
                    }
                }
                break;
                
            // The bubble shows the event's Modifier times ten, at the center of the ticking
            // square.
            case BlastBall.AppEventType.PowerSquareTick: {
                    BlastBall.Position pos = game.GetSquare(evt.SquareId).position;
                    Vector3 position = GetSquarePos(pos.line, pos.column) + Vector3.back * 3.2f;

                    GameObject obj = (GameObject)Instantiate(scoreBubble, position, Quaternion.identity);
                    obj.transform.parent = transform;
                    ScoreBubble bubble = obj.GetComponent("ScoreBubble") as ScoreBubble;
                    bubble.Init(evt.Modifier * 10);
                    bubble.Run();
                    
                    GameCenterController.Default.DidCompleteAchievement(GameCenterController.AchievementType.CreatePowerSquare, 100, true);
                    AccSession.CurrentStatus.squareTurns++;
                }
                break;
                
            // The session owns orb state; these cases only remove or hide the matching orb in the
            // square view.
            case BlastBall.AppEventType.RemoveOrb: {
                    squares[evt.OrbSquare].RemoveOrb(evt.OrbIndex);
                    break;
                }
            case BlastBall.AppEventType.PassOrb: {
                    squares[evt.OrbSquare].HideOrb(evt.OrbIndex);
                    break;
                }
            case BlastBall.AppEventType.UpgradeOrb: {
                    squares[evt.OrbSquare].HideOrb(evt.OrbIndex);
                    break;
                }
            case BlastBall.AppEventType.UpgradeOrb2: {
                    squares[evt.OrbSquare].HideOrb(evt.OrbIndex);
                    break;
                }
            case BlastBall.AppEventType.UberUpgradeOrb: {
                    squares[evt.OrbSquare].HideOrb(evt.OrbIndex);
                    AccSession.CurrentStatus.ubersCreated++;
                    GameCenterController.Default.DidCompleteAchievement(GameCenterController.AchievementType.CreateUberBall, 100, true);
                    break;
                }
            // Each flash stops and is destroyed through StopFlashingRow 0.5 s after it starts.
            case BlastBall.AppEventType.CircleEffect: {
                    BlastBall.Position pos = evt.Position;
                    Vector3 position = GetOrbPos(pos.line, pos.column) + Vector3.back * 2.2f;

                    aFlashEffect flash = ((GameObject)Instantiate(circleEffect)).GetComponent<aFlashEffect>();
                    flash.gameObject.SetActive(true);
                    flash.transform.position = position;
                    flash.StartFlashing();

                    ObjectController.Default.CallBack(gameObject, "StopFlashingRow", flash, 0.5f);
                    break;
                }
                
            // Only combos above 1 start the label animation. A new one restarts it from phase 1.
            case BlastBall.AppEventType.ComboFly: {
                    if(evt.Info > 1) {
                        combo = evt.Info;
                        
                        comboTimer = flipDuration;
                        comboPhase = 1;
                    }
                }
                break;
                
            // Each square is scheduled to shake toward the effect position after flipDuration. The
            // orb shake is scheduled on each loop pass, starting at 0.5 s and stopping at 1.7 s.
            case BlastBall.AppEventType.ElectricUberEffect: {
                    SoundController.Default.PlayClip(electricSurgeA);
                    Vector3 position = GetMultiplierPosition(evt.Position.line, evt.Position.column);

                    foreach(SquareScript sq in squares) {
                        ObjectController.Default.CallBack(sq.gameObject, "UberShake", position, flipDuration);
                        ObjectController.Default.CallBack(gameObject, "StartShakingOrbs", ShakeType.AllShake, 0.5f);
                        ObjectController.Default.CallBack(gameObject, "StopShakingOrbs", 1.7f);
                    }
                }
                break;
                
            case BlastBall.AppEventType.UberEffect:
                {
                    Vector3 position = GetMultiplierPosition(evt.Position.line, evt.Position.column);                    
                    
                    foreach(SquareScript sq in squares) {
                        sq.UberShake(position);
                    }
                }
                break;
                
            case BlastBall.AppEventType.NewUberBall:
                SoundController.Default.PlayClip(uberSoundA);
                break;
            }
        }
    }

    /// <summary>
    /// Fades the flash out and destroys its object 0.2 s later.
    /// </summary>
    public void StopFlashingRow(aFlashEffect effect) {
        effect.StopFlashing(FadePhase.FadedOut);
        Destroy(effect.gameObject, 0.2f);
    }
    
    /// <summary>
    /// The argument is ignored. The sprite follows currentMultiplier at call time, so the delayed
    /// call shows the latest value.
    /// </summary>
    public void UpdateMultiplierMenu(int up) {
        multiplierMenu.SetSprite(currentMultiplier - 1);
    }
    
    /// <summary>
    /// Tutorials hide the timer and info button. Otherwise the label reads MenuLabels text 8 for
    /// one turn, or text 9 with every "2" replaced by the count.
    /// </summary>
    void UpdateTimer() {
        if(tutorialMode) {
            timerBar.gameObject.SetActive(false);
            infoButton.gameObject.SetActive(false);
        }
        else {
            timerBar.gameObject.SetActive(true);
            infoButton.gameObject.SetActive(true);

            int turnsLeft = game.TurnsLeftInt();
            if (turnsLeft == 1) {
                turnsLabel.text = LanguageScript.GetText(LanguageScript.StringType.MenuLabels, 8);
            }
            else {
                turnsLabel.text = LanguageScript.GetText(LanguageScript.StringType.MenuLabels, 9).Replace("2", turnsLeft.ToString());
            }
            timerBar.Timer = game.TurnsLeft();
        }
    }

    /// <summary>
    /// Reads only the first touch. Its screen point is projected onto the z = 0 plane by passing
    /// the camera's distance as depth. With no touch, both tap flags are false and touchPos is
    /// zero.
    /// </summary>
    void UpdateInput() {
        
        Vector3 touchPos    = Vector3.zero;
        bool tapDown        = false;
        bool tapUp          = false;
        
        if(Input.touchCount > 0) {
            tapDown     = (Input.touches[0].phase == TouchPhase.Began);
            tapUp       = (Input.touches[0].phase == TouchPhase.Ended);

            Vector3 pos = new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, -Camera.main.transform.position.z);
            touchPos    = Camera.main.ScreenToWorldPoint(pos);
        }

        // While an info popup is shown the board takes no input.
        if(CurrentTutorialPhase == TutorialPhase.ScrewInfo || 
           CurrentTutorialPhase == TutorialPhase.BombInfo ||
           CurrentTutorialPhase == TutorialPhase.DefuseInfo ||
           CurrentTutorialPhase == TutorialPhase.DefuseTutorial)
        {
            return;
        }
        
        switch (currentPhase) {
        case TablePhase.WaitPhase:
            break;
        case TablePhase.OrbPick:
            // A tap on a special orb is passed to the session first. In SpecialChangeBall2 only
            // orb (4,5) is accepted, and that tap advances the tutorial.
            if(tapUp) {
                int orb = GetTouchedOrb(touchPos);

                if(orb != noOrbTouched) {
                    if(CurrentTutorialPhase == TutorialPhase.SpecialChangeBall2) {
                        if(orb / 8 == 4 && orb % 8 == 5 && game.DidTapOrb(orb / 8, orb % 8)) {
                            didTapSecondBlackSpecial = true;
                            TutorialController.Default.RemoveOrbPointers();
                            TutorialController.Default.NextSubPhase();
                            
                            SoundController.Default.PlayClip(orbUseSpecialA);
                            return;
                        }
                    }
                    else if(game.DidTapOrb(orb / 8, orb % 8)) {
                        SoundController.Default.PlayClip(orbUseSpecialA);
                        return;
                    }
                }
            }

            // Without a new touch the orb stays snapped to its slot. A touch that begins within 1
            // unit of it in the xy plane picks it up.
            if(!tapDown) {
                currentOrb.transform.position = orbSlotEffect.transform.position + Vector3.back * 0.1f;
                break;
            }

            Vector3 dif = touchPos - currentOrb.transform.position;

            if(Mathf.Sqrt(Mathf.Pow(dif.x, 2) + Mathf.Pow(dif.y, 2)) < 1f) {
                SetPhase(TablePhase.OrbMove);
                SoundController.Default.PlayClip(orbPickA);
            }
            break;
        case TablePhase.OrbMove: {
                // Release over an empty orb cell tries to place there. In the first tutorial the
                // first three turns require cells (1,1), (5,6) and (2,1). Any refused or failed
                // placement returns to OrbPick, which snaps the orb back.
                if(tapUp) {
                    int orb = GetTouchedOrb(touchPos);
                    
                    if(orb != noOrbTouched && game.GetOrb(orb / 8, orb % 8).IsEmpty) {
                        if((CurrentTutorialPhase == TutorialPhase.PlaceFirstBall || CurrentTutorialPhase == TutorialPhase.SpecialBalls) && game.Turns == 0 && (orb / 8 != 1 || orb % 8 != 1)) {
                            SetPhase(TablePhase.OrbPick);
                        }
                        else if(CurrentTutorialPhase == TutorialPhase.PlaceSecondBall && game.Turns == 1 && (orb / 8 != 5 || orb % 8 != 6)) {
                            SetPhase(TablePhase.OrbPick);
                        }
                        else if(CurrentTutorialPhase == TutorialPhase.PlaceThirdBall && game.Turns == 2 && (orb / 8 != 2 || orb % 8 != 1)) {
                            SetPhase(TablePhase.OrbPick);
                        }
                        else if(CurrentTutorialPhase == TutorialPhase.SpecialChangeBall2) {
                            SetPhase(TablePhase.OrbPick);
                        }
                        else if(game.PlaceOrb(orb / 8, orb % 8)) {
                            SetPhase(TablePhase.SquareSelect);
                            ballsPlaced++;

                            SoundController.Default.PlayClip(orbPutA);
                            CheckTutorialPhase();
                        }
                        else {
                            SetPhase(TablePhase.OrbPick);
                        }
                    }
                    else {
                        SetPhase(TablePhase.OrbPick);
                    }
                    break;
                }
                
                // While held, the orb follows the finger at z -2.5, in front of the board.
                currentOrb.transform.localPosition = new Vector3(touchPos.x, touchPos.y, -2.5f);
            }
            break;
        case TablePhase.SquareSelect:
            // For a miss, selectedPos becomes (-25, 0) from -100, but it is not used because the
            // check below fails. GetSquare returns null for an empty cell.
            if(tapDown) {
                int square = GetTouchedSquare(touchPos);
                
                selectedPos = new BlastBall.Position(square / 4, square % 4);
                
                if(square != noOrbTouched && game.GetSquare(selectedPos) != null) {
                    
                    // Tutorial steps accept only one specific square each; any other tap is
                    // ignored.
                    if(CurrentTutorialPhase == TutorialPhase.MoveFirstSquare && selectedPos != new BlastBall.Position(2, 0)) {
                        break;
                    }
                    else if(CurrentTutorialPhase == TutorialPhase.MoveSecondSquare && selectedPos != new BlastBall.Position(3, 0)) {
                        break;
                    }
                    else if(CurrentTutorialPhase == TutorialPhase.MoveThirdSquare && selectedPos != new BlastBall.Position(1, 0)) {
                        break;
                    }
                    else if(CurrentTutorialPhase == TutorialPhase.SpecialSquareSlide && selectedPos != new BlastBall.Position(3, 1)) {
                        break;
                    }
                    
                    selectedSquare          = game.GetSquareId(selectedPos.line, selectedPos.column);
                    SetPhase(TablePhase.SquareMove);
                    
                    squareTapPos = touchPos;
                    squareTapOffset = touchPos - GetSquarePos(selectedPos.line, selectedPos.column);
                }
                
                validSlidePos = null;
            }
            break;
        case TablePhase.SquareMove:
            // The state between touching a square and either releasing it (treated as a tap on an
            // orb) or dragging it more than 0.15 units (which starts a slide). In the scripted
            // special-orb steps, any touch off the required orb returns to SquareSelect.
            int orbOrPowerSquare = GetTouchedOrb(touchPos);
            
            if(CurrentTutorialPhase == TutorialPhase.SpecialRotateBall) {
                if(orbOrPowerSquare / 8 == 1 && orbOrPowerSquare % 8 == 3) {
                    if(game.DidTapOrb(orbOrPowerSquare / 8, orbOrPowerSquare % 8)) {
                        didTapFirstWhiteSpecial = true;
                        TutorialController.Default.RemoveOrbPointers();
                        TutorialController.Default.NextSubPhase();
                        SoundController.Default.PlayClip(orbUseSpecialA);
                        return;
                    }
                }
                else {
                    SetPhase(TablePhase.SquareSelect);
                    return;
                }
            }
            else if(CurrentTutorialPhase == TutorialPhase.SpecialChangeBall) {
                if(orbOrPowerSquare / 8 == 4 && orbOrPowerSquare % 8 == 4) {
                    if(game.DidTapOrb(orbOrPowerSquare / 8, orbOrPowerSquare % 8)) {
                        didTapFirstBlackSpecial = true;
                        TutorialController.Default.RemoveOrbPointers();
                        TutorialController.Default.NextSubPhase();
                        SoundController.Default.PlayClip(orbUseSpecialA);
                        return;
                    }
                }
                else {
                    SetPhase(TablePhase.SquareSelect);
                    return;
                }
            }
            else if(CurrentTutorialPhase == TutorialPhase.SpecialRotateBall2) {
                if(orbOrPowerSquare / 8 == 4 && orbOrPowerSquare % 8 == 3) {
                    if(game.DidTapOrb(orbOrPowerSquare / 8, orbOrPowerSquare % 8)) {
                        didTapSecondWhiteSpecial = true;
                        TutorialController.Default.RemoveOrbPointers();
                        TutorialController.Default.NextSubPhase();
                        SoundController.Default.PlayClip(orbUseSpecialA);
                        return;
                    }
                }
                else {
                    SetPhase(TablePhase.SquareSelect);
                    return;
                }
            }
            
            if(tapUp) {
                if(orbOrPowerSquare != noOrbTouched && game.DidTapOrb(orbOrPowerSquare / 8, orbOrPowerSquare % 8)) {
                    SoundController.Default.PlayClip(orbUseSpecialA);
                    return;
                }
                
                SetPhase(TablePhase.SquareSelect);
                return;
            }
            
            if(Vector3.Distance(squareTapPos, touchPos) > 0.15f) {
                // In SpecialRotateBall the square cannot be dragged, so the tap can only reach the
                // white special.
                if(CurrentTutorialPhase == TutorialPhase.SpecialRotateBall) {
                    return;
                }
                
                game.GetSquare(selectedPos).ChangeStateTo(BlastBall.Square.State.Selected);
                SetPhase(TablePhase.SquareSlide);
            }
            break;
        case TablePhase.SquareSlide:
            // Only tested against noOrbTouched to know whether the finger is still within one cell
            // of the board.
            int slideSquare = GetTouchedSquareEx(touchPos);
            
            // On release the target is the displacement along the dominant axis rounded to whole
            // cells. For example, dx = 3.7 gives 3.7/2.4+0.5 ≈ 2.04, so two columns; dx = 1.0
            // gives 0, so no move. Equal components, including none, leave the target unchanged
            // and cancel.
            if(tapUp) {
                squareBlocked = false;
                game.GetSquare(selectedSquare).ChangeStateTo(BlastBall.Square.State.Normal);

                // A screwed square cannot move; its blocked animation stops and the pending moves
                // are dropped.
                if(game.GetSquare(selectedSquare).IsScrewed) {
                    squares[selectedSquare].ScrewBlockedMoveStop();
                    SetPhase(TablePhase.SquareSelect);
                    game.ClearMoves();
                    return;
                }
                
                int line = selectedPos.line;
                int column = selectedPos.column;
                
                int newLine = line;
                int newColumn = column;

                Vector3 squareDif = touchPos - GetSquarePos(line, column);

                if(Mathf.Abs(squareDif.x) > Mathf.Abs(squareDif.y)) {
                    if(squareDif.x > 0) {
                        newColumn += (int)((squareDif.x / SquareSize) + 0.5f);
                    }
                    else {
                        newColumn -= (int)(Mathf.Abs(squareDif.x) / SquareSize + 0.5f);
                    }
                }
                else if(Mathf.Abs(squareDif.x) < Mathf.Abs(squareDif.y)) {
                    if(squareDif.y > 0) {
                        newLine -= (int)(squareDif.y / SquareSize + 0.5f);
                    }
                    else {
                        newLine += (int)(Mathf.Abs(squareDif.y) / SquareSize + 0.5f);
                    }
                }
                
                if(column == newColumn && line == newLine) {
                    SetPhase(TablePhase.SquareSelect);
                    game.ClearMoves();
                    break;
                }

                // A positive result means the session has prepared square moves for this push.
                // Zero records the origin as the fallback target and cancels. A negative result
                // falls back to the last valid target.
                int pushResult = game.CanPush(line, column, newLine, newColumn);
                
                if(pushResult > 0) {
                    // These tutorial steps accept only a push in the scripted direction, checked
                    // on the first prepared move.
                    if(CurrentTutorialPhase == TutorialPhase.MoveSecondSquare && !game.GetSquareMoves()[0].direction.IsSameAs(BlastBall.Direction.Right)) {
                        SetPhase(TablePhase.SquareSelect);
                        game.ClearMoves();
                        break;
                    }
                    else if(CurrentTutorialPhase == TutorialPhase.MoveThirdSquare && !game.GetSquareMoves()[0].direction.IsSameAs(BlastBall.Direction.Right)) {
                        SetPhase(TablePhase.SquareSelect);
                        game.ClearMoves();
                        break;
                    }
                    else if(CurrentTutorialPhase == TutorialPhase.SpecialSquareSlide && !game.GetSquareMoves()[0].direction.IsSameAs(BlastBall.Direction.Up)) {
                        SetPhase(TablePhase.SquareSelect);
                        game.ClearMoves();
                        break;
                    }
                    
                    // UpdateMove returning true commits the push and the turn continues with
                    // placing an orb.
                    if(game.UpdateMove()) {
                        SetPhase(TablePhase.OrbPick);
                        CheckTutorialPhase();
                        SoundController.Default.PlayClip(squareSlideA);
                    }
                }
                else if(pushResult == 0) {
                    validSlidePos = new BlastBall.Position(line, column);
                    SetPhase(TablePhase.SquareSelect);
                }
                else if(validSlidePos != null && game.CanPush(line, column, validSlidePos.line, validSlidePos.column) > 0) {
                    if(CurrentTutorialPhase == TutorialPhase.MoveSecondSquare && !game.GetSquareMoves()[0].direction.IsSameAs(BlastBall.Direction.Right)) {
                        SetPhase(TablePhase.SquareSelect);
                        game.ClearMoves();
                        break;
                    }
                    else if(CurrentTutorialPhase == TutorialPhase.MoveThirdSquare && !game.GetSquareMoves()[0].direction.IsSameAs(BlastBall.Direction.Right)) {
                        SetPhase(TablePhase.SquareSelect);
                        game.ClearMoves();
                        break;
                    }
                    else if(CurrentTutorialPhase == TutorialPhase.SpecialSquareSlide && !game.GetSquareMoves()[0].direction.IsSameAs(BlastBall.Direction.Up)) {
                        SetPhase(TablePhase.SquareSelect);
                        game.ClearMoves();
                        break;
                    }
                    
                    if(game.UpdateMove()) {
                        validSlidePos = null;
                        SetPhase(TablePhase.OrbPick);
                        CheckTutorialPhase();
                        SoundController.Default.PlayClip(squareSlideA);
                    }
                }
                else {
                    SetPhase(TablePhase.SquareSelect);
                }
                
                // Pending moves are always cleared at the end of a release, whether or not they
                // were committed.
                game.ClearMoves();
                break;
            }

            // While dragging, any movement along the dominant axis targets at least one cell away:
            // dx = 0.5 gives (int)(0.2)+1 = 1 column and dx = 2.5 gives 2.
            if(slideSquare != noOrbTouched) {
                int lastLine = selectedPos.line;
                int lastColumn = selectedPos.column;
                int newLine = lastLine;
                int newColumn = lastColumn;
                
                Vector3 touchDif = touchPos - squareTapPos;
                
                if(Mathf.Abs(touchDif.x) > Mathf.Abs(touchDif.y)) {
                    if(touchDif.x > 0) {
                        newColumn += (int)(touchDif.x / SquareSize) + 1;
                    }
                    else {
                        newColumn -= (int)(Mathf.Abs(touchDif.x) / SquareSize) + 1;
                    }
                }
                else if(Mathf.Abs(touchDif.x) < Mathf.Abs(touchDif.y)) {
                    if(touchDif.y > 0) {
                        newLine -= (int)(touchDif.y / SquareSize) + 1;
                    }
                    else {
                        newLine += (int)(Mathf.Abs(touchDif.y) / SquareSize) + 1;
                    }
                }
                
                BlastBall.Direction direction = BlastBall.Direction.GetDirectionBetween(new BlastBall.Position(lastColumn, lastLine), new BlastBall.Position(newColumn, newLine));
                lastMoveDirection = direction;
                
                // squareBlocked makes the negative sound play once per slide, while the blocked
                // animation follows each frame.
                if(game.GetSquare(selectedSquare).IsScrewed) {
                    squares[selectedSquare].ScrewBlockedMove(direction.GetValue());
                    
                    if(!squareBlocked) {
                        SoundController.Default.PlayClip(negativeA);
                        squareBlocked = true;
                    }
                    break;
                }

                // Targets beyond the ring of cells -1..4 end the slide, committing the last valid
                // target if the session still accepts it.
                if(newColumn < -1 || newColumn > 4 || newLine < -1 || newLine > 4) {
                    if(null != validSlidePos && game.CanPush(selectedPos.line, selectedPos.column, validSlidePos.line, validSlidePos.column) > 0) {
                        if(CurrentTutorialPhase == TutorialPhase.MoveSecondSquare && !game.GetSquareMoves()[0].direction.IsSameAs(BlastBall.Direction.Right)) {
                            SetPhase(TablePhase.SquareSelect);
                            break;
                        }
                        else if(CurrentTutorialPhase == TutorialPhase.MoveThirdSquare && !game.GetSquareMoves()[0].direction.IsSameAs(BlastBall.Direction.Right)) {
                            SetPhase(TablePhase.SquareSelect);
                            break;
                        }
                        
                        if(game.UpdateMove()) {
                            SetPhase(TablePhase.OrbPick);
                            CheckTutorialPhase();
                            SoundController.Default.PlayClip(squareSlideA);
                        }
                    }
                    else {
                        validSlidePos = null;
                        SetPhase(TablePhase.SquareSelect);
                    }
                    break;
                }
                
                int pushResult = game.CanPush(lastLine, lastColumn, newLine, newColumn);

                // For a valid push the squares follow the finger. The offset is the finger's
                // coordinate along the move axis minus the target cell center minus the grip
                // offset. Moves flagged endOfMove are drawn with no offset. The session supplies
                // exactly four move slots, unused ones null.
                if(pushResult > 0) {
                    validSlidePos = new BlastBall.Position(newLine, newColumn);
                    BlastBall.SquareMove[] moves = game.GetSquareMoves();
                    float moveSize = 0f;

                    if(moves[0].direction.HasVerticalOrientation) {
                        moveSize = touchPos.y - (TopLeftSquare.y - newLine * SquareSize) - squareTapOffset.y;
                    
                    }
                    else {
                        moveSize = touchPos.x - (TopLeftSquare.x + newColumn * SquareSize) - squareTapOffset.x;
                    }
                    
                    for(int i = 0; i < 4; i++) {
                        if(moves[i] != null) {
                            if(moves[i].endOfMove) {
                                squares[moves[i].squareId].Move(moves[i].direction, moves[i].distance, 0f);
                            }
                            else {
                                squares[moves[i].squareId].Move(moves[i].direction, moves[i].distance, moveSize);
                            }
                        }
                    }
                }
                else if(pushResult == 0) {
                    validSlidePos = new BlastBall.Position(lastLine, lastColumn);
                }
            }
            else {
                // The finger left the extended board: the square is let go as on release.
                squareBlocked = false;
                game.GetSquare(selectedSquare).ChangeStateTo(BlastBall.Square.State.Normal);
                squares[selectedSquare].ScrewBlockedMoveStop();
                if(null != validSlidePos && game.CanPush(selectedPos.line, selectedPos.column, validSlidePos.line, validSlidePos.column) > 0) {
                    if(CurrentTutorialPhase == TutorialPhase.MoveSecondSquare && !game.GetSquareMoves()[0].direction.IsSameAs(BlastBall.Direction.Right)) {
                        SetPhase(TablePhase.SquareSelect);
                        break;
                    }
                    else if(CurrentTutorialPhase == TutorialPhase.MoveThirdSquare && !game.GetSquareMoves()[0].direction.IsSameAs(BlastBall.Direction.Right)) {
                        SetPhase(TablePhase.SquareSelect);
                        break;
                    }
                    
                    if(game.UpdateMove()) {
                        SetPhase(TablePhase.OrbPick);
                        CheckTutorialPhase();
                        SoundController.Default.PlayClip(squareSlideA);
                    }
                }
                else {
                    validSlidePos = null;
                    SetPhase(TablePhase.SquareSelect);
                }
                game.ClearMoves();
            }
            break;
        case TablePhase.RotationSelect:
            // A rotation starts only when the touch hits both a square cell and an orb. The
            // scripted steps accept only cells (2,2) and (1,2). A screwed square plays its blocked
            // rotation and the negative sound instead.
            if(tapDown) {
                int orb     = GetTouchedOrb(touchPos);
                int square  = GetTouchedSquare(touchPos);

                if(CurrentTutorialPhase == TutorialPhase.SpecialRotateBall) {
                    if(square / 4 != 2 || square % 4 != 2) {
                        break;
                    }
                }
                else if(CurrentTutorialPhase == TutorialPhase.SpecialRotateBall2) {
                    if(square / 4 != 1 || square % 4 != 2) {
                        break;
                    }
                }
                
                if(square != noOrbTouched && orb != noOrbTouched) {
                    rotatingSquare = game.GetSquareId(square / 4, square % 4);

                    if(game.HasOrbs(rotatingSquare) && !game.IsScrewed(rotatingSquare)) {
						rotationPos = touchPos;
                        squares[rotatingSquare].StartRotating();
                        SetPhase(TablePhase.RotationPerform);
                    }
                    else if(game.IsScrewed(rotatingSquare)) {
                        squares[rotatingSquare].ScrewBlockedRotation();
                        SoundController.Default.PlayClip(negativeA);
                    }
                }
            }
            break;
        case TablePhase.RotationPerform:
            // On release the view snaps the square and returns the quarter-turn direction; 0 means
            // no turn. The scripted steps force direction 3 or 1 and advance the tutorial only on
            // a match.
            if(tapUp) {
                int direction;

                if(CurrentTutorialPhase == TutorialPhase.SpecialRotateBall) {
                    direction = squares[rotatingSquare].StopRotating(3, false);

                    if(direction != 3) {
                        SetPhase(TablePhase.RotationSelect);
                        break;
                    }

                    CurrentTutorialPhase = TutorialPhase.SpecialChangeBall;
                    game.RotateSquare(rotatingSquare, direction);
                    BackPhase();
                }
                else if(CurrentTutorialPhase == TutorialPhase.SpecialRotateBall2) {
                    direction = squares[rotatingSquare].StopRotating(1, false);

                    if(direction != 1) {
                        SetPhase(TablePhase.RotationSelect);
                        break;
                    }
                    
                    CurrentTutorialPhase = TutorialPhase.SpecialSquareSlide;
                    game.RotateSquare(rotatingSquare, direction);
                    BackPhase();
                }
                else {
                    direction = squares[rotatingSquare].StopRotating();

                    if(direction == 0) {
                        SetPhase(TablePhase.RotationSelect);
                        break;
                    }

                    SoundController.Default.PlayClip(squareRotateA);     
                    game.RotateSquare(rotatingSquare, direction);
                    BackPhase();
                }
                
                break;
            }
            
            // The z component is zeroed so the angle is measured in the board plane.
            Vector3 squarePos = GetSquarePos(game.GetSquare(rotatingSquare).position.line, game.GetSquare(rotatingSquare).position.column);
            squarePos.z = 0f;
            
            Vector3 dif1 = rotationPos - squarePos;
            Vector3 dif2 = touchPos - squarePos;

            // Vector3.Angle is unsigned (0..180), so the sign comes from the side of dif1 that the
            // finger is on. For example, a start to the right of center gives cross (0,-1,0), and
            // dragging downward then yields a positive angle.
            float angle = Vector3.Angle(dif1, dif2);
            Vector3 cross = Vector3.Cross(Vector3.back, dif1);
       
            squares[rotatingSquare].Rotate(angle * (Vector3.Dot(dif2, cross) > 0f ? 1 : -1)); 
            break;
        case TablePhase.OrbChangeSelect:
                // In the scripted change steps only orbs (4,3) and (4,6) are accepted. The
                // tutorial phase advances before the color change itself is applied below.
                if(tapUp) {
                    int orb = GetTouchedOrb(touchPos);

                    if(CurrentTutorialPhase == TutorialPhase.SpecialChangeBall) {
                        if(orb == noOrbTouched || orb / 8 != 4 || orb % 8 != 3) {
                            break;
                        }

                        SoundController.Default.PlayClip(orbChangeA);
                        CurrentTutorialPhase = TutorialPhase.SpecialRotateBall2;
                    }
                    else if(CurrentTutorialPhase == TutorialPhase.SpecialChangeBall2) {
                        if(orb == noOrbTouched || orb / 8 != 4 || orb % 8 != 6) {
                            break;
                        }
                        
                        SoundController.Default.PlayClip(orbChangeA);
                        CurrentTutorialPhase = TutorialPhase.TriggerExplode;
                    }

                    if(orb != noOrbTouched) {
                        // Empty cells are refused. A change the session rejects shows the
                        // change-special hint the first time it happens.
                        if(game.GetOrb(orb / 8, orb % 8).Type == BlastBall.OrbType.None) {
                            SoundController.Default.PlayClip(negativeA);
                        }
                        else if(game.ChangeOrbColor(orb / 8, orb % 8)) {
                            Vector3 position = GetOrbPos(orb / 8, orb % 8) + Vector3.back * 2.2f;
                            EffectController.Default.CreateEffect(EffectController.EffectTypes.Explosion, game.GetOrb(orb / 8, orb % 8).Type, position);
                            SoundController.Default.PlayClip(orbChangeA);
                            StopShakingOrbs();
                            BackPhase();
                        }
                        else {
                            DidTryToChangeSpecial();
                            SoundController.Default.PlayClip(negativeA);
                        }
                    }
                }
                break;
        case TablePhase.OrbUnscrewSelect:
			// The tap up is acted on only when the touch began inside this phase.
			if(tapDown) {
				selectingOrb = true;
			}
			
                if(tapUp && selectingOrb) {
                    int orb = GetTouchedOrb(touchPos);

                    if(orb != noOrbTouched && game.Unscrew(orb / 8, orb % 8)) {
                        Vector3 position = GetOrbPos(orb / 8, orb % 8) + Vector3.back * 2.2f;
                        EffectController.Default.CreateEffect(EffectController.EffectTypes.ScrewExplosion, game.GetOrb(orb / 8, orb % 8).Type, position);
                        SoundController.Default.PlayClip(unscrewA);
                        StopShakingOrbs();
                        BackPhase();
                    }
                }
                break;
        case TablePhase.OrbDefuseSelect:
				if(tapDown) {
					selectingOrb = true;
				}
                
                if(tapUp && selectingOrb) {
                    int orb = GetTouchedOrb(touchPos);

                    if(orb != noOrbTouched && game.Defuse(orb / 8, orb % 8)) {
                        Vector3 position = GetOrbPos(orb / 8, orb % 8) + Vector3.back * 2.2f;
                        EffectController.Default.CreateEffect(EffectController.EffectTypes.Explosion, game.GetOrb(orb / 8, orb % 8).Type, position);
                        SoundController.Default.PlayClip(defuseA);
                        StopShakingOrbs();
                        BackPhase();
                    }
                }
                break;
        }
    }
    
    /// <summary>
    /// Black orbs get the purple particle material and all others the yellow one.
    /// </summary>
    void EmitParticles() {
        if(game.currentOrb.Type == BlastBall.OrbType.Black) {
            orbParticles.renderer.material = purple_material;
        }
        else {
            orbParticles.renderer.material = yellow_material;
        }
        
        orbParticles.Play();
    }
    
    /// <summary>
    /// Rebuilds the boost slots. Negative entries are hidden. Unscrew and defuse get two charges
    /// with counter sprite 1 (charges minus one). Undo gets counter sprite 0. Any other boost type
    /// shows no counter and its button is disabled. The array must be at least as long as
    /// selectedBoosts.
    /// </summary>
    void SetBoosts(int[] boosts) {
        unscrewsLeft    = 0;
        defusesLeft     = 0;
        for(int i = 0; i < selectedBoosts.Length; i++) {
            if(boosts[i] < 0) {
                selectedBoosts[i].Hide();
                boostCounters[i].RemoveSprite();
            }
            else {
                selectedBoosts[i].SetType(boosts[i]);

                if(boosts[i] == (int) BlastBall.BoostType.Unscrew) {
                    unscrewsLeft = 2;
                    boostCounters[i].SetSprite(1);
                    selectedBoosts[i].button.Enable();
                }
                else if(boosts[i] == (int) BlastBall.BoostType.Defuse) {
                    defusesLeft = 2;
                    boostCounters[i].SetSprite(1);
                    selectedBoosts[i].button.Enable();
                }
                else if(boosts[i] == (int) BlastBall.BoostType.Undo) {
                    boostCounters[i].SetSprite(0);
                    selectedBoosts[i].button.Enable();
                }
                else {
                    boostCounters[i].RemoveSprite();
                    selectedBoosts[i].button.Disable();
                }
            }
        }
    }
    
    /// <summary>
    /// In the scripted special steps only the one relevant square shakes, and the change steps use
    /// their own shake types regardless of the argument. Otherwise all twelve squares shake.
    /// </summary>
    void StartShakingOrbs(ShakeType shakeType) {
        if(CurrentTutorialPhase == TutorialPhase.SpecialRotateBall) {
            squares[game.GetSquareId(2,2)].SetShakeType(shakeType);
        }
        else if(CurrentTutorialPhase == TutorialPhase.SpecialRotateBall2) {
            squares[game.GetSquareId(1,2)].SetShakeType(shakeType);
        }
        else if(CurrentTutorialPhase == TutorialPhase.SpecialChangeBall) {
            squares[game.GetSquareId(2,1)].SetShakeType(ShakeType.TutorialChangeShake1);
        }
        else if(CurrentTutorialPhase == TutorialPhase.SpecialChangeBall2) {
            squares[game.GetSquareId(2,3)].SetShakeType(ShakeType.TutorialChangeShake2);
        }
        else {
            for(int i = 0; i < 12; i++) {
                squares[i].SetShakeType(shakeType);
            }    
        }
    }
    
    public void StopShakingOrbs() {
        for(int i = 0; i < 12; i++) {
            squares[i].SetShakeType(ShakeType.None);
        }
    }
    
    public void StopFlashingSquares(bool all) {
        for(int i = 0; i < 12; i++) {
            squares[i].StopFlashing(all);
        }
    }
    
    /// <summary>
    /// Runs for the phase being left, before the new phase is applied. Leaving unscrew or defuse
    /// selection ends the boost blink.
    /// </summary>
    void EndPhase(TablePhase phase) {
        switch(phase) {
        case TablePhase.OrbDefuseSelect:
            shouldBlinkBoost = false;
            break;
        case TablePhase.OrbUnscrewSelect:
            shouldBlinkBoost = false;
            break;
        }
    }

    public bool IsEnding {
        get {
            return (currentPhase == TablePhase.EndPhase);
        }
    }

    /// <summary>
    /// Performs exit handling for the old phase, entry effects for the new one, and only then
    /// stores it, so the SquareSelect case can still see that the orb was being held.
    /// </summary>
    void SetPhase(TablePhase phase) {
        calvovo.Tool.Log("TableScript - SetPhase: " + phase);
        EndPhase(currentPhase);
        
        switch(phase) {
        // NoPhase also detaches the particles and silences every looping sound.
        case TablePhase.NoPhase:
            for(int i = 0; i < 12; i++) {
                squares[i].RemoveFrame();
            }
            
            orbParticles.Stop();
            orbParticles.transform.parent = null;
            
            currentOrb.Deactivate();

            orbSlotEffect.StopFlashing(FadePhase.FadedOut);       
            
            clockTick.Stop();
            powerSquareSound.Stop();
            endingSound.Stop();
            orbHoldSound.Stop();
            break;
        case TablePhase.OrbPick:
            pauseButton.Enable();
            quitButton.Enable();
            
            orbSlotSquare.gameObject.SetActive(false);
            StopFlashingSquares(false);
            orbHoldSound.FadeOut();
            orbParticles.Stop();

            // During these tutorial steps the orb is not put back into its slot or reactivated.
            if(CurrentTutorialPhase != TutorialPhase.SpecialSquareSlide &&
               CurrentTutorialPhase != TutorialPhase.SpecialChangeBall2 &&
               CurrentTutorialPhase != TutorialPhase.TriggerExplode) 
            {
                currentOrb.transform.localPosition = orbSlotEffect.transform.position + Vector3.back * 0.1f;
                orbParticles.transform.parent = currentOrb.transform;
                orbParticles.transform.localPosition = Vector3.back * 0.1f;
                currentOrb.Activate();

                orbSlotEffect.StartFlashing();
            }
            
            // A screwed or bomb orb shows its info the first time one appears. If both apply, the
            // bomb info is set last and is the one shown.
            if(game.currentOrb.IsScrewed && !TutorialController.Done(TutorialTypes.ScrewTutorial)) {
                CurrentTutorialPhase = TutorialPhase.ScrewInfo;
                TutorialController.SetTutorial(TutorialTypes.ScrewTutorial, true);
            }
            
            if(game.currentOrb.HasBomb && !TutorialController.Done(TutorialTypes.BombTutorial)) {
                CurrentTutorialPhase = TutorialPhase.BombInfo;
                TutorialController.SetTutorial(TutorialTypes.BombTutorial, true);
            }
            break;
        case TablePhase.OrbMove:
            EmitParticles();
            orbSlotEffect.StopFlashing(FadePhase.FadedOut);
            pauseButton.Disable();
            quitButton.Disable();
            orbHoldSound.FadeIn();
            break;
        case TablePhase.SquareSelect:
            pauseButton.Enable();
            quitButton.Enable();
            
            orbParticles.transform.parent = null;
            currentOrb.Deactivate();
            orbParticles.Stop();          
            orbSlotEffect.StopFlashing(FadePhase.FadedOut);

            if(currentPhase == TablePhase.OrbMove) {
                orbHoldSound.FadeOut();
            }

            // Squares flash to invite a move only in Classic mode, or in the first tutorial after
            // turn 2.
            if(game.gameMode == BlastBall.GameMode.Classic || 
              (game.gameMode == BlastBall.GameMode.ClassicTutorial1 && game.Turns > 2))
            {
                for(int i = 0; i < 12; i++) {
                    squares[i].StartFlashing(false);
                }
            }
            
            orbSlotSquare.gameObject.SetActive(true);
            break;
        case TablePhase.SquareSlide:
            StopFlashingSquares(false);

            if(tutorialMode) {
                turnsSinceLastRow++;
            }
            break;
        case TablePhase.RotationSelect:
            orbSlotEffect.StopFlashing(FadePhase.FadedOut);
            StopFlashingSquares(true);
            StartShakingOrbs(ShakeType.OrbRotateShake);
            
            orbSlotSquare.gameObject.SetActive(false);
            break;
        case TablePhase.RotationPerform:
            StopShakingOrbs();
            break;
        case TablePhase.EndPhase:
            for(int i = 0; i < 12; i++) {
                squares[i].RemoveFrame();
            }
            
            orbParticles.Stop();
            orbParticles.transform.parent = null;
            currentOrb.Deactivate();
            orbSlotSquare.gameObject.SetActive(false);

            clockTick.FadeOut();
            powerSquareSound.Stop();
            endingSound.Stop();
            orbHoldSound.Stop();
            break;
        case TablePhase.OrbChangeSelect:
            orbSlotEffect.StopFlashing(FadePhase.FadedOut);
            StopFlashingSquares(true);
            StartShakingOrbs(ShakeType.OrbChangeShake);
            break;
        case TablePhase.OrbUnscrewSelect:
            orbSlotEffect.StopFlashing(FadePhase.FadedOut);
            StopFlashingSquares(true);
            StartShakingOrbs(ShakeType.UnscrewShake);
			selectingOrb = false;
            break;
        case TablePhase.OrbDefuseSelect:
            orbSlotEffect.StopFlashing(FadePhase.FadedOut);
            StopFlashingSquares(true);
            StartShakingOrbs(ShakeType.DefuseShake);
			selectingOrb = false;
            break;
        }
                       
        currentPhase = phase;
    }
    
    /// <summary>
    /// Returns from a special action to the phase matching the session's phase, then updates the
    /// tutorial hint.
    /// </summary>
    void BackPhase() {
        SetPhase(game.phase == BlastBall.GameSession.Phase.PlaceOrb ? TablePhase.OrbPick : TablePhase.SquareSelect);
        CheckTutorialPhase();
    }
    
    /// <summary>
    /// Pausing is ignored once the game is over or while an info popup is open. AppController is
    /// told whether this is the first game or a tutorial.
    /// </summary>
    public void TapPause() {      
        if(game.IsOver || 
           CurrentTutorialPhase == TutorialPhase.BombInfo || 
           CurrentTutorialPhase == TutorialPhase.ScrewInfo ||
           CurrentTutorialPhase == TutorialPhase.DefuseTutorial ||
           CurrentTutorialPhase == TutorialPhase.DefuseInfo) 
        {
            return;
        }
        
        isPaused = true;
        
        AppController.Default.Pause(true, firstGame || tutorialMode);
        powerSquareSound.FadeOut();
        endingSound.FadeOut();
        clockTick.FadeOut();
    }
    
    /// <summary>
    /// Update fades the power-square loop out again on the next frame if no power squares remain.
    /// </summary>
    public void TapResume() {
        isPaused = false;
        powerSquareSound.FadeIn();
        endingSound.FadeIn();
        clockTick.FadeIn();
    }
    
    /// <summary>
    /// In tutorials and the first game, quitting ends the tutorial flow. Otherwise it ends the
    /// round through AppController with false.
    /// </summary>
    public void TapQuitGame() {
        if(tutorialMode || firstGame) {
            AppController.Default.DidEndTutorial();
        }
        else {
            isPaused = false;
            SetPhase(TablePhase.EndPhase);
            AppController.Default.EndGame(game.GetEndType(), false);
        }
    }
     
    /// <summary>
    /// The EndPhase check keeps this from running twice. Bomb explosions are scheduled from the
    /// session's highest delay before the phase changes and the session finishes.
    /// </summary>
    void EndGame(bool fromPause, bool bombDelay) {
        if(currentPhase == TablePhase.EndPhase) {
            return;
        }

        if(bombDelay) {
            ExplodeBombs(game.GetHighestDelay());
        }
        
        SetPhase(TablePhase.EndPhase);
        
        game.FinishGame(fromPause, bombDelay);
    }
        
    /// <summary>
    /// The main blast comes at delay+1.0 s, the bomb is removed at delay+1.1 s, and four more
    /// blasts follow at delay+1.1..1.4 s, each jittered by up to ±0.5 units and pushed 2 units
    /// further toward -z. A missing bomb position only logs a warning.
    /// </summary>
    void ExplodeBombs(float delay) {
        BlastBall.Position pos = game.GetBombPos();

        if(pos == null) {
            Debug.LogWarning("TableScript - ExplodeBombs : Unable to find the exploding bomb.");
            return;
        }
        
        ObjectController.Default.CallBack(gameObject, "RemoveBomb", pos, delay + 1.1f);

        Vector3 position = GetOrbPos(pos.line, pos.column) + Vector3.back * 2f;
        ObjectController.Default.CallBack(gameObject, "BombExplosion", position, delay + 1.0f);

        for(int i = 0; i < 4; i++) {
            ObjectController.Default.CallBack(gameObject, "BombExplosion", position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), -2f), delay + 1.0f + 0.1f * (i + 1));
        }
    }

    void RemoveBomb(BlastBall.Position pos) {
        game.RemoveBomb(pos);
    }

    void BombExplosion(Vector3 pos) {
        EffectController.Default.CreateEffect(EffectController.EffectTypes.Explosion, pos);
        SoundController.Default.PlayClip(bombExplodeA);
    }

    void SaveDebugInfo() {
        PlayerPrefs.SetFloat("row5", timeBonusPerRow[0]);
        PlayerPrefs.SetFloat("row6", timeBonusPerRow[1]);
        PlayerPrefs.SetFloat("row7", timeBonusPerRow[2]);
        PlayerPrefs.SetFloat("row8", timeBonusPerRow[3]);
        PlayerPrefs.SetFloat("marble", timeBonusPerOrb);
    }

    /// <summary>
    /// Defaults are 3, 4, 5 and 6 for the row keys and 3 for the orb key. The array must already
    /// exist, which Reset ensures.
    /// </summary>
    void LoadDebugInfo() {
        timeBonusPerRow[0] = PlayerPrefs.HasKey("row5") ? PlayerPrefs.GetFloat("row5") : 3f;
        timeBonusPerRow[1] = PlayerPrefs.HasKey("row6") ? PlayerPrefs.GetFloat("row6") : 4f;
        timeBonusPerRow[2] = PlayerPrefs.HasKey("row7") ? PlayerPrefs.GetFloat("row7") : 5f;
        timeBonusPerRow[3] = PlayerPrefs.HasKey("row8") ? PlayerPrefs.GetFloat("row8") : 6f;
        timeBonusPerOrb = PlayerPrefs.HasKey("marble") ? PlayerPrefs.GetFloat("marble") : 3f;
    }
    
    /// <summary>
    /// FinishGame runs 0.5 s later, by name, after the game-over sound.
    /// </summary>
    void GameOverPhase() {
        SetPhase(TablePhase.EndPhase);
        CurrentTutorialPhase = TutorialPhase.None;
        
        SoundController.Default.PlayClip(gameOverSound);
        ObjectController.Default.CallBack(gameObject, "FinishGame", 0.5f);
    }
    
    public int GetScore() {
        return game.Score;
    }
    
    /// <summary>
    /// An ExtraScore boost adds a tenth of the score using integer division, so 1234 becomes
    /// 1234+123 = 1357. firstGame is cleared only after it has been passed to AppController.
    /// </summary>
    void FinishGame() {
        endScript.Reset();

        bool reward = false;

        for(int i = 0; i < currentBoosts.Length; i++) {
            if(currentBoosts[i] == (int) BlastBall.BoostType.ExtraScore) {
                reward = true;
                break;
            }
        }

        int finalScore = reward ? game.Score + (game.Score / 10) : game.Score;

        endScript.SetScore(finalScore, ballsPlaced, game.Rows);
        
        AppController.Default.FinishGame(finalScore);
        AppController.Default.EndGame(game.GetEndType(), firstGame);
        
        firstGame = false;
    }
    
    public void ShowEndInfo() {
        endScript.Show();
    }
    
    /// <summary>
    /// Hides squares, table and interface, drops the tutorial hint and fades every loop out, ready
    /// for the next Show.
    /// </summary>
    public void Clear() {
        for(int i = 0; i < 12; i++) {
            squares[i].Hide();
        }
        
        table.Hide(true);
        interfaces[0].Hide();

        orbParticles.transform.parent = null;
        currentOrb.Deactivate();
        
        CurrentTutorialPhase = TutorialPhase.None;
        orbHoldSound.FadeOut();
        powerSquareSound.FadeOut();
        endingSound.FadeOut();
        clockTick.FadeOut();

        StopShakingOrbs();
    }

    /// <summary>
    /// Checks are ordered: the scripted first three turns, then the row milestones (seven or more
    /// rows triggers the explosion), then generic hints that switch to "more rows" variants after
    /// more than five slides.
    /// </summary>
    void CheckTutorial1Phase() {
        if(game.Turns == 0 && game.phase == BlastBall.GameSession.Phase.PlaceOrb) {
            CurrentTutorialPhase = TutorialPhase.PlaceFirstBall;
        }   
        else if(game.Turns == 0 && game.phase == BlastBall.GameSession.Phase.SlideSquare) {
            CurrentTutorialPhase = TutorialPhase.MoveFirstSquare;
        }
        else if(game.Turns == 1 && game.phase == BlastBall.GameSession.Phase.PlaceOrb) {
            CurrentTutorialPhase = TutorialPhase.PlaceSecondBall;
        }
        else if(game.Turns == 1 && game.phase == BlastBall.GameSession.Phase.SlideSquare) {
            CurrentTutorialPhase = TutorialPhase.MoveSecondSquare;
        }
        else if(game.Turns == 2 && game.phase == BlastBall.GameSession.Phase.PlaceOrb) {
            CurrentTutorialPhase = TutorialPhase.PlaceThirdBall;
        }
        else if(game.Turns == 2 && game.phase == BlastBall.GameSession.Phase.SlideSquare) {
            CurrentTutorialPhase = TutorialPhase.MoveThirdSquare;
        }
        else if(game.Turns == 3 && game.phase == BlastBall.GameSession.Phase.PlaceOrb) {
            CurrentTutorialPhase = TutorialPhase.MoreRows;
            turnsSinceLastRow = 0;
        }
        else if(game.Rows >= 7) {
            CurrentTutorialPhase = TutorialPhase.TriggerExplode;
        }
        else if(game.Rows == 5 && !firstRow) {
            CurrentTutorialPhase = Phase == TablePhase.OrbPick ? TutorialPhase.PlaceBallRow5 : TutorialPhase.MoveSquareRow5;
            firstRow = true;
        }
        else if(game.Rows == 6 && !secondRow) {
            CurrentTutorialPhase = Phase == TablePhase.OrbPick ? TutorialPhase.PlaceBallRow6 : TutorialPhase.MoveSquareRow6;
            secondRow = true;
        }
        else if(game.Rows == 7 && !thirdRow) {
            CurrentTutorialPhase = Phase == TablePhase.OrbPick ? TutorialPhase.PlaceBallRow7 : TutorialPhase.MoveSquareRow7;
            thirdRow = true;
        }
        else if(game.phase == BlastBall.GameSession.Phase.PlaceOrb) {
            if(turnsSinceLastRow > 5) {
                CurrentTutorialPhase = TutorialPhase.MoreRowsWithOrb;
            }
            else {
                CurrentTutorialPhase = TutorialPhase.PlaceBall;
            }
        }
        else if(game.phase == BlastBall.GameSession.Phase.SlideSquare) {
            if(turnsSinceLastRow > 5) {
                CurrentTutorialPhase = TutorialPhase.MoreRowsWithSquare;
            }
            else {
                CurrentTutorialPhase = TutorialPhase.MoveSquare;
            }
        }
    }

    /// <summary>
    /// On turn 0 the slide phase walks through the specials in a fixed order using the tap flags.
    /// On turn 1 the second black special must be tapped before the explosion is triggered.
    /// </summary>
    void CheckTutorial2Phase() {
        if(game.Turns == 0 && game.phase == BlastBall.GameSession.Phase.PlaceOrb) {
            CurrentTutorialPhase = TutorialPhase.SpecialBalls;
        }   
        else if(game.Turns == 0 && game.phase == BlastBall.GameSession.Phase.SlideSquare) {
            if(!didTapFirstWhiteSpecial) {
                CurrentTutorialPhase = TutorialPhase.SpecialRotateBall;
            }
            else if(!didTapFirstBlackSpecial) {
                CurrentTutorialPhase = TutorialPhase.SpecialChangeBall;
            }
            else if(!didTapSecondWhiteSpecial) {
                CurrentTutorialPhase = TutorialPhase.SpecialRotateBall2;            
            }
            else {
                CurrentTutorialPhase = TutorialPhase.SpecialSquareSlide;
            }
        }
        else if(game.Turns == 1 && game.phase == BlastBall.GameSession.Phase.PlaceOrb) {
            if(!didTapSecondBlackSpecial) {
                CurrentTutorialPhase = TutorialPhase.SpecialChangeBall2;
            }
            else {
                CurrentTutorialPhase = TutorialPhase.TriggerExplode;
            }
        }
    }
    
    /// <summary>
    /// Outside the tutorials the hint is cleared, unless an info popup is open.
    /// </summary>
    void CheckTutorialPhase() {
        if(game.gameMode == BlastBall.GameMode.ClassicTutorial1) {
            CheckTutorial1Phase();
        }
        else if(game.gameMode == BlastBall.GameMode.ClassicTutorial2) {
            CheckTutorial2Phase();
        }
        else if(CurrentTutorialPhase != TutorialPhase.BombInfo &&
                CurrentTutorialPhase != TutorialPhase.ScrewInfo &&
                CurrentTutorialPhase != TutorialPhase.DefuseTutorial &&
                CurrentTutorialPhase != TutorialPhase.DefuseInfo) 
        {
            CurrentTutorialPhase = TutorialPhase.None;
        }
    }

    /// <summary>
    /// Set on the first blocked frame of a slide and cleared on release, so the negative sound
    /// plays once.
    /// </summary>
    bool squareBlocked = false;

    /// <summary>
    /// Shows the blocked-square hint only the first time, marking it done at once.
    /// </summary>
    public void DidBlockSquare() {
        if(!TutorialController.Done(TutorialTypes.BlockedSquareTutorial)) {
            TutorialController.SetTutorial(TutorialTypes.BlockedSquareTutorial, true);
            CurrentTutorialPhase = TutorialPhase.BlockedSquare;
        }
    }

    void DidTryToChangeSpecial() {
        if(!TutorialController.Done(TutorialTypes.ChangeSpecialTutorial)) {
            TutorialController.SetTutorial(TutorialTypes.ChangeSpecialTutorial, true);
            CurrentTutorialPhase = TutorialPhase.ChangeSpecial;
        }    
    }
    
    /// <summary>
    /// Chains the tutorials: the intro message starts tutorial 1, the mid message clears the table
    /// and starts tutorial 2, and the end message marks both tutorial flags done and starts a
    /// Classic game as the first game.
    /// </summary>
    public void DidCloseTutorialMessage() {
        if(CurrentTutorialPhase == TutorialPhase.TutorialMessage) {
            OverlayScript.Default.Hide();
            ObjectController.Default.CallBack(gameObject, "DelayedShow", BlastBall.GameMode.ClassicTutorial1, 0.5f);
        }
        else if(CurrentTutorialPhase == TutorialPhase.TutorialMidMessage) {
            OverlayScript.Default.Hide();
            Clear();
            ObjectController.Default.CallBack(gameObject, "DelayedShow", BlastBall.GameMode.ClassicTutorial2, 0.5f);
        }
        else if(CurrentTutorialPhase == TutorialPhase.TutorialEndMessage) {
            Clear();
            
            TutorialController.SetTutorial(TutorialTypes.GameTutorial, true);
            TutorialController.SetTutorial(TutorialTypes.FirstGame, true);
            
            firstGame = true;
            OverlayScript.Default.Hide();
            ObjectController.Default.CallBack(gameObject, "DelayedShow", BlastBall.GameMode.Classic, 1f);
        }
    }

    public void DelayedHide() {
        OverlayScript.Default.Hide();
    }

    /// <summary>
    /// Calls Show with check false so the intro message is not raised again.
    /// </summary>
    public void DelayedShow(BlastBall.GameMode tutorialType) {
        Show(tutorialType, null, false);
        CheckTutorialPhase();
    }

    public void DelayedFinish() {
        AppController.Default.DidEndTutorial();    
    }

    public bool IsInTutorialMode {
        get {
            return tutorialMode;
        }
    }

    public void DidTapBoost(int index) {
        if(CurrentTutorialPhase == TutorialPhase.BombInfo || 
           CurrentTutorialPhase == TutorialPhase.ScrewInfo ||
           CurrentTutorialPhase == TutorialPhase.DefuseTutorial ||
           CurrentTutorialPhase == TutorialPhase.DefuseInfo) 
        {
            return;
        }

        if(currentPhase == TablePhase.SquareSlide) {
            return;
        }   
    }
    
    /// <summary>
    /// Button indices 1..6 map to boost slots 0..5; negative indices are ignored. Unscrew and
    /// defuse act only when the session has screws or a bomb. They spend a charge, disable the
    /// button at zero, and start the blinking selection phase. Undo is single use and starts the
    /// rewind flash.
    /// </summary>
    public void DidReleaseBoost(int index) {
        if(CurrentTutorialPhase == TutorialPhase.BombInfo || 
           CurrentTutorialPhase == TutorialPhase.ScrewInfo ||
           CurrentTutorialPhase == TutorialPhase.DefuseTutorial ||
           CurrentTutorialPhase == TutorialPhase.DefuseInfo) 
        {
            return;
        }
        
        if(currentPhase == TablePhase.SquareSlide) {
            return;
        }

        if(index < 0) {
            index *= -1;
            index--;
            return;
        }
        
        index--;
        
        if(currentBoosts[index] == (int) BlastBall.BoostType.Unscrew && game.HasScrews) {
            unscrewsLeft--;
            boostCounters[index].SetSprite(unscrewsLeft - 1);
            
            if(unscrewsLeft == 0) {
                selectedBoosts[index].button.Disable();
            }

            SetPhase(TablePhase.OrbUnscrewSelect);
            shouldBlinkBoost = true;
            ObjectController.Default.CallBack(gameObject, "BlinkOffBoost", index, 0.2f);
        }
        else if(currentBoosts[index] == (int) BlastBall.BoostType.Defuse && game.HasBomb) {
            defusesLeft--;
            boostCounters[index].SetSprite(defusesLeft - 1);

            if(defusesLeft == 0) {
                selectedBoosts[index].button.Disable();
            }
            
            SetPhase(TablePhase.OrbDefuseSelect);
            shouldBlinkBoost = true;
            ObjectController.Default.CallBack(gameObject, "BlinkOffBoost", index, 0.2f);
        }
        else if(currentBoosts[index] == (int) BlastBall.BoostType.Undo) {
            boostCounters[index].RemoveSprite();
            selectedBoosts[index].button.Disable();
            StartRewindingGame();
            SoundController.Default.PlayClip(rewindA);
        }
    }
    
    /// <summary>
    /// Shows the icon and keeps blinking while shouldBlinkBoost is set. When blinking stops, an
    /// enabled slot ends visible here.
    /// </summary>
    void BlinkOnBoost(int index) {
        selectedBoosts[index].gameObject.SetActive(true);
        
        if(!shouldBlinkBoost && !selectedBoosts[index].button.IsDisabled) {
            return;
        }
        
        ObjectController.Default.CallBack(gameObject, "BlinkOffBoost", index, 0.2f);
    }

    /// <summary>
    /// Hides the icon and schedules the next show. When blinking stops, a disabled slot ends hidden
    /// here.
    /// </summary>
    void BlinkOffBoost(int index) {
        selectedBoosts[index].gameObject.SetActive(false);

        if(!shouldBlinkBoost && selectedBoosts[index].button.IsDisabled) {
            return;
        }
       
        ObjectController.Default.CallBack(gameObject, "BlinkOnBoost", index, 0.2f);
    }
    
    public void TapInfoContinue() {
        CurrentTutorialPhase = TutorialPhase.None;
    }
    
    /// <summary>
    /// Looks only at the first Undo slot. If its counter is still shown, the counter is removed and
    /// true is returned, so a true result spends the rewind.
    /// </summary>
    public bool HasRewind() {
        for(int i = 0; i < 6; i++) {
            if(currentBoosts[i] == (int) BlastBall.BoostType.Undo) {
                
                if(boostCounters[i].Index >= 0) {
                    boostCounters[i].RemoveSprite();
                    return true;
                }
                
                return false;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Each pop plays 0.03 higher; Update resets the pitch after two seconds.
    /// </summary>
    public void PlayPopOrb() {
        popOrbPitch += 0.03f;
        SoundController.Default.PlayClip(popOrbSound, 1f, popOrbPitch);
    }

    public void PlayPopSquare() {
		popSquarePitch += 0.03f;
        SoundController.Default.PlayClip(popSquareSound, 1f, popSquarePitch);
    }

    public bool IsPickingOrb {
        get {
            return currentPhase == TablePhase.OrbPick;
        }
    }

    public bool IsHoldingOrb {
        get {
            return currentPhase == TablePhase.OrbMove;
        }
    }

    public bool IsSelectingChangeOrb {
        get {
            return currentPhase == TablePhase.OrbChangeSelect;
        }
    }

    public bool IsSelectingRotationSquare {
        get {
            return currentPhase == TablePhase.RotationSelect;
        }
    }

    public bool FirstGame {
        get {
            return firstGame;
        }
    }

    public BlastBall.Direction LastMoveDirection {
        get {
            return lastMoveDirection;
        }
    }

    /// <summary>
    /// Commits the session's pending move the way a release does, without checking the result.
    /// </summary>
    void AutoMoveSquare() {
        game.UpdateMove();
        SetPhase(TablePhase.OrbPick);
        CheckTutorialPhase();
        SoundController.Default.PlayClip(squareSlideA);
    }

    int lastBannerUpdate = 0;
    int ballsPlaced = 0;
    public int rowsMade = 0;

    /// <summary>
    /// Boost presses and releases count only while picking an orb or selecting a square.
    /// </summary>
    public void DidPressButton(int index) {
        if(index > 0 && index <= 6) {
            if(currentPhase == TablePhase.OrbPick || currentPhase == TablePhase.SquareSelect) {
                DidTapBoost(index);
            }
        }
    }

    public void DidReleaseButton(int index) {
        if(index > 0 && index <= 6) {
            if(currentPhase == TablePhase.OrbPick || currentPhase == TablePhase.SquareSelect) {
                DidReleaseBoost(index);
            }
        }
        else {
            switch(index) {
                case 7: TapPause(); break; 
                case 8: TapPause(); break; 
                case 9: TapInfoContinue(); break; 
            }
        }
    }
}
