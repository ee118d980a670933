// Stand-in for the Unity engine (not Unity's code): the frame loop that the host drives, engine
// messages (Awake, Start, Update, ...) found by name, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		private static bool _bLoaded;

		public const float FrameTime = 1f / 60f;

		// Forgets every object, coroutine and the time, for a new scene.
		public static void Reset()
		{
			roots.Clear();
			coroutines.Clear();
			_bLoaded = false;
			Time.frameCount = 0;
			Application.quitRequested = false;
		}

		// Runs Awake on every active behaviour, once the host has built and filled the scene.
		public static void Load()
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			_bLoaded = true;
			foreach (GameObject go in roots.ToArray()) Awaken(go);
		}

		internal static void Awaken(GameObject go)
		{
			if (!_bLoaded || !go.activeInHierarchy) return;
			foreach (MonoBehaviour b in Behaviours(go))
				if (!b.awoken) {
					b.awoken = true;
					Invoke(b, "Awake", null);
				}
		}

		// One frame: time moves on by 1/60 s, then Start (once) and Update of each enabled
		// behaviour that is active in the hierarchy, then the coroutines.
		public static void Frame()
		{
			Time.frameCount++;
			Input.BeginFrame();
			foreach (MonoBehaviour b in Behaviours(null)) {
				if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
				if (!b.started) {
					b.started = true;
					Invoke(b, "Start", null);
				}
				Invoke(b, "Update", null);
			}
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && c.IsReady()) c.Step();
			Input.EndFrame();
		}

		// Runs frames for that much game time, or until the application quits.
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !Application.quitRequested; i++) Frame();
		}

		// Sends an engine message such as OnApplicationPause to every active behaviour.
		public static void SendToAll(string message, object value)
		{
			foreach (MonoBehaviour b in Behaviours(null)) Invoke(b, message, value);
		}

		// The active objects, each before its children, roots in the order they were made.
		public static List<GameObject> ActiveObjects()
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) Collect(root, found);
			return found;
		}

		private static void Collect(GameObject go, List<GameObject> found)
		{
			if (!go.activeSelf) return;
			found.Add(go);
			for (int i = 0; i < go.transform.childCount; i++) Collect(go.transform.GetChild(i).gameObject, found);
		}

		private static List<MonoBehaviour> Behaviours(GameObject under)
		{
			List<GameObject> objects = new List<GameObject>();
			if (under == null) objects = ActiveObjects();
			else Collect(under, objects);
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour b) found.Add(b);
			return found;
		}

		internal static void StopInactiveCoroutines()
		{
			coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
		}

		// Calls a method by name, private ones of base classes too, with one argument or none.
		internal static bool Invoke(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Find(b.GetType(), name, value);
			if (m == null) return false;
			try {
				m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		private static MethodInfo Find(Type type, string name, object value)
		{
			string key = type.FullName + "." + name + "/" + (value == null ? "" : value.GetType().FullName);
			MethodInfo found;
			if (_methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 1 && value != null && p[0].ParameterType.IsInstanceOfType(value)) { found = m; break; }
					if (p.Length == 0 && found == null) found = m;
				}
			_methods[key] = found;
			return found;
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: `yield return null` waits a frame, WaitForSeconds waits game time.
	public class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		private readonly IEnumerator _routine;
		private int _iFrame;
		private double _dResumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			_routine = routine;
		}

		internal bool IsReady()
		{
			return Time.frameCount > _iFrame && Time.exactTime >= _dResumeAt - 1e-9;
		}

		internal void Step()
		{
			if (!_routine.MoveNext()) {
				Engine.coroutines.Remove(this);
				return;
			}
			_iFrame = Time.frameCount;
			WaitForSeconds wait = _routine.Current as WaitForSeconds;
			_dResumeAt = wait == null ? 0 : Time.exactTime + wait.seconds;
		}
	}
}
