/*
 * Runs a modal overlay. Its bubble sprites grow from scale 0 to 17 and shrink back in FixedUpdate,
 * and the content chosen by OverlayStyle fades in on top: title, message, optional extra objects,
 * info text and up to two buttons. Show starts the grow and queues ShowText 1 s later, which fills
 * the content and fades it in. Hide fades the content out, and 0.5 s later HideBubbles starts the
 * shrink. All these paths share currentTransition (0 idle, 1 showing, 2 hiding) and modifier, the
 * size change per step. Button releases go to DidTapOkButton or DidTapCancelButton, which send a
 * one-shot registered message or else hide.
 */
using UnityEngine;

public class OverlayScript : aBranch, aButtonDelegate
{
    public Transform[] bubbles;
    public aButton2 okButton, cancelButton;
    public TextMesh titleLabel, messageLabel, okButtonLabel, cancelButtonLabel;
    public MissionTreeScript missionTree;
    public GameObject infoText;
    public DailyBonusMenuScript bonusMenu;
    
    public GameObject[] extraObjects, imageTips;
    public BoxCollider overlayCollider;
    public LanguageMenuScript languageMenu;
    /// <summary>
    /// HighScore thresholds that choose the tip category in ShowText: below 6000 gives category 0,
    /// 6000 to 12999 gives 1, and 13000 or more gives 2.
    /// </summary>
    public const int tipScoreLimit1 = 6000, tipScoreLimit2 = 13000;
    
    /// <summary>
    /// Indexed by (int)style, each entry gives the extraObjects index shown with that style, or -1
    /// for none. ShowText and HideText also skip any index at or past extraObjects.Length. This
    /// table and showInfo both have 24 entries, so style values must stay below 24.
    /// </summary>
    private static int[] extra = new int[] {
        -1,
        1,
        0,
        1,
        1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        1,
        3,
        4,
        -1,
        5,
        -1,
        6,
    };

    /// <summary>
    /// Indexed by (int)style, each entry says whether infoText fades in with that style; HideText
    /// fades it out again.
    /// </summary>
    private static bool[] showInfo = new bool[] {
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        true,
        true,
        false,
        true,
    };
    
    /// <summary>
    /// Size change added on each FixedUpdate: 0.4 while growing, -0.8 while shrinking, and 0 when
    /// idle or when only the text is changing.
    /// </summary>
    private float modifier;
    private const float modifierValue = 0.4f;
    /// <summary>
    /// Bubble scale, kept between 0 and maxSize. Growing from 0 takes 43 fixed steps, since 42 ×
    /// 0.4 = 16.8 is still below 17. Shrinking from 17 takes 22 steps, since 21 × 0.8 = 16.8 leaves
    /// 0.2.
    /// </summary>
    private float currentSize;
    private const float maxSize = 17.0f;
    /// <summary>
    /// 0 means idle, 1 means growing or showing content, and 2 means hiding. FixedUpdate does
    /// nothing at 0, and Show refuses to start while this is nonzero.
    /// </summary>
    private int currentTransition;
    private bool isShowing;
    private OverlayStyle style;
    
    /// <summary>
    /// Callback stored by Show and broadcast by DidFinishTransition. Nothing clears it after the
    /// grow, so it fires again when a later shrink finishes, unless ShowDailyBonus has nulled it.
    /// </summary>
    private GameObject callbackTarget;
    private string callbackMethod;
    
    /// <summary>
    /// Tap callbacks registered through SetTapCallback, one pair per button. The Set flags record a
    /// registration, and a tap on either button clears both pairs.
    /// </summary>
    private GameObject okCallbackTarget;
    private string okCallbackMethod;
    private bool okCallbackSet;
    
    private GameObject cancelCallbackTarget;
    private string cancelCallbackMethod;
    private bool cancelCallbackSet;
    
    /// <summary>
    /// The constructor stores each instance in the static Default, so the overlay constructed last
    /// is the one reached through it.
    /// </summary>
    public OverlayScript()
    {
        Default = this;
    }
    
    /// <summary>
    /// Moves each bubble to a random spot in x -4..4, y -6..6 and collapses it to zero scale before
    /// an opening.
    /// </summary>
    public void ResetPositions()
    {
        for(int i=0; i<bubbles.Length; i++)
        {
            bubbles[i].localPosition = GenerateBubblePosition();
            bubbles[i].localScale = new Vector3(0f, 0f, 1f);
        }
    }
    
