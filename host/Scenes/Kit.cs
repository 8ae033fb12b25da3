using UnityEngine;

/// <summary>
/// Small builders for the host's scenes: what the Unity editor's scene files would hold.
/// </summary>
public static class Kit {
	public const int ButtonLayer = 18;

	// An active GameObject at a local position under parent (null: at the root).
	public static GameObject Object(string name, GameObject parent, float x, float y) {
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	// A SpriteRenderer on go with a blank sprite of that size in world units.
	public static SpriteRenderer Sprite(GameObject go, string spriteName, float width, float height) {
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		renderer.sprite = EngineHost.BlankSprite(spriteName, width, height);
		return renderer;
	}

	public static TextMesh Text(string name, GameObject parent, float x, float y, string text) {
		TextMesh mesh = Object(name, parent, x, y).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	// An aButton2 on layer 18 with a sprite per state (sprite, or button_<name>), a collider of the
	// sprite's size and colour scheme 0.
	public static aButton2 Button(string name, GameObject parent, float x, float y, int index, Component buttonDelegate,
		float width = 2.4f, float height = 1f, string sprite = null) {
		GameObject go = Object(name, parent, x, y);
		go.layer = ButtonLayer;
		string art = sprite ?? "button_" + name.ToLower().Replace(' ', '_');
		SpriteRenderer renderer = Sprite(go, art, width, height);
		aButton2 button = go.AddComponent<aButton2>();
		button.stateSprites = new UnityEngine.Sprite[] {
			renderer.sprite,
			EngineHost.BlankSprite(art + "_pressed", width, height),
			EngineHost.BlankSprite(art + "_disabled", width, height)
		};
		button.stateColors = new Color[3];
		button.colorScheme = 0;
		button.index = index;
		button.buttonDelegate = buttonDelegate;
		if(buttonDelegate != null)
			button.delegateObject = buttonDelegate.gameObject;
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1f);
		return button;
	}

	// The label child of a button (aButton2.Label finds it only once the button is active).
	public static TextMesh Label(aButton2 button, string text) {
		return Text(button.name + "Label", button.gameObject, 0f, 0f, text);
	}

	public static AudioClip Clip(string name) {
		return EngineHost.BlankClip(name, 0.5f);
	}
}
