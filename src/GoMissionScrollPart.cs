/*
 * Assigns mission indices and labels to a scroll page's buttons, with pages reversed so shown
 * index 0 holds block 9.
 */
using UnityEngine;

public class GoMissionScrollPart : aRepeatingScrollPart
{
    public aButton[] missionButtons;
    public TextMesh proffesorChat;

    private int currentIndex = -1;

    public override void IsBeingShown(int index, bool refresh)
    {
        if (index == (9 - currentIndex) && !refresh)
            return;

        currentIndex = 9 - index;

        int count = missionButtons.Length;
        // For example, index 7 with 4 buttons gives block 2, so the buttons get indices 8 to 11.
        int baseIndex = currentIndex * count;

        for (int i = 0; i < count; ++i)
        {
            missionButtons[i].index = baseIndex + i;

            TextMesh mesh = missionButtons[i].GetComponentInChildren<TextMesh>();
            if (mesh != null)
            {
                // Shows DONE once Levels exceeds the index, otherwise the one-based mission
                // number.
                mesh.text = AppController.Default.Levels > (baseIndex + i) ? "DONE" : (baseIndex + i + 1).ToString();
            }
        }
    }
}
