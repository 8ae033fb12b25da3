/*
 * Shows a boost indicator whose sprite, opacity and label follow a games-left count. Awake caches
 * the SpriteRenderer and a child TextMesh, and SetGamesLeft drives them through helpers that skip
 * a missing component.
 */
using UnityEngine;

public class BoostBar : MonoBehaviour
{
    public Sprite empty;
    public Sprite full;

    private SpriteRenderer spriteRenderer;
    private TextMesh label;

    public void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer == null)
        {
            Debug.LogWarning(name + " (BoostBar): does not have a SpriteRenderer attached.");
        }

        label = GetComponentInChildren<TextMesh>();
    }

    /// <summary>
    /// -1 shows the full sprite opaque, 0 the empty sprite opaque, and any other value the empty
    /// sprite at half alpha; only positive counts get label text, e.g. 3 shows ValueToScore(3).
    /// </summary>
    public void SetGamesLeft(int left)
    {
        if (left == 0)
        {
            SetSprite(empty);
            spriteRenderer.color = new Color(1, 1, 1, 1);
            SetText(string.Empty);
        }
        else if (left == -1)
        {
            SetSprite(full);
            spriteRenderer.color = new Color(1, 1, 1, 1);
            SetText(string.Empty);
        }
        else if (left < -1)
        {
            SetSprite(empty);
            spriteRenderer.color = new Color(1f, 1f, 1f, 0.5f);
            SetText(string.Empty);
        }
        else
        {
            SetSprite(empty);
            spriteRenderer.color = new Color(1f, 1f, 1f, 0.5f);
            SetText(calvovo.Functions.ValueToScore(left));
        }
    }

    private void SetSprite(Sprite sprite)
    {
        if (spriteRenderer == null)
            return;

        spriteRenderer.sprite = sprite;
    }

    private void SetText(string text)
    {
        if (label == null)
            return;

        label.text = text;
        // The label is tinted half-transparent white whatever the text is.
        label.color = new Color(1f, 1f, 1f, 0.5f);
    }
}