    /// <summary>
    /// Advances the active transition by one step. Crossing maxSize or 0 clamps the size, ends the
    /// transition and sets isShowing. While only the text is hiding, modifier is 0 and the size
    /// stays at 17, so the transition ends only after HideBubbles sets a negative modifier.
    /// </summary>
    private void FixedUpdate()
    {
        if(currentTransition == 0)
        {
            return;
        }
        
        currentSize += modifier;
        if(currentSize > maxSize)
        {
            currentSize = maxSize;
            DidFinishTransition();
            isShowing = true;
        }
        else if(currentSize < 0f)
        {
            currentSize = 0f;
            DidFinishTransition();
            isShowing = false;
        }
        
        // Every bubble gets the same scale on each step, including the clamped final value.
        for(int i=0; i<bubbles.Length; i++)
        {
            bubbles[i].localScale = new Vector3(currentSize, currentSize, 1f);
        }
    }
    
    /// <summary>
    /// State goes back to idle before the broadcast, so a callback may call Show again.
    /// BroadcastMessage reaches the target and its children.
    /// </summary>
    private void DidFinishTransition()
    {
        modifier = 0f;
        currentTransition = 0;
        if(callbackTarget != null && callbackMethod != null)
        {
            callbackTarget.BroadcastMessage(callbackMethod);
        }
    }
    
    /// <summary>
    /// Ignored while any transition runs. Otherwise it places the overlay at z = depth, stores the
    /// callback, grows from the current size and enables the collider. ShowText is queued 1 s later
    /// unless style is None.
    /// </summary>
    public void Show(OverlayStyle style, float depth, GameObject callbackTarget, string callbackMethod)
    {
        if(currentTransition != 0)
        {
            return;
        }
        
        transform.position = new Vector3(0f, 0f, depth);
        ResetPositions();
        
        this.callbackTarget = callbackTarget;
        this.callbackMethod = callbackMethod;

        currentTransition = 1;
        modifier = modifierValue;
        overlayCollider.gameObject.SetActive(true);
        
        this.style = style;
        if(style != OverlayStyle.None)
        {
            // show text with delay
            ObjectController.Default.CallBack(gameObject, "ShowText", 1f);
        }
    }

    public void Show(OverlayStyle style, float depth)
    {
        Show(style, depth, null, null);
    }

    public void Show(OverlayStyle style)
    {
        Show(style, -4.8f, null, null);
    }

    public void Show()
    {
        Show(OverlayStyle.None, -4.8f, null, null);
    }
    
    /// <summary>
    /// Swaps content without touching the bubbles. HideText must run first because it fades out the
    /// old style's extra object and info text by reading the old style; only then is the new style
    /// stored and ShowText queued for 1 s later.
    /// </summary>
    public void Switch(OverlayStyle style)
    {
        HideText();
        this.style = style;
        currentTransition = 1;
        if(style != OverlayStyle.None)
        {
            // show text with delay
            ObjectController.Default.CallBack(gameObject, "ShowText", 1f);
        }
    }

    /// <summary>
    /// button 0 registers the ok callback; any other value registers the cancel callback.
    /// </summary>
    public void SetTapCallback(int button, GameObject tapCallbackTarget, string tapCallbackMethod, bool shouldHideOnTap)
    {
        if(button == 0) // Ok Button
        {
            okCallbackTarget = tapCallbackTarget;
            okCallbackMethod = tapCallbackMethod;
            okCallbackSet = true;
        }
        else // Cancel Button
        {
            cancelCallbackTarget = tapCallbackTarget;
            cancelCallbackMethod = tapCallbackMethod;
            cancelCallbackSet = true;
        }
    }

    public void SetTapCallback(int button, GameObject tapCallbackTarget, string tapCallbackMethod)
    {
        SetTapCallback(button, tapCallbackTarget, tapCallbackMethod, true);
    }
    
