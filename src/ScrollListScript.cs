/*
 * Keeps a vertical list of entries cloned from playerEntry, spaced by distance below top and
 * shifted by scrollOffset, and shows it through scrollCamera in a screen region chosen per style.
 * When enabled with more entries than scrollDisplayLimit, a touch that starts inside a fixed world
 * box drags the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollListScript : MonoBehaviour {

    public GameObject playerEntry;
    public Camera scrollCamera;
    public float distance=1.0f;
    public float top;
    public int scrollDisplayLimit = 10;

    private List<GameObject> entriesList = new List<GameObject>();

    public Rect[] scrollArea;
    private bool isOn, isScrolling;
    private float scrollOffset, scrollTap;
    private int style;

    public GameObject AddEntry() {
        GameObject entry = (GameObject)GameObject.Instantiate(playerEntry);

        // A new entry follows the current scroll offset, so it lines up with the entries already
        // placed.
        entry.transform.position = new Vector3(0.0f, top - scrollOffset - entriesList.Count * distance, 0.0f);

        entriesList.Add(entry);

        return entry;
    }

    public void Clear() {
        for (int i = 0; i < entriesList.Count; i++) {
            GameObject.Destroy(entriesList[i]);
            entriesList[i] = null;
        }

        entriesList.Clear();
        scrollOffset = 0;
    }

    /// <summary>
    /// Turns the style's world-space rect, measured from the main camera's centre, into a viewport
    /// rect. With orthographic size 8 on a 9:16 screen the half-width is 4.5, so x -4.5 maps to 0.5
    /// + -4.5 / 9 = 0. Setting the scroll camera's size to half the rect height keeps the same
    /// world scale as the main camera.
    /// </summary>
    public void Enable(bool on, int style) {
        float height = Camera.main.orthographicSize, width = (float)Screen.width / (float)Screen.height * height;

        Rect selected = new Rect();
        selected.x = 0.5f + scrollArea[style].x / (2 * width);
        selected.y = 0.5f + scrollArea[style].y / (2 * height);
        selected.width = scrollArea[style].width / (2 * width);
        selected.height = scrollArea[style].height / (2 * height);

        scrollCamera.orthographicSize = scrollArea[style].height * 0.5f;
        scrollCamera.rect = selected;

        isOn = on;

        scrollCamera.gameObject.SetActive(isOn);
    }

	/// <summary>
	/// Clamps scrollOffset between (scrollDisplayLimit - count) * distance and 0, then repositions
	/// every entry. With 15 entries, a limit of 10 and distance 1, the range is -5 to 0.
	/// </summary>
	void ResetScroll() {
		if (scrollOffset > 0) {
            scrollOffset = 0;
		} else if (scrollOffset < (scrollDisplayLimit - entriesList.Count) * distance) {
            scrollOffset = (scrollDisplayLimit - entriesList.Count) * distance;
		}
		for (int i = 0; i < entriesList.Count; i++) {
			entriesList[i].transform.position = new Vector3(0.0f, top - scrollOffset - i*distance, 0.0f);
		}
	}
	
	void Update() {
		if (isOn && entriesList.Count > scrollDisplayLimit) {
			Vector3 tap = Vector3.zero;
			bool began = false, ended = false;
			
			if (Input.touchCount > 0) {
				began = Input.touches[0].phase == TouchPhase.Began;
				ended = Input.touches[0].phase == TouchPhase.Ended;
				
				Vector3 position = new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, -scrollCamera.transform.position.z);
				
				tap = scrollCamera.ScreenToWorldPoint(position);
			}
			
			// Currently scrolling?
			if (isScrolling) {
				// Released touch?
				if (ended) {
					isScrolling = false;
					return;
				}
				
				// Changed the scroll amount
				scrollOffset += scrollTap - tap.y;
				scrollTap = tap.y;
				
				ResetScroll();
				return;
			}
			
			// New touch?
			if (began && tap.x >= -3.2f && tap.x <= 3.2f && tap.y >= -15.1f && tap.y <= -10.2f) {
				isScrolling = true;
				scrollTap = tap.y;
			}
		}
	}
	
}
