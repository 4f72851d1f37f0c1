// Stand-in for the Unity host program: the player loop, scenes, prefabs, Time and Application, and the
// inspector's serialized values (defaults and Instantiate's copies). The host's part drives it: Reset,
// AddScene, Start, Frame, Prefab, Build.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static int building;
		static List<Component> pendingWake = new List<Component>();
		static Dictionary<int, System.Action> builders = new Dictionary<int, System.Action>();
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static int pendingLevel = -1;
		static float fixedTime;
		/// <summary>Exceptions the scripts threw; Unity logs them and goes on.</summary>
		public static List<Exception> errors = new List<Exception>();

		public static void Reset()
		{
			scene.Clear(); destroyQueue.Clear(); pendingWake.Clear(); builders.Clear(); errors.Clear();
			building = 0; pendingLevel = -1; fixedTime = 0;
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.levelLoadTime = 0; Time.frameCount = 0;
			Application.loadedLevel = 0; Application.hasQuit = false;
			Input.ResetState(); Debug.ResetState(); Media.ResetState(); Physics.ResetState(); GUI.ResetState();
		}

		/// <summary>Registers the builder that makes scene <paramref name="index"/>.</summary>
		public static void AddScene(int index, System.Action build) { builders[index] = build; }

		/// <summary>Starts the game by loading scene 0.</summary>
		public static void Start() { Load(0); }

		/// <summary>A GameObject outside the scene that serves only as an original for Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			MarkPrefab(go);
			return go;
		}

		/// <summary>Runs <paramref name="build"/> as a scene is built: what it makes wakes when it returns.</summary>
		public static void Build(System.Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) WakePending();
		}

		public static void Frames(int count, float dt = 1f / 60f) { for (int i = 0; i < count; i++) Frame(dt); }

		/// <summary>One frame of the player loop, <paramref name="dt"/> seconds of real time.</summary>
		public static void Frame(float dt = 1f / 60f)
		{
			RunStarts();
			float step = dt * Time.timeScale;
			Time.time += step;
			while (Time.timeScale > 0 && fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate", null);
				Physics.Simulate(Time.fixedDeltaTime);
			}
			Time.deltaTime = step;
			RunStarts();
			Broadcast("Update", null);
			RunRoutines();
			GUI.Frame(() => Broadcast("OnGUI", null));
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				Load(level);
			}
			Input.EndFrame();
			Time.frameCount++;
		}

		/// <summary>The editor's scene view: clears the recorded gizmos, calls every script's OnDrawGizmos,
		/// then OnDrawGizmosSelected of the selected object's scripts.</summary>
		public static void DrawGizmos(GameObject selected = null)
		{
			Gizmos.lines.Clear();
			Gizmos.icons.Clear();
			Broadcast("OnDrawGizmos", null, false);
			if (selected) selected.Send("OnDrawGizmosSelected", null);
		}

		internal static void LoadLevel(int level) { pendingLevel = level; }

		static void Load(int level)
		{
			System.Action build;
			if (!builders.TryGetValue(level, out build)) { Log(new ArgumentException("Level " + level + " couldn't be loaded: it is not in the build")); return; }
			foreach (GameObject go in scene.ToArray())
				if (go && go.transform.parent == null && !go.keep) DestroyNow(go);
			Time.levelLoadTime = Time.time;
			building++;
			try { build(); }
			catch (Exception e) { Log(e); }
			finally { building--; }
			Application.loadedLevel = level;
			WakePending();
			Broadcast("OnLevelWasLoaded", level, false);
		}

		static void WakePending()
		{
			while (pendingWake.Count > 0)
			{
				Component[] wake = pendingWake.ToArray();
				pendingWake.Clear();
				foreach (Component c in wake) if (c.gameObject.live) Wake(c);
			}
		}

		internal static void Wake(Component c)
		{
			if (building > 0) { pendingWake.Add(c); return; }
			if (c.awake || c.destroyed) return;
			c.awake = true;
			Call(c, "Awake", null);
		}

		static void RunStarts()
		{
			for (bool any = true; any; )
			{
				any = false;
				foreach (GameObject go in scene.ToArray())
					foreach (Component c in go.components.ToArray())
						if (go.live && c.awake && !c.started && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled))
						{
							c.started = any = true;
							Call(c, "Start", null);
						}
			}
		}

		static void Broadcast(string message, object arg, bool startedOnly = true)
		{
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components.ToArray())
					if (go.live && !c.destroyed && c.awake && (c.started || !startedOnly) && c is MonoBehaviour && (((MonoBehaviour)c).enabled || !startedOnly))
						Call(c, message, arg);
		}

		static void RunRoutines()
		{
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || !go.live || mb.destroyed) continue;
					for (int i = 0; i < mb.coroutines.Count; i++)
					{
						IEnumerator routine = mb.coroutines[i].Key;
						WaitForSeconds wait = routine.Current as WaitForSeconds;
						if (mb.coroutines[i].Value == Time.frameCount || (wait != null && Time.time < wait.until)) continue;
						bool running = false;
						try { running = routine.MoveNext(); }
						catch (Exception e) { Log(e); }
						if (running) mb.coroutines[i] = new KeyValuePair<IEnumerator, int>(routine, Time.frameCount);
						else mb.coroutines.RemoveAt(i--);
					}
					for (int i = 0; i < mb.invokes.Count; i++)
						if (Time.time >= mb.invokes[i][0])
						{
							mb.invokes[i][0] += mb.invokes[i][1];
							Call(mb, mb.invokeNames[i], null);
						}
				}
		}

		/// <summary>Calls a script's message by name: public or not, hidden or virtual, with one parameter or none.</summary>
		internal static void Call(Component c, string message, object arg)
		{
			if (!(c is MonoBehaviour)) return;
			(Type, string) key = (c.GetType(), message);
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				found = new MethodInfo[2];
				for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (m.Name == message && m.GetParameters().Length < 2 && found[m.GetParameters().Length] == null)
							found[m.GetParameters().Length] = m;
				methods[key] = found;
			}
			MethodInfo method = arg != null && found[1] != null && found[1].GetParameters()[0].ParameterType.IsInstanceOfType(arg) ? found[1] : found[0];
			if (method == null) return;
			try
			{
				object result = method.Invoke(c, method.GetParameters().Length == 1 ? new object[] { arg } : null);
				if (result is IEnumerator) ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e) { Log(e.InnerException); }
		}

		static void Log(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e);
		}

		static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (!obj) return;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				scene.Remove(go);
				return;
			}
			Component comp = (Component)obj;
			if (comp.awake) Call(comp, "OnDestroy", null);
			comp.destroyed = true;
			if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
		}

		internal static GameObject Root(Object obj)
		{
			Transform t = obj is Component ? ((Component)obj).transform : ((GameObject)obj).transform;
			while (t.parent != null) t = t.parent;
			return t.gameObject;
		}

		internal static void MarkPrefab(GameObject go)
		{
			go.prefab = true;
			scene.Remove(go);
			foreach (Transform child in go.transform.children) MarkPrefab(child.gameObject);
		}

		internal static Component[] Collect(Type type, List<Component> found, GameObject go, bool children)
		{
			foreach (Component c in go.components)
				if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			if (children)
				foreach (Transform child in go.transform.children) Collect(type, found, child.gameObject, true);
			return found.ToArray();
		}

		// ---- Serialized values ----

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			return t.IsSerializable || (t.IsValueType && t.Namespace == "UnityEngine");
		}

		/// <summary>The fields the inspector keeps: a script's public or [SerializeField] ones; all of an engine component's.</summary>
		static List<FieldInfo> Serialized(Type type)
		{
			List<FieldInfo> fields = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsNotSerialized && !f.IsInitOnly && (t.Assembly == typeof(Engine).Assembly || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType))))
						fields.Add(f);
			return fields;
		}

		/// <summary>Unity never hands a script a null serialized string, array, list or [Serializable] class.</summary>
		internal static void FillDefaults(object obj, int depth)
		{
			if (depth > 7 || obj is Transform) return;
			foreach (FieldInfo f in Serialized(obj.GetType()))
			{
				Type t = f.FieldType;
				object value = f.GetValue(obj);
				if (value == null)
				{
					if (t == typeof(string)) value = "";
					else if (t.IsArray) value = System.Array.CreateInstance(t.GetElementType(), 0);
					else if (!t.IsValueType && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(System.Type.EmptyTypes) != null && IsSerializable(t))
						value = Activator.CreateInstance(t);
					f.SetValue(obj, value);
					if (value != null && !t.IsArray && t != typeof(string) && !typeof(IList).IsAssignableFrom(t)) FillDefaults(value, depth + 1);
				}
				else if (value is System.Array && IsSerializable(t) && !t.GetElementType().IsValueType && !typeof(Object).IsAssignableFrom(t.GetElementType()) && t.GetElementType() != typeof(string))
				{
					System.Array items = (System.Array)value;
					for (int i = 0; i < items.Length; i++)
						if (items.GetValue(i) == null)
						{
							items.SetValue(Activator.CreateInstance(t.GetElementType()), i);
							FillDefaults(items.GetValue(i), depth + 1);
						}
				}
			}
		}

		internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component> copies = new List<Component>();
			GameObject root = CopyTree(source, null, map, copies);
			root.name = source.name + "(Clone)";
			root.transform.position = position ?? source.transform.position;
			root.transform.rotation = rotation ?? source.transform.rotation;
			foreach (Component from in copies)
				foreach (FieldInfo f in Serialized(from.GetType()))
					f.SetValue(map[from], CopyValue(f.GetValue(from), map, 0));
			foreach (Component from in copies) Wake((Component)map[from]);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> copies)
		{
			GameObject go = new GameObject(source.name);
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
				copies.Add(c);
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map, copies);
			return go;
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (value is Object) { object copy; return map.TryGetValue(value, out copy) ? copy : value; }
			if (depth > 7) return null;
			if (value is System.Array)
			{
				System.Array items = (System.Array)((System.Array)value).Clone();
				for (int i = 0; i < items.Length; i++) items.SetValue(CopyValue(items.GetValue(i), map, depth + 1), i);
				return items;
			}
			if (value is IList)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(CopyValue(item, map, depth + 1));
				return list;
			}
			if (!IsSerializable(value.GetType())) return value;
			object obj = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
			foreach (FieldInfo f in Serialized(value.GetType())) f.SetValue(obj, CopyValue(f.GetValue(value), map, depth + 1));
			return obj;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		internal static float levelLoadTime;
		internal static int frameCount;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>Set by Quit, for the host to read.</summary>
		public static bool hasQuit { get; internal set; }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		/// <summary>
		/// Here Quit only sets hasQuit for the host to read, while Unity's built player shuts the
		/// application down.
		/// </summary>
		public static void Quit() { hasQuit = true; }
	}
}