    /// <summary>
    /// Fades out the labels, any active buttons, the style's extra object and the info text over
    /// 0.5 s. A second call while already hiding does nothing. It reads extra and showInfo with the
    /// current style, so style is reset to None only at the end.
    /// </summary>
    private void HideText()
    {
        if(currentTransition == 2)
        {
            return;
        }
        
        currentTransition = 2;
        iTween.FadeTo(titleLabel.gameObject, 0f, 0.5f);
        iTween.FadeTo(messageLabel.gameObject, 0f, 0.5f);
        if(okButton.gameObject.activeInHierarchy)
        iTween.FadeTo(okButton.gameObject, 0f, 0.5f);
        if(cancelButton.gameObject.activeInHierarchy)
        iTween.FadeTo(cancelButton.gameObject, 0f, 0.5f);
        
        // The buttons are deactivated once their 0.5 s fade has ended.
        Callback(HideButtons).After(0.5f);
        
        int extraIndex = extra[(int)style];
        if(extraIndex >= 0 && extraIndex < extraObjects.Length)
        {
            // DidHideExtra receives extraIndex through oncompleteparams and deactivates that
            // object when the fade completes.
            iTween.FadeTo(extraObjects[extraIndex], iTween.Hash("alpha", 0f, "time", 0.5f, "oncomplete", "DidHideExtra", "oncompletetarget", gameObject, "oncompleteparams", extraIndex));
        }
        
        if(showInfo[(int)style])
        {
            iTween.FadeTo(infoText, 0f, 0.5f);
        }
        
        style = OverlayStyle.None;
    }
    
    private void HideButtons()
    {
        okButton.gameObject.SetActive(false);
        cancelButton.gameObject.SetActive(false);
    }
    
    private void DidHideExtra(int index)
    {
        extraObjects[index].SetActive(false);
    }

    /// <summary>
    /// Starts the text fade at once and the bubble shrink 0.5 s later, when the fades are done.
    /// </summary>
    public void Hide(GameObject callbackTarget, string callbackMethod)
    {
        HideText();

        // hide bubbles with delay
        ObjectController.Default.CallBack(gameObject, "HideBubbles", 0.5f);
    }

    public void Hide()
    {
        Hide(null, null);
    }
    
    private Vector3 GenerateBubblePosition()
    {
        return new Vector3(Random.Range(-4.0f, 4.0f), Random.Range(-6.0f, 6.0f), 0.0f);
    }
    
    /// <summary>
    /// Shows ok when the style has button-0 text and cancel when it has button-1 text. With ok
    /// alone, ok is centred at x 0, or placed at x 2 for tip, tutorial and boost-tutorial styles.
    /// With both, ok goes to x 2 and cancel to x -2. Each shown button starts at alpha 0 and fades
    /// to 1 over 0.5 s.
    /// </summary>
    private void ShowButtons(OverlayStyle style)
    {
        if(LanguageScript.GetButtonText((int)style, 0) != null)
        {
            okButton.gameObject.SetActive(true);
            iTween.FadeUpdate(okButton.gameObject, 0f, 0f);
        }
        
        if(LanguageScript.GetButtonText((int)style, 1) != null)
        {
            cancelButton.gameObject.SetActive(true);
            iTween.FadeUpdate(cancelButton.gameObject, 0f, 0f);
        }
        else
        {
            cancelButton.gameObject.SetActive(false);
        }
        if(LanguageScript.GetButtonText((int)style, 1) == null)
        {
                if(LanguageScript.GetButtonText((int)style, 0) != null)
            {
                    if (style == OverlayStyle.TipMessage || style == OverlayStyle.TutorialIntro || style == OverlayStyle.TutorialMid || style == OverlayStyle.TutorialEnd || style == OverlayStyle.BoostTutorial) {
                        okButton.transform.localPosition = new Vector3(2.0f, -6.0f, -0.1f);
                    } else {
                        okButton.transform.localPosition = new Vector3(0.0f, -6.0f, -0.1f);
                    }
                okButtonLabel.text = LanguageScript.GetButtonText((int)style, 0);
                iTween.FadeTo(okButton.gameObject, 1f, 0.5f);
            }
        }
        else
        {
            okButton.transform.localPosition = new Vector3(2.0f, -6.0f, -0.1f);
            okButtonLabel.text = LanguageScript.GetButtonText((int)style, 0);
            iTween.FadeTo(okButton.gameObject, 1f, 0.5f);
            
            cancelButton.transform.localPosition = new Vector3(-2.0f, -6.0f, -0.1f);
            cancelButtonLabel.text = LanguageScript.GetButtonText((int)style, 1);
            iTween.FadeTo(cancelButton.gameObject, 1f, 0.5f);
        }
    }
    
