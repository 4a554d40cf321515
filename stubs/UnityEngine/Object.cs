// Stand-in for the Unity 4 engine (not the engine itself): the object model that src/ and the
// player use. Objects, components, transforms, Instantiate with remapping and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		internal virtual bool IsDead { get { return destroyed; } }

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.IsDead;
			bool bNull = ReferenceEquals(b, null) || b.IsDead;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsDead); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only a GameObject or a Component can be cloned, and any other Object fails the cast with
		/// InvalidCastException; Unity's Instantiate clones any Object, such as a material.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = GameObject.CloneHierarchy(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map) {
				if (pair.Value is Component comp) Remap(comp, map);
			}
			copy.SetLive(true);
			return original is Component ? (Object)map[original] : copy;
		}

		/// <summary>Rewrites every field that points into the cloned hierarchy to the clone's counterpart.</summary>
		static void Remap(Component comp, Dictionary<object, object> map) {
			for (Type t = comp.GetType(); t != null && t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(comp);
					if (value == null) continue;
					if (value is Object o) {
						if (map.TryGetValue(o, out object mapped)) f.SetValue(comp, mapped);
					}
					else if (value is Array array) {
						Array fresh = (Array)array.Clone();
						for (int i = 0; i < fresh.Length; i++) {
							object item = fresh.GetValue(i);
							if (item != null && map.TryGetValue(item, out object m)) fresh.SetValue(m, i);
						}
						f.SetValue(comp, fresh);
					}
					else if (value is IList list && value.GetType().IsGenericType) {
						IList fresh = (IList)Activator.CreateInstance(value.GetType());
						foreach (object item in list) fresh.Add(item != null && map.TryGetValue(item, out object m) ? m : item);
						f.SetValue(comp, fresh);
					}
				}
			}
		}

		public static void Destroy(Object obj) {
			// A Transform is queued like any other component and is removed at the end of the
			// frame; Unity refuses to destroy a Transform and logs an error.
			if (!ReferenceEquals(obj, null)) Engine.destroyQueue.Add(obj);
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool live;
		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		GameObject(string name, bool register) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (register) SetLive(true);
		}

		void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		internal void SetLive(bool value) {
			if (live != value) {
				live = value;
				if (value) Engine.objects.Add(this); else Engine.objects.Remove(this);
			}
			foreach (Transform child in transform.children) child.gameObject.SetLive(value);
		}

		internal static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<object, object> map) {
			var copy = new GameObject(source.name, false);
			map[source] = copy;
			copy.components.Clear();
			foreach (Component c in source.components) {
				if (c.destroyed) continue;
				Component cc = c.CloneComponent();
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
				if (cc is Transform t) copy.transform = t;
			}
			copy.transform.children = new List<Transform>();
			copy.transform._parent = parent;
			if (parent != null) parent.children.Add(copy.transform);
			foreach (Transform child in source.transform.children) {
				if (!child.gameObject.destroyed) CloneHierarchy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			// The new component gets no Awake or OnEnable call here; Unity calls both at once for
			// a MonoBehaviour added to an active object.
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is TextMesh && GetComponent<MeshRenderer>() == null) AddComponent<MeshRenderer>();
			return c;
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) if (!c.destroyed && c is T t) return t;
			return null;
		}

		public T[] GetComponents<T>() where T : class {
			var found = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) found.Add(t);
			return found.ToArray();
		}

		public Component GetComponent(string type) {
			foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : class {
			var found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) where T : class {
			foreach (Component c in components) if (!c.destroyed && c is T t) found.Add(t);
			foreach (Transform child in transform.children) if (!child.gameObject.destroyed) child.gameObject.Collect(found);
		}

		public T GetComponentInParent<T>() where T : class {
			for (Transform t = transform; t != null; t = t._parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>
		/// A message that no component handles is silently ignored; Unity's default RequireReceiver
		/// option logs an error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value) { Send(methodName, value, false); }

		/// <summary>A prefab gets no messages; engine events (pointer, triggers) reach only behaviours that have started.</summary>
		internal void Send(string methodName, object value, bool startedOnly) {
			if (!live) return;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour mb && !c.destroyed && (mb.started || !startedOnly)) Engine.Call(c, methodName, value);
			}
		}

		/// <summary>Finds a live object by name, or by a path "Root/Child" from any object of the first name.</summary>
		public static GameObject Find(string name) {
			// A leading slash leaves the first part empty, so no object matches; in Unity a
			// leading slash names an object at the root of the hierarchy.
			string[] parts = name.Split(new[] { '/' }, 2);
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (go.destroyed || go.name != parts[0]) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.Find(parts[1]);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool IsDead { get { return destroyed || gameObject == null; } }

		internal virtual Component CloneComponent() { return (Component)MemberwiseClone(); }

		/// <summary>Engine-side work each frame (animations, particles); nothing for scripts.</summary>
		internal virtual void Tick() { }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() where T : class { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public GUIText guiText { get { return gameObject.guiText; } }
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>As the engine serializes: a project script's public fields are copied, its other fields start fresh.</summary>
		internal override Component CloneComponent() {
			var copy = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
			for (Type t = GetType(); t != typeof(Object); t = t.BaseType) {
				bool script = t.Assembly.GetName().Name == "Assembly-CSharp";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Private fields marked [SerializeField] start fresh here, and public fields
					// of every type are copied as references; Unity also copies private
					// [SerializeField] fields, skips [NonSerialized] fields and types it cannot
					// serialize, and copies serialized values deeply.
					if (f.IsPublic || !script) f.SetValue(copy, f.GetValue(this));
				}
			}
			copy.started = false;
			return copy;
		}
	}

	public class Transform : Component {
		internal Vector3 local;
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		Vector3 _scale = new Vector3(1, 1, 1);
		Vector3 _euler;

		/// <summary>World position: the parent's position plus its world scale times localPosition.</summary>
		public Vector3 position {
			// The parent's rotation plays no part; in Unity the local offset is also rotated by
			// the parent's rotation before it is added.
			get { return _parent != null ? _parent.position + Scaled(_parent.WorldScale, local) : local; }
			set {
				if (_parent == null) { local = value; return; }
				Vector3 d = value - _parent.position, s = _parent.WorldScale;
				local = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		internal Vector3 WorldScale { get { return _parent != null ? Scaled(_parent.WorldScale, _scale) : _scale; } }

		internal static Vector3 Scaled(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public Vector3 localPosition { get { return local; } set { local = value; } }

		public Vector3 localScale { get { return _scale; } set { _scale = value; } }

		public Vector3 eulerAngles {
			get { return _euler; }
			set { _euler = new Vector3(Normal(value.x), Normal(value.y), Normal(value.z)); }
		}

		static float Normal(float angle) {
			angle %= 360f;
			return angle < 0 ? angle + 360f : angle;
		}

		public Transform parent {
			get { return _parent; }
			set {
				Vector3 world = position;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				Transform next = null;
				foreach (Transform child in t.children) {
					if (!child.gameObject.destroyed && child.gameObject.name == part) { next = child; break; }
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }
	}
}
