/*
 * Extension methods cutting a rectangle of a sprite's texture into a new Sprite; the shorter
 * overloads default to a centred pivot and 128 pixels per unit.
 */
using UnityEngine;

public static class aSpriteEx
{
	public static Sprite GetArea(this Sprite sprite, Rect area)
	{
		return Sprite.Create(sprite.texture, area, new Vector2(0.5f, 0.5f), 128.0f);
	}
	
	public static Sprite GetArea(this Sprite sprite, Rect area, Vector2 pivot)
	{
		return Sprite.Create(sprite.texture, area, pivot, 128.0f);
	}

	public static Sprite GetArea(this Sprite sprite, Rect area, Vector2 pivot, float pixelsToUnits)
	{
		return Sprite.Create(sprite.texture, area, pivot, pixelsToUnits);
	}
}
