// Stand-in for the game engine's object model (UnityEngine, which is not rebuilt here): objects, game objects,
// components, behaviours, transforms, renderers, colliders and an orthographic camera. Nothing is drawn; Engine
// runs the frames and host/ builds the levels.
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }
		internal virtual bool dead { get { return destroyed; } }

		static bool Alive(Object o) { return (object)o != null && !o.dead; }

		// A destroyed object compares equal to null, as the scripts' lazy singletons expect.
		public static bool operator ==(Object a, Object b) {
			if (!Alive(a) || !Alive(b))
				return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}// end ==

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) {
			return Engine.Build(() => ((GameObject)original).Copy(null));
		}// end Instantiate

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			(go ?? ((Component)target).gameObject).kept = true;
		}// end DontDestroyOnLoad
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool _active = true;
		public Transform transform;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Add(this);
		}// end constructor

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool active { get { return _active; } set { _active = value; } }
		internal bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool Kept { get { return kept || transform.parent != null && transform.parent.gameObject.Kept; } }

		public void SetActiveRecursively(bool state) {
			_active = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}// end SetActiveRecursively

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			Attach(component);
			return component;
		}// end AddComponent

		void Attach(Component component) {
			component.go = this;
			components.Add(component);
			Engine.Awake(component);
		}// end Attach

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}// end GetComponent

		public Component GetComponent(string type) {
			foreach (Component c in components)
				if (c.GetType().Name == type)
					return c;
			return null;
		}// end GetComponent

		// What Instantiate does: the whole hierarchy with copies of each component's fields.
		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy._active = _active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component c in components)
				if (!(c is Transform))
					copy.Attach(c.Copy());
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}// end Copy
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.renderer; } }
		public NetworkView networkView { get { return go.GetComponent<NetworkView>(); } }
		public bool active { get { return go.active; } set { go.active = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		internal override bool dead { get { return (object)go == null || go.destroyed; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : Component {
			T found = go.active ? go.GetComponent<T>() : null;
			foreach (Transform child in transform.children)
				if ((object)found == null)
					found = child.GetComponentInChildren<T>();
			return found;
		}// end GetComponentInChildren

		internal Component Copy() {
			// Fields are copied shallowly: a list stays shared with the original, and a reference
			// to an object inside the copied hierarchy still points at the original one. Unity
			// instead gives the copy its own serialized lists and remaps such references to the
			// new objects.
			Component copy = (Component)MemberwiseClone();
			MonoBehaviour behaviour = copy as MonoBehaviour;
			if (behaviour != null)
				behaviour.started = false;
			return copy;
		}// end Copy
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void Invoke(string methodName, float time) {
			Engine.Invoke(this, methodName, time);
		}// end Invoke
	}

	// Position and scale compose down the hierarchy; eulerAngles is the object's own rotation, shown by `look`.
	public class Transform : Component {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		public Transform parent {
			get { return _parent; }
			set {
				Vector3 world = position;
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}// end parent

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set {
				if (_parent == null) {
					localPosition = value;
				} else {
					Vector3 d = value - _parent.position;
					Vector3 s = _parent.lossyScale;
					localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
				}
			}
		}// end position

		public Transform Find(string name) {
			foreach (Transform child in children)
				if (child.name == name)
					return child;
			return null;
		}// end Find

		/// <summary>
		/// Moves in world axes, ignoring the object's rotation, unlike Unity, whose Translate
		/// defaults to the object's own axes.
		/// </summary>
		public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }
		public void Rotate(float x, float y, float z) { eulerAngles += new Vector3(x, y, z); }
	}

	public class Material {
		public Color color = new Color(1, 1, 1);
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	// A box of the object's size (its scale) around its position.
	public class Collider : Component {
	}

	// Orthographic, looking along +z; orthographicSize is half the screen's height in world units.
	public class Camera : Component {
		public float orthographicSize = 5;

		/// <summary>
		/// The first active Camera component in the scene with no tag check, unlike Unity, which
		/// takes the camera tagged MainCamera.
		/// </summary>
		public static Camera mainCamera { get { return (Camera)Engine.Find("Camera"); } }

		float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 c = transform.position;
			float k = PixelsPerUnit;
			return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) / k, c.y + (p.y - Screen.height / 2f) / k, c.z), new Vector3(0, 0, 1));
		}// end ScreenPointToRay

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			float k = PixelsPerUnit;
			return new Vector3(Screen.width / 2f + (p.x - c.x) * k, Screen.height / 2f + (p.y - c.y) * k, p.z - c.z);
		}// end WorldToScreenPoint
	}
}
