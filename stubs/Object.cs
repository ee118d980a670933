// Stand-in for the Unity engine (not Unity's code): objects, components, behaviours and transforms,
// with only the members that the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		public override string ToString() { return name; }

		// A deep copy of the object and its children, placed at the given world position.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Cloner.Clone((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awaken(copy);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Destroy acts at once in this stub. A component leaves its object's list, and a game
			// object is only detached, dropped from the roots and deactivated, keeping its
			// children and components. Unity defers destruction to the end of the frame, and
			// destroyed objects then compare equal to null, which these objects never do.
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				c.gameObject.components.Remove(c);
				return;
			}
			go.transform.parent = null;
			Engine.roots.Remove(go);
			go.SetActive(false);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.roots.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == active) return;
			active = value;
			if (value) Engine.Awaken(this);
			else Engine.StopInactiveCoroutines();
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// <summary>
		/// This stub also searches inactive objects and can return a component found on one.
		/// Unity's parameterless overload returns only components on active game objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			return found;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Adds first what [RequireComponent] names, inherited ones too, as Unity does.
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in req.types)
					if (GetComponent(needed) == null) AddComponent(needed);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Awaken(this);
			return c;
		}

		// Calls the method of that name, with the argument or without one, on each behaviour here.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b) received |= Engine.Invoke(b, methodName, value);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Here enabled is a plain field, so setting it calls no OnEnable or OnDisable, unlike
		/// Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}
	}

	public class Transform : Component
	{
		private Transform _parent;
		private readonly List<Transform> _children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world position, rotation and scale, as Unity does.
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
				localScale = _parent == null ? s : Divide(s, _parent.lossyScale);
				Engine.Awaken(gameObject);
				Engine.StopInactiveCoroutines();
			}
		}

		internal void Attach(Transform newParent)
		{
			if (_parent != null) _parent._children.Remove(this);
			else Engine.roots.Remove(gameObject);
			_parent = newParent;
			if (_parent != null) _parent._children.Add(this);
			else Engine.roots.Add(gameObject);
		}

		public Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 position {
			// This stub scales a child's local position by the parent's lossy scale but ignores
			// the parent's rotation. Unity also rotates the offset by the parent's rotation.
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set { localPosition = _parent == null ? value : Divide(value - _parent.position, _parent.lossyScale); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public int childCount { get { return _children.Count; } }

		public Transform GetChild(int index) { return _children[index]; }

		// Follows a path of child names separated by '/'; null when a name is missing.
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t._children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		private static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}

	// Copies a tree for Object.Instantiate: every component with its serialized fields (public ones,
	// [SerializeField] ones and the stand-in's own state); a reference into the copied tree points
	// into the copy, others stay shared.
	internal static class Cloner
	{
		public static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			return copy;
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.active = source.active;
			if (parent != null) go.transform.Attach(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.localRotation = source.transform.localRotation;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			for (int i = 0; i < source.transform.childCount; i++)
				CopyTree(source.transform.GetChild(i).gameObject, go.transform, map);
			return go;
		}

		private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						continue;
					object value;
					if (TryCopy(f.GetValue(source), engine, map, out value)) f.SetValue(target, value);
				}
			}
		}

		private static bool TryCopy(object value, bool engine, Dictionary<Object, Object> map, out object copy)
		{
			copy = value;
			if (value == null || value is string) return true;
			Object obj = value as Object;
			if (obj != null) {
				Object mapped;
				if (map.TryGetValue(obj, out mapped)) copy = mapped;
				return true;
			}
			Type t = value.GetType();
			if (t.IsValueType) return true;
			if (t.IsArray && t.GetArrayRank() == 1) {
				Array a = (Array)value, b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) {
					object element;
					if (TryCopy(a.GetValue(i), engine, map, out element)) b.SetValue(element, i);
				}
				copy = b;
				return true;
			}
			if (engine) return true;
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly) {
				copy = Activator.CreateInstance(t);
				CopyFields(value, copy, map);
				return true;
			}
			return false;
		}
	}
}
