// Stand-in for the Unity engine's renderers, text meshes, sprites, materials, textures and fonts.
// Nothing is drawn: only the values the scripts read back are kept.
// Written from the game's callers, not from Unity's source; only the members the scripts use.
using System;

namespace UnityEngine {
	public class Renderer : Component {
		Material ownMaterial;

		// Reading the material gives the renderer its own one (as Unity's `material` does).
		public Material material {
			get {
				if((object)ownMaterial == null)
					ownMaterial = new Material();
				return ownMaterial;
			}
			set { ownMaterial = value; }
		}

		public Bounds bounds { get { return WorldBounds(); } }

		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }

		// The world box around a local box, through the transform.
		internal static Bounds Around(Transform t, Vector3 localCenter, Vector3 localSize) {
			Vector3 h = localSize * 0.5f;
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for(int i = 0; i < 8; i++) {
				Vector3 corner = localCenter + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
				Vector3 w = t.TransformPoint(corner);
				min = Vector3.Min(min, w);
				max = Vector3.Max(max, w);
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public sealed class SpriteRenderer : Renderer {
		Sprite ownSprite;
		Color ownColor = Color.white;

		public Sprite sprite { get { return ownSprite; } set { ownSprite = value; } }
		public Color color { get { return ownColor; } set { ownColor = value; } }

		internal override Bounds WorldBounds() {
			if((object)ownSprite == null)
				return new Bounds(transform.position, Vector3.zero);
			Bounds b = ownSprite.bounds;
			return Around(transform, b.center, b.size);
		}

		internal override void CopyTo(Component clone) {
			SpriteRenderer r = (SpriteRenderer)clone;
			r.ownSprite = ownSprite;
			r.ownColor = ownColor;
		}
	}

	// The mesh renderer that Unity puts beside a TextMesh (reached only as `renderer`).
	internal sealed class TextRenderer : Renderer {
		internal override Bounds WorldBounds() {
			TextMesh text = GetComponent<TextMesh>();
			return text == null ? base.WorldBounds() : text.LocalBox(transform);
		}
	}

	// The renderer that Unity puts beside a ParticleSystem (reached only as `renderer`).
	internal sealed class ParticleRenderer : Renderer {
	}

	public enum TextAnchor {
		UpperLeft = 0,
		MiddleCenter = 4,
		MiddleRight = 5
	}

	public enum TextAlignment {
		Center = 1
	}

	public sealed class TextMesh : Component {
		// Approximate glyph box for the bounds: a line is 6.4 characterSize high, a glyph half as wide.
		const float LineHeight = 6.4f, GlyphWidth = 3.2f;

		string ownText = "";
		float ownCharacterSize = 1f;
		Color ownColor = Color.white;
		TextAnchor ownAnchor = TextAnchor.UpperLeft;

		public string text { get { return ownText; } set { ownText = value; } }
		public float characterSize { set { ownCharacterSize = value; } }
		public Color color { get { return ownColor; } set { ownColor = value; } }
		public TextAnchor anchor { set { ownAnchor = value; } }
		public TextAlignment alignment { set { } }
		public Font font { set { } }

		internal override void Attached() {
			if(gameObject.GetComponent<Renderer>() == null)
				gameObject.Attach(new TextRenderer());
		}

		internal Bounds LocalBox(Transform t) {
			string[] lines = (ownText ?? "").Replace("\r", "").Split('\n');
			int longest = 0;
			foreach(string line in lines)
				longest = Math.Max(longest, line.Length);
			if(ownText == null || ownText.Length == 0)
				return new Bounds(t.position, Vector3.zero);
			Vector3 size = new Vector3(longest * GlyphWidth * ownCharacterSize, lines.Length * LineHeight * ownCharacterSize, 0f);
			Vector3 center = Vector3.zero;
			int a = (int)ownAnchor;
			center.x = (a % 3 == 0 ? 0.5f : a % 3 == 1 ? 0f : -0.5f) * size.x;
			center.y = (a / 3 == 0 ? -0.5f : a / 3 == 1 ? 0f : 0.5f) * size.y;
			return Renderer.Around(t, center, size);
		}

		internal override void CopyTo(Component clone) {
			TextMesh m = (TextMesh)clone;
			m.ownText = ownText;
			m.ownCharacterSize = ownCharacterSize;
			m.ownColor = ownColor;
			m.ownAnchor = ownAnchor;
		}
	}

	public sealed class Material : Object {
		internal Material() { name = "Default-Material"; }

		public Color color { set { } }
	}

	public class Texture : Object {
	}

	public sealed class Texture2D : Texture {
		internal Texture2D(string name) { this.name = name; }
	}

	public sealed class Font : Object {
	}

	// Placeholder art: a name, a pixel rect and a size in world units.
	public sealed class Sprite : Object {
		Rect ownRect;
		Bounds ownBounds;
		Texture2D ownTexture;

		internal Sprite(string name, Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			this.name = name;
			ownTexture = texture;
			ownRect = rect;
			Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f);
			Vector3 center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f);
			ownBounds = new Bounds(center, size);
		}

		public Bounds bounds { get { return ownBounds; } }
		public Rect rect { get { return ownRect; } }
		public Texture2D texture { get { return ownTexture; } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			return new Sprite((object)texture == null ? "sprite" : texture.name, texture, rect, pivot, pixelsPerUnit);
		}
	}
}
