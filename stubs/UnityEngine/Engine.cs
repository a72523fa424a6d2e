// Stand-in for the Unity engine's player loop, written from the game's scripts: scenes the host registers,
// Awake/Start/FixedUpdate/Update found by name, coroutines, Invoke, Instantiate and Destroy. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingFor;
		internal double resumeAt;
		internal int resumeFrame;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The host's side of the stand-in: it registers scenes and resources and runs the frames.</summary>
	public static class Engine
	{
		/// <summary>
		/// Every frame advances a fixed 0.02 s of real time, unlike Unity, where deltaTime follows
		/// how long the frame really took; with timeScale 0.5 a frame adds 0.01 s of scaled time.
		/// </summary>
		public const float FrameTime = 0.02f;
		public const float FixedStep = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methodCache = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
		static List<GameObject> building;
		static double fixedBacklog;

		internal static double time;
		internal static double realtime;
		internal static int frameCount;

		/// <summary>Every line the engine and the scripts printed, in order.</summary>
		public static readonly List<string> Log = new List<string>();
		public static bool QuitRequested;

		public static void Print(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Forgets every object, scene, resource, preference and input: a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear();
			scenes.Clear(); resources.Clear(); Log.Clear();
			time = realtime = fixedBacklog = 0; frameCount = 0;
			Time.timeScale = 1;
			QuitRequested = false;
			PlayerPrefs.DeleteAll();
			Input.Reset();
			Physics.Reset();
			Random.Reset();
			AudioListener.volume = 1; AudioListener.pause = false;
			Application.platform = RuntimePlatform.WindowsPlayer;
			TouchScreenKeyboard.current = null;
		}

		/// <summary>The active objects of the scenes, in the order they were made.</summary>
		public static List<GameObject> ActiveObjects() { return objects.Where(go => go.active && !go.destroyed).ToList(); }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterResource(string name, Object resource) { resources[name] = resource; }

		/// <summary>Turns a host-made object and its children into a template: in no scene, no lifecycle.</summary>
		public static void MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			objects.Remove(go);
			behaviours.RemoveAll(b => b.go == go);
			foreach (Transform child in go.transform) MakePrefab(child.gameObject);
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (building != null) building.Add(go);
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || c.go.isPrefab) return;
			behaviours.Add(b);
			if (building == null && !creatingCopy) Awake(b);
		}

		static void Awake(MonoBehaviour b)
		{
			if (b.awoken || !b.go.active || b.destroyed) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		internal static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			List<GameObject> built = new List<GameObject>();
			building = built;
			try { build(); }
			finally { building = null; }
			foreach (GameObject go in built)
				if (!go.isPrefab)
					foreach (Component c in go.components.ToList())
						if (c is MonoBehaviour) Awake((MonoBehaviour)c);
		}

		internal static void DestroyAllNow()
		{
			foreach (GameObject go in objects.ToList()) RemoveObject(go);
		}

		/// <summary>Finds a method by name, private ones and those of base classes too, and calls it.</summary>
		public static void Call(Component target, string method, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), method, args.Length);
			if (m == null) return;
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		/// <summary>As in the engine, a script's exception is logged and the frame goes on.</summary>
		static void LogException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? string.Empty).Split('\n')[0].Trim());
		}

		static MethodInfo FindMethod(Type type, string method, int parameters)
		{
			Tuple<Type, string, int> key = Tuple.Create(type, method, parameters);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Length == parameters);
			methodCache[key] = found;
			return found;
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.go.active; }

		/// <summary>Runs one frame: Awake and Start, FixedUpdate and physics per 0.02 s of scaled time, Update,
		/// coroutines and Invoke, animations, then the destroyed objects go and one-frame input is cleared.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			realtime += FrameTime;
			RunStarts();
			fixedBacklog += FrameTime * Time.timeScale;
			while (fixedBacklog >= FixedStep - 1e-6)
			{
				fixedBacklog -= FixedStep;
				foreach (MonoBehaviour b in behaviours.ToList())
					if (Runs(b) && b.started) Call(b, "FixedUpdate");
				Physics.Step(FixedStep);
			}
			foreach (MonoBehaviour b in behaviours.ToList())
				if (Runs(b) && b.started) Call(b, "Update");
			// Unity would call LateUpdate on every running behaviour at this point; this loop
			// calls none.
			RunCoroutines();
			foreach (GameObject go in ActiveObjects())
			{
				Animation a = go.animation;
				if (a != null) a.Advance(Time.deltaTime);
			}
			EndOfFrame();
			Input.ClearFrame();
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in behaviours.ToList())
				{
					if (!Runs(b) || b.started) continue;
					Awake(b);
					b.started = true;
					any = true;
					Call(b, "Start");
				}
			}
		}

		/// <summary>Tells every behaviour of an application event (pause, focus, quit).</summary>
		public static void Broadcast(string method, params object[] args)
		{
			foreach (MonoBehaviour b in behaviours.ToList())
				if (Runs(b)) Call(b, method, args);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more)
			{
				coroutines.Remove(c);
				return;
			}
			c.waitingFor = c.routine.Current;
			c.resumeFrame = frameCount + 1;
			WaitForSeconds wait = c.waitingFor as WaitForSeconds;
			if (wait != null) c.resumeAt = time + wait.seconds - 1e-6;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				// Only a destroyed owner ends a coroutine here; Unity also stops a behaviour's
				// coroutines when its object is deactivated, whereas here they keep stepping while
				// the object is inactive.
				if (c.owner.destroyed) { coroutines.Remove(c); continue; }
				if (frameCount < c.resumeFrame) continue;
				if (c.waitingFor is WaitForSeconds && time < c.resumeAt) continue;
				WWW www = c.waitingFor as WWW;
				if (www != null && !www.isDone) continue;
				Step(c);
			}
			foreach (Tuple<MonoBehaviour, string, double> i in invokes.ToList())
			{
				if (i.Item1.destroyed) { invokes.Remove(i); continue; }
				if (time < i.Item3) continue;
				invokes.Remove(i);
				Call(i.Item1, i.Item2);
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(Tuple.Create(owner, method, time + delay - 1e-6));
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		static void EndOfFrame()
		{
			List<Object> now = pendingDestroy.ToList();
			pendingDestroy.Clear();
			foreach (Object obj in now)
			{
				if (obj.destroyed) continue;
				GameObject go = obj as GameObject;
				if (go != null)
				{
					RemoveObject(go);
					continue;
				}
				Component c = (Component)obj;
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				c.go.components.Remove(c);
				behaviours.Remove(c as MonoBehaviour);
			}
		}

		static void RemoveObject(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform) RemoveObject(child.gameObject);
			foreach (Component c in go.components.ToList())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken) Call(b, "OnDestroy");
				c.destroyed = true;
				behaviours.Remove(b);
			}
			go.destroyed = true;
			go.transform.SetParentLocal(null);
			objects.Remove(go);
		}

		static bool creatingCopy;

		/// <summary>Copies an object with its components and children. Engine components are copied whole, the
		/// scripts' serialized fields (public or [SerializeField]) only; references inside the copied hierarchy
		/// point to the copies. The copy's behaviours get Awake before this returns.</summary>
		internal static GameObject Instantiate(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Tuple<Component, Component>> pairs = new List<Tuple<Component, Component>>();
			GameObject copy;
			creatingCopy = true;
			try { copy = Copy(original, map, pairs); }
			finally { creatingCopy = false; }
			copy.name = original.name + "(Clone)";
			foreach (Tuple<Component, Component> p in pairs)
			{
				CopyFields(p.Item1, p.Item2, map);
				p.Item2.AfterClone();
			}
			foreach (Tuple<Component, Component> p in pairs)
				if (p.Item2 is MonoBehaviour && building == null) Awake((MonoBehaviour)p.Item2);
			return copy;
		}

		static GameObject Copy(GameObject src, Dictionary<Object, Object> map, List<Tuple<Component, Component>> pairs)
		{
			GameObject copy = new GameObject(src.name);
			copy.tag = src.tag;
			copy.layer = src.layer;
			copy.active = src.active;
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localRotation = src.transform.localRotation;
			copy.transform.localScale = src.transform.localScale;
			map[src] = copy;
			map[src.transform] = copy.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.go = copy;
				copy.components.Add(cc);
				ComponentAdded(cc);
				map[c] = cc;
				pairs.Add(Tuple.Create(c, cc));
			}
			foreach (Transform child in src.transform)
				Copy(child.gameObject, map, pairs).transform.SetParentLocal(copy.transform);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = t.Assembly == engine
						|| (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false);
					if (!serialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					// A public readonly field is copied too, which Unity's serializer skips, and a
					// List or an object of a serializable class is passed over by reference, so
					// copy and original share it, where Unity gives the copy its own; only arrays
					// are copied, with their elements remapped.
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped)) return mapped;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}
