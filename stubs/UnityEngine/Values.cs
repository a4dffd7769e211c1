// Stand-in for the game engine's value types, physics, GUI, textures and audio (UnityEngine, which is not
// rebuilt here). There is no renderer and no sound device: textures and GUI draw nothing, audio plays nothing.
// Physics.Raycast hits the box colliders of the loaded level; GUI.Button answers this frame's click.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}// end constructor

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}// end constructor

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * System.Math.Clamp(t, 0f, 1f); }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#})", x, y, z); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1) {
		}

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}// end constructor
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}// end constructor

		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}// end constructor
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		// The nearest collider whose box the ray crosses, in the plane of the box's centre.
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in Engine.All<Collider>()) {
				Vector3 centre = c.transform.position;
				Vector3 size = c.transform.lossyScale;
				float t = (centre.z - ray.origin.z) / ray.direction.z;
				Vector3 p = ray.origin + ray.direction * t;
				if (t >= 0 && t < nearest && System.Math.Abs(p.x - centre.x) <= size.x / 2 && System.Math.Abs(p.y - centre.y) <= size.y / 2) {
					nearest = t;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}// end Raycast
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}// end constructor

		public void SetPixel(int x, int y, Color color) {
		}

		public void Apply() {
		}
	}

	public enum ScaleMode { StretchToFill }

	public class GUIStyle {
	}

	// Rects count from the top of the screen, as the engine's GUI does.
	public static class GUI {
		public static void DrawTexture(Rect position, Texture image) {
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) {
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}// end Button
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool playOnAwake = true;

		public void Play() {
		}

		public void Stop() {
		}
	}
}
