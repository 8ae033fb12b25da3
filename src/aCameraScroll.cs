/*
 * Sizes a second orthographic camera to the scroll area's height and fits its viewport rect to
 * where the area's minimum corner lies through the main camera. With resetOnUpdate set, this fit
 * runs in Awake and again whenever the area's bounds change. An area starting below the screen
 * moves the camera up and pins the rect's bottom at 0.
 */
using UnityEngine;

public class aCameraScroll : aScroll
{
	public BoxCollider scrollArea;
	public Camera scrollCamera;
	protected Vector3 cameraPosition;
	public bool resetOnUpdate;

	protected Bounds scrollBounds = new Bounds();

	private void Awake()
	{
		base.Awake();

		scrollCamera.orthographicSize = scrollArea.size.y / 2;
		cameraPosition = scrollCamera.transform.position;

		if(resetOnUpdate)
		{
			scrollBounds = scrollArea.bounds;

			ResetCamera();
		}
	}

	private void LateUpdate()
	{
		if(resetOnUpdate && scrollBounds != scrollArea.bounds)
		{
			scrollBounds = scrollArea.bounds;
			
			ResetCamera();
		}
	}
	
	public void ResetCamera()
	{
		Vector3 position = Camera.main.WorldToScreenPoint(scrollBounds.min);
		Vector3 pointA = Camera.main.WorldToViewportPoint(scrollBounds.min);
		Vector3 pointB = Camera.main.WorldToViewportPoint(scrollBounds.size) - Vector3.one * 0.5f;

		if(pointA.y < 0)
		{
			scrollCamera.transform.position = cameraPosition + Vector3.up * (scrollBounds.size.y * -pointA.y/pointB.y);
			pointA.y = 0;
		}
		else
		{
			scrollCamera.transform.position = cameraPosition;
		}

		scrollCamera.rect = new Rect(pointA.x, pointA.y, pointB.x, pointB.y);
	}
}
