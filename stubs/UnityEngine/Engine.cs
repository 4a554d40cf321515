// Stand-in for the Unity 4 engine (not the engine itself): the player loop that the engine would
// run. Scenes are built by the player program through SceneBuilder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<string> guiLog = new List<string>();
		static int? _pendingLevel;
		static bool _queuedDown, _queuedUp;
		static readonly List<KeyCode> _queuedKeys = new List<KeyCode>();
		static Collider _hovered;
		static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Builds the objects of the scene with the given build index.</summary>
		public static Action<int> SceneBuilder;

		/// <summary>What GUI drew on the last frame: window titles, button and field texts.</summary>
		public static IList<string> GuiLog { get { return guiLog; } }

		/// <summary>Every live object, in the order it was made.</summary>
		public static IList<GameObject> LiveObjects { get { return objects.Where(o => !o.destroyed).ToList(); } }

		/// <summary>Forgets every object and input, reads the saved prefs again and loads the scene.</summary>
		public static void Start(int level) {
			destroyQueue.Clear();
			_pendingLevel = null;
			_queuedDown = _queuedUp = false;
			_queuedKeys.Clear();
			Input.Reset();
			PlayerPrefs.Load();
			LoadLevelNow(level);
		}

		/// <summary>Takes the object and its children out of the live scene: a prefab to clone.</summary>
		public static void MakePrefab(GameObject prefab) { prefab.SetLive(false); }

		public static void PressButton() { _queuedDown = true; }
		public static void ReleaseButton() { _queuedUp = true; }
		public static void PressKey(KeyCode key) { _queuedKeys.Add(key); }
		public static void PointerTo(Vector3 screen) { Input.mousePosition = screen; }

		internal static void LoadLevel(int level) { _pendingLevel = level; }

		static void LoadLevelNow(int level) {
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			objects.Clear();
			_hovered = null;
			Physics.Reset();
			Application.loadedLevel = level;
			if (SceneBuilder != null) SceneBuilder(level);
		}

		static List<MonoBehaviour> Behaviours(bool startedOnly) {
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				if (go.destroyed) continue;
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && (!startedOnly || mb.started)) list.Add(mb);
				}
			}
			return list;
		}

		static void Message(string name, bool startedOnly) {
			foreach (MonoBehaviour mb in Behaviours(startedOnly)) {
				if (!mb.IsDead && mb.enabled) Call(mb, name, null);
			}
		}

		/// <summary>Runs one frame in the seven steps of the engine's loop.</summary>
		public static void Frame() {
			// 1. input
			Input.NextFrame(_queuedDown, _queuedUp, _queuedKeys);
			_queuedDown = _queuedUp = false;
			_queuedKeys.Clear();
			// 2. Start
			foreach (MonoBehaviour mb in Behaviours(false)) {
				if (mb.started || mb.IsDead) continue;
				mb.started = true;
				Call(mb, "Start", null);
			}
			// 3. OnGUI
			guiLog.Clear();
			GUI.BeginFrame();
			Message("OnGUI", true);
			// 4. FixedUpdate and one physics step
			Message("FixedUpdate", true);
			Physics.Step();
			// 5. Update, then the engine's own components
			Message("Update", true);
			foreach (GameObject go in objects.ToArray()) {
				if (go.destroyed) continue;
				foreach (Component c in go.components.ToArray()) if (!c.destroyed) c.Tick();
			}
			// 6. pointer
			Collider hit = Physics.PointerCollider();
			if (hit != _hovered) {
				Collider before = _hovered;
				_hovered = hit;
				if (before != null) before.gameObject.Send("OnMouseExit", null, true);
				if (hit != null) hit.gameObject.Send("OnMouseEnter", null, true);
			}
			// 7. end of frame
			Object[] doomed = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in doomed) Kill(o);
			if (_pendingLevel.HasValue) {
				int level = _pendingLevel.Value;
				_pendingLevel = null;
				LoadLevelNow(level);
			}
		}

		static void Kill(Object o) {
			if (o is GameObject go) {
				if (go.destroyed) return;
				go.destroyed = true;
				objects.Remove(go);
				if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
				foreach (Transform child in go.transform.children.ToArray()) {
					child._parent = null;
					Kill(child.gameObject);
				}
			}
			else if (o is Component c) {
				c.destroyed = true;
				if (c.gameObject != null) c.gameObject.components.Remove(c);
			}
		}

		/// <summary>Calls the named method, public or private, with the value when it takes one.</summary>
		internal static void Call(Component target, string name, object value) {
			MethodInfo method = Method(target.GetType(), name);
			if (method == null) return;
			try {
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		static MethodInfo Method(Type type, string name) {
			if (_methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			}
			_methods[(type, name)] = found;
			return found;
		}
	}
}
