using UnityEngine;

/// <summary>
/// Creates a blasting commbo effect (text -> explosion 1 -> explosion 2 -> explosion 3 -> new text)
/// </summary>
public class BlastLabel : MonoBehaviour
{
    private TextMesh		label;
    public AudioClip		blastSound;
    
    /// <summary>
    /// -1 means idle; 0 up to text.Length-1 is the index of the next character to reveal.
    /// </summary>
    private int				step = -1;
    private string			text = string.Empty;
    private Vector3			labelPosition = Vector3.zero;

    //
    //
    //#############################################################################################################    

    private void Awake()
    {
        // Reset and Show use label without a null check, so they need a TextMesh on this object.
        label = GetComponent<TextMesh>();
        
        if (label == null)
        {
            Debug.LogWarning("BlastLabel <"+name+"> : does not have a label");
        }
        else
        {
            labelPosition = label.transform.localPosition;
        }
    }

    /// <summary>
    /// Does not change step, so a running sequence carries on and reveals this new text.
    /// </summary>
    public void Reset(string text)
    {
        this.text = text;

        label.text = string.Empty;
    }

    /// <summary>
    /// Show text with blasting effect.
    /// </summary>
    public void Show(string text, float delay)
    {
        Debug.Log("showing");

        // if exploing - stop
        if (step >= 0) return;

        if (text != null)
        {
            this.text = text;
        }
        else
        {
            this.text = "000";
        }
        
        label.text = this.text;
        label.anchor = TextAnchor.MiddleCenter;

        // Half-width of the full text, measured while centered. With a right anchor, moving left
        // by it puts the right edge where the centered text's left edge would be.
        float w = label.renderer.bounds.extents.x;
        label.anchor = TextAnchor.MiddleRight;
        
        Vector3 pos = label.transform.position;
        pos.x -= w;
        
        label.transform.position = pos; 
        label.text = string.Empty;

        step = 0;   // start
        
        if (delay > 0)
        {
            // The method is referenced by its name string, so renaming ShowExplosion must update
            // this string.
            ObjectController.Default.CallBack(gameObject, "ShowExplosion", delay);
        }
        else
        {
            ShowExplosion();
        }
    }
    
    /// <summary>
    /// Stop if exploding.
    /// </summary>
    public void Stop()
    {
        // Callbacks already queued still fire, hit the step guard and end. The partial text and
        // the right anchor stay as they are.
        step = -1;
    }
    
    #region Animations

    /// <summary>
    /// Show explosion, and queue new cycle if it's not the last one
    /// </summary>
    private void ShowExplosion()
    {
        // sanity check (after time delay the value could change externally)
        if (step < 0 || step >= text.Length || label == null)
        {
            step = -1;
            return;
        }

        Vector3 pos = label.transform.position + Vector3.back * 0.1f;
        
        // The explosion is placed at the right edge of the text shown so far.
        pos.x = label.renderer.bounds.center.x + label.renderer.bounds.extents.x;
        
        EffectController.Default.CreateEffect(EffectController.EffectTypes.Explosion, pos);
        ObjectController.Default.CallBack(gameObject, "AddText", 0.05f);
        SoundController.Default.PlayClip(blastSound);
    }

    /// <summary>
    /// add text, and queue new cycle if it's not the last one
    /// </summary>
    private void AddText()
    {
        // sanity check (after time delay the value could change externally)
        if (step < 0 || step >= text.Length || label == null)
        {
            step = -1;
            return;
        }
        
        // For text "123": step 0 shows "1", step 1 shows "12", step 2 shows "123".
        label.text = text.Substring(0, step+1);
        
        step++;
        
        if (step >= text.Length)
        {
            step = -1;
            
            // Center the full text
            label.anchor = TextAnchor.MiddleCenter;
            label.alignment = TextAlignment.Center;
            // Restores the local position captured in Awake, undoing the world-space shift made in
            // Show.
            label.transform.localPosition = labelPosition;

            return;
        }
        
        ObjectController.Default.CallBack(gameObject, "ShowExplosion", 0.05f);
    }

    #endregion
}