    /// <summary>
    /// Fills the content for the current style and fades it in; Show, Switch and ShowDailyBonus
    /// call it through a delayed callback. The labels are first forced to alpha 0 so the fade
    /// starts from invisible.
    /// </summary>
    public void ShowText()
    {
        iTween.FadeUpdate(titleLabel.gameObject, 0f, 0f);
        iTween.FadeUpdate(messageLabel.gameObject, 0f, 0f);
        
        titleLabel.text = LanguageScript.GetText(LanguageScript.StringType.OverlayTitles, (int)style);
        
        if(style == OverlayStyle.LanguageMessage)
        {
            languageMenu.Reset();
        }
        else if(style == OverlayStyle.TipMessage)
        {
            if (AppController.Default.HighScore < tipScoreLimit1)
            {
                string tip = GetTip(0);
                if(tip != null)
                {
                    messageLabel.text = tip;
                }
                else
                {
                    int selectImageTip = Random.Range(0, imageTips.Length);
                    imageTips[selectImageTip].SetActive(true);
                    titleLabel.gameObject.SetActive(true);
                    titleLabel.text = LanguageScript.GetText(LanguageScript.StringType.ImageTipTitles, selectImageTip);
                }
            }
            else if (AppController.Default.HighScore >= tipScoreLimit1 && AppController.Default.HighScore < tipScoreLimit2)
            {
                string tip = GetTip(1);
                if(tip != null)
                {
                    messageLabel.text = tip;
                }
                else
                {
                    int selectImageTip = Random.Range(0, imageTips.Length);
                    imageTips[selectImageTip].SetActive(true);
                    titleLabel.gameObject.SetActive(true);
                    titleLabel.text = LanguageScript.GetText(LanguageScript.StringType.ImageTipTitles, selectImageTip);
                }
            }
            else if (AppController.Default.HighScore >= tipScoreLimit2)
            {
                messageLabel.text = GetTip(2);
            }
        }
        else
        {
            messageLabel.text = LanguageScript.GetText(LanguageScript.StringType.OverlayMessages, (int)style);
        }
        
        iTween.FadeTo(titleLabel.gameObject, 1f, 0.5f);
        iTween.FadeTo(messageLabel.gameObject, 1f, 0.5f);
        
        // The extra object is made transparent before it is activated, so it never appears at full
        // alpha before the fade.
        int extraIndex = extra[(int)style];
        if(extraIndex >= 0 && extraIndex < extraObjects.Length)
        {
            GameObject g = extraObjects[extraIndex];
            iTween.FadeUpdate(g, 0, 0);
            g.SetActive(true);
            iTween.FadeTo(g, 1f, 0.5f);
        }
        
        if(style == OverlayStyle.Missions)
        {
            missionTree.SetLevel(AppController.Default.Levels);
            missionTree.Run();
        }
        
        // These end-of-session styles rebuild the mission tree at the current level, as Missions
        // does.
        if(style == OverlayStyle.SessionDone || style == OverlayStyle.BombEnding || style == OverlayStyle.BombRewindEnding || style == OverlayStyle.TableFillup)
        {
            missionTree.SetLevel(AppController.Default.Levels);
            missionTree.Run();
        }
        
        if(showInfo[(int)style])
        {
            iTween.FadeUpdate(infoText, 0, 0);
            infoText.SetActive(true);
            iTween.FadeTo(infoText, 1f, 0.5f);
        }
        
        ShowButtons(style);
    }
    
