// Stand-in for the Unity 4 engine (not the engine itself): renderers draw nothing but keep what
// they would show; the camera maps the 800 × 600 screen to the world.
using System;

namespace UnityEngine {

	public class Renderer : Component {
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; }
		public int sortingOrder { get; set; }
		public Material material { get; set; }

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;

		public override Bounds bounds {
			get {
				Vector3 s = transform.WorldScale;
				Vector3 size = sprite != null ? sprite.bounds.size : Vector3.zero;
				return new Bounds(transform.position, new Vector3(size.x * s.x, size.y * s.y, 0));
			}
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextAlignment { Left, Center, Right }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class TextMesh : Component {
		public string text { get; set; } = string.Empty;
		public Color color { get; set; } = Color.white;
		public Font font { get; set; }
		public int fontSize { get; set; }
		public float characterSize { get; set; } = 1f;
		public float offsetZ { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public FontStyle fontStyle { get; set; }
	}

	public class Material : Object { }

	public class Font : Object {
		public Material material { get; set; } = new Material();
	}

	public class Texture : Object {
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture {
		Color[] _pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			_pixels = new Color[width * height];
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
			var block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++)
				for (int col = 0; col < blockWidth; col++)
					block[row * blockWidth + col] = _pixels[(y + row) * width + x + col];
			return block;
		}

		public void SetPixels(Color[] colors) {
			if (colors.Length != _pixels.Length) throw new ArgumentException("Array size must be at least width*height");
			Array.Copy(colors, _pixels, colors.Length);
		}

		/// <summary>
		/// Does nothing here, while Unity uploads the pixels to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }

		/// <summary>
		/// The pivot is ignored, so the bounds stay centred on the object, while in Unity the pivot
		/// shifts the sprite's bounds.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) {
			return new Sprite { texture = texture, rect = rect, textureRect = rect, pixelsPerUnit = pixelsPerUnit };
		}
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	/// <summary>Orthographic, looking along +z.</summary>
	public class Camera : Behaviour {
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;

		/// <summary>
		/// Returns the first enabled camera found on any live object, while Unity's Camera.main
		/// also requires the MainCamera tag.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects.ToArray()) {
					Camera c = go.destroyed ? null : go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 v) {
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * 2f * HalfWidth, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) {
			return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 p = transform.position;
			return new Vector3(((w.x - p.x) / (2f * HalfWidth) + 0.5f) * Screen.width, ((w.y - p.y) / (2f * orthographicSize) + 0.5f) * Screen.height, w.z - p.z);
		}

		public Ray ScreenPointToRay(Vector3 s) {
			// The ray starts at the camera's own z, while Unity starts an orthographic ray on the
			// near clip plane.
			return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward);
		}
	}
}