    /// <summary>
    /// Runs 0.5 s after Hide. It clears and deactivates all content, starts the shrink at -0.8 per
    /// step, which is twice the grow rate, and disables the overlay collider.
    /// </summary>
    public void HideBubbles()
    {
        titleLabel.text = string.Empty;
        messageLabel.text = string.Empty;
        
        okButton.gameObject.SetActive(false);
        cancelButton.gameObject.SetActive(false);
        foreach(GameObject g in extraObjects)
        {
            if(g != null)
            {
                g.SetActive(false);
            }
        }
        foreach(GameObject g in imageTips)
        {
            g.SetActive(false);
        }

        infoText.SetActive(false);
        currentTransition = 2;
        modifier = -0.8f;
        overlayCollider.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Sends the ok message to the target alone (SendMessage, not a broadcast), or hides the
    /// overlay when nothing is registered. Both registrations are then cleared, so a tap callback
    /// fires at most once and must be registered again for the next overlay.
    /// </summary>
    public void DidTapOkButton()
    {
        Debug.Log("OverlayScript.DidTapOkButton() - okCallbackTarget: " + okCallbackTarget + ", okCallbackMethod: " + okCallbackMethod);
        
        if(okCallbackTarget != null && okCallbackMethod != null)
        {
            okCallbackTarget.SendMessage(okCallbackMethod);
        }
        else
        {
            Hide();
        }
        
        if(okCallbackSet)
        {
            SetTapCallback(0, null, null);
        }
        
        okCallbackSet = false;
        
        if(cancelCallbackSet)
        {
            SetTapCallback(1, null, null);
        }
        
        cancelCallbackSet = false;
    }
    
    /// <summary>
    /// Works like DidTapOkButton for the cancel registration, and it also clears both
    /// registrations.
    /// </summary>
    public void DidTapCancelButton()
    {
        Debug.Log("OverlayScript.DidTapCancelButton() - cancelCallbackTarget: " + cancelCallbackTarget + ", cancelCallbackMethod: " + cancelCallbackMethod);
        
        if(cancelCallbackTarget != null && cancelCallbackMethod != null)
        {
            cancelCallbackTarget.SendMessage(cancelCallbackMethod);
        }
        else
        {
            Hide();
        }
        
        if(okCallbackSet)
        {
            SetTapCallback(0, null, null);
        }
        
        okCallbackSet = false;
        
        if(cancelCallbackSet)
        {
            SetTapCallback(1, null, null);
        }
        
        cancelCallbackSet = false;
    }
    
    /// <summary>
    /// True from the start of a grow until a shrink has finished, and during any text-only
    /// transition.
    /// </summary>
    public bool IsShowing
    {
        get
        {
            return isShowing || currentTransition != 0;
        }
    }
    
    /// <summary>
    /// Categories 0 and 1 return null on a coin flip, since Random.Range(0, 2) yields 0 or 1, and
    /// ShowText takes null to mean an image tip. Every other category goes straight to
    /// LanguageScript.
    /// </summary>
    private string GetTip(int category)
    {
        if(category == 0 || category == 1)
        {
            if(Random.Range(0, 2) == 0)
            {
                return null;
            }
        }
        return LanguageScript.GetTip(category);
    }
    
    /// <summary>
    /// With isSwitching, it swaps the content of an open overlay the way Switch does. Otherwise the
    /// bubbles jump straight to full size with no grow animation: DidFinishTransition marks the
    /// transition as done, and the text follows 0.2 s later.
    /// </summary>
    public void ShowDailyBonus(int day, bool isSwitching=false)
    {
        if(isSwitching)
        {   HideText();
            style = OverlayStyle.DailyBonusMessage;
            currentTransition = 1;
            ObjectController.Default.CallBack(gameObject, "ShowText", 1f);
            
            bonusMenu.SetState(day);
        }
        else
        {
            overlayCollider.gameObject.SetActive(true);
            ResetPositions();
            bonusMenu.SetState(day);
            
            currentSize = maxSize;
            // This opening has no callback of its own; an earlier Show's target is not called again.
            callbackTarget = null;
            DidFinishTransition();
            isShowing = true;
            for(int i=0; i<bubbles.Length; i++)
            {
                bubbles[i].localScale = new Vector3(currentSize, currentSize, 1f);
            }
            
            style = OverlayStyle.DailyBonusMessage;
            ObjectController.Default.CallBack(gameObject, "ShowText", 0.2f);
        }
    }
    
    public OverlayStyle GetStyle()
    {
        return style;
    }

    #region aButtonDelegate members

    public void DidPressButton(int index)
    {
    }

    /// <summary>
    /// Only releases act: index 1 is ok, index 2 is cancel, and other indexes do nothing.
    /// </summary>
    public void DidReleaseButton(int index)
    {
        if(index == 1) // ok button
        {
            DidTapOkButton();
        }
        else if(index == 2) // cancel button
        {
            DidTapCancelButton();
        }
    }

    #endregion
    
    public static OverlayScript Default;
    
}
