// Stand-in for the Unity player loop, for the host program (the example) and tests: scenes registered by
// name and build index, frames stepped by a time delta (Start, Update, coroutines, Invoke, async loads),
// messages found by name whatever their access, and a fresh start (Unity's domain reload). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float at;
		}

		internal static List<GameObject> objects;
		internal static List<Component> components;
		internal static List<Coroutine> coroutines;
		internal static List<Pending> invokes;
		internal static List<AsyncOperation> loads;
		internal static List<Behaviour> toAwake;
		internal static Dictionary<int, string> sceneNames;
		internal static Dictionary<string, Action> scenes;
		internal static Dictionary<string, MethodInfo> methods;
		internal static bool building;
		internal static int frame;
		internal static float gameTime, levelTime, timeScale, deltaTime;
		internal static string levelName;
		internal static NetworkReachability reachability;
		internal static System.Random random;

		public static bool quitting { get; internal set; }

		static Engine() { Init(); }

		static void Init()
		{
			objects = new List<GameObject>();
			components = new List<Component>();
			coroutines = new List<Coroutine>();
			invokes = new List<Pending>();
			loads = new List<AsyncOperation>();
			toAwake = new List<Behaviour>();
			sceneNames = new Dictionary<int, string>();
			scenes = new Dictionary<string, Action>();
			methods = new Dictionary<string, MethodInfo>();
			timeScale = 1f;
			levelName = "";
			reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			random = new System.Random();
		}

		// A fresh play: every object gone and every static field of the engine, its plug-ins and the game's
		// scripts (Assembly-CSharp) back to its default, as Unity's domain reload does. The phone's network stays.
		public static void Reset()
		{
			NetworkReachability network = reachability;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				string n = a.GetName().Name;
				if (n != "UnityEngine" && n != "Assembly-CSharp")
					continue;
				foreach (Type t in a.GetTypes())
				{
					if (t.ContainsGenericParameters)
						continue;
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly)
							f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				}
			}
			Init();
			reachability = network;
		}

		public static void AddScene(int buildIndex, string name, Action build)
		{
			sceneNames[buildIndex] = name;
			scenes[name] = build;
		}

		public static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed)
					yield return go;
		}

		// Runs a call the way Unity runs a script: an exception is logged and the game goes on.
		public static void Run(Action call)
		{
			try { call(); }
			catch (Exception e) { Log(e); }
		}

		static void Log(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			string[] trace = (e.StackTrace ?? "").Split('\n');
			// Exceptions are written through Debug.Log with only the first stack line, whereas
			// Unity logs them as errors.
			Debug.Log(e.GetType().Name + ": " + e.Message + " " + trace[0].Trim());
		}

		static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args)
						found = m;
			methods[key] = found;
			return found;
		}

		internal static bool Send(Component c, string message, params object[] args)
		{
			MethodInfo m = Find(c.GetType(), message, args.Length);
			if (m == null)
				return false;
			Run(() => m.Invoke(c, args));
			return true;
		}

		public static void SendToAll(string message, params object[] args)
		{
			foreach (Component c in components.ToArray())
				if (!c.destroyed && c is Behaviour && c.gameObject.activeInHierarchy)
					Send(c, message, args);
		}

		internal static bool Broadcast(GameObject go, string message)
		{
			bool received = false;
			if (!go.activeInHierarchy)
				return false;
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed && c is Behaviour)
					received |= Send(c, message);
			foreach (Transform child in go.transform.children.ToArray())
				received |= Broadcast(child.gameObject, message);
			return received;
		}

		internal static void Activate(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed)
				return;
			if (building)
			{
				toAwake.Add(b);
				return;
			}
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && !b.enabledSent && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.enabledSent = true;
				Send(b, "OnEnable");
			}
		}

		static void Tree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children)
				Tree(child.gameObject, into);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now == was)
				return;
			List<GameObject> tree = new List<GameObject>();
			Tree(go, tree);
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray())
				{
					if (now && g.activeInHierarchy)
						Activate(c);
					else if (!now)
						Disable(c as Behaviour);
				}
		}

		static void Disable(Behaviour b)
		{
			if (b == null || !b.enabledSent)
				return;
			b.enabledSent = false;
			Send(b, "OnDisable");
		}

		internal static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Ended(obj as Component);
				return;
			}
			if (go.destroyed)
				return;
			// Destruction takes effect at once here: OnDisable and OnDestroy run and the object
			// compares equal to null immediately. Unity's Destroy waits until after the current
			// Update loop.
			List<GameObject> tree = new List<GameObject>();
			Tree(go, tree);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.components.ToArray())
					Ended(c);
				g.destroyed = true;
			}
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
		}

		static void Ended(Component c)
		{
			if (c == null)
				return;
			Behaviour b = c as Behaviour;
			Disable(b);
			if (b != null && b.awoken)
				Send(b, "OnDestroy");
			c.destroyed = true;
		}

		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject copy = CloneTree(original, null, map, made);
			copy.name = original.name + "(Clone)";
			foreach (Component c in made)
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						if (v is Object o && map.ContainsKey(o))
							f.SetValue(c, map[o]);
						else if (v is Object[] array && f.FieldType.GetElementType().IsSubclassOf(typeof(Object)))
						{
							Array fresh = Array.CreateInstance(f.FieldType.GetElementType(), array.Length);
							for (int i = 0; i < array.Length; i++)
								fresh.SetValue(array[i] != null && map.ContainsKey(array[i]) ? map[array[i]] : array[i], i);
							f.SetValue(c, fresh);
						}
					}
			foreach (Component c in made)
				if (c.gameObject.activeInHierarchy)
					Activate(c);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			if (!source.activeSelf)
				copy.SetActive(false);
			copy.transform.position = source.transform.position;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.SetParent(parent, false);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				// Fields are copied shallowly here, so lists and arrays of plain values stay
				// shared with the original. Only UnityEngine.Object references, single or in
				// Object arrays, are remapped to the copies, while Unity's Instantiate gives
				// serialized lists and arrays copies of their own.
				Component cc = (Component)c.CloneShallow();
				cc.gameObject = copy;
				if (cc is Behaviour b)
					b.awoken = b.started = b.enabledSent = false;
				copy.components.Add(cc);
				components.Add(cc);
				map[c] = cc;
				made.Add(cc);
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map, made);
			return copy;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more = false;
			Run(() => more = co.routine.MoveNext());
			if (!more)
			{
				coroutines.Remove(co);
				return;
			}
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			co.resumeAt = wait == null ? 0f : gameTime + wait.seconds;
			co.resumeFrame = frame + 1;
		}

		public static void LoadLevel(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			// The old scene is torn down and the new one built and awakened within this call,
			// whereas Unity finishes LoadLevel in the next frame.
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keep)
					Destroy(go);
			levelName = name;
			levelTime = 0f;
			building = true;
			try { build(); }
			finally { building = false; }
			List<Behaviour> awake = toAwake;
			toAwake = new List<Behaviour>();
			foreach (Behaviour b in awake)
				if (b.gameObject.activeInHierarchy)
					Activate(b);
		}

		internal static string SceneName(int buildIndex)
		{
			string name;
			return sceneNames.TryGetValue(buildIndex, out name) ? name : "#" + buildIndex;
		}

		// One frame of dt seconds: Starts, Updates, coroutines, Invokes and async loads, then the destroyed go.
		public static void Step(float dt)
		{
			frame++;
			deltaTime = dt * timeScale;
			gameTime += deltaTime;
			levelTime += deltaTime;
			foreach (Component c in components.ToArray())
				if (c is Behaviour b && b.awoken && !b.started && Runs(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			foreach (Component c in components.ToArray())
				if (c is Behaviour b && b.started && Runs(b))
					Send(b, "Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
					coroutines.Remove(co);
				else if (coroutines.Contains(co) && frame >= co.resumeFrame && gameTime >= co.resumeAt)
					Advance(co);
			}
			foreach (Pending p in invokes.ToArray())
				if (p.owner.destroyed)
					invokes.Remove(p);
				else if (gameTime >= p.at)
				{
					invokes.Remove(p);
					Send(p.owner, p.method);
				}
			foreach (AsyncOperation op in loads.ToArray())
			{
				if (op.progress >= 0.9f)
				{
					loads.Remove(op);
					LoadLevel(op.scene);
					op.progress = 1f;
					op.isDone = true;
				}
				else
					op.progress = Math.Min(0.9f, op.progress + 0.3f);
			}
			objects.RemoveAll(go => go.destroyed);
			components.RemoveAll(c => c.destroyed);
		}

		static bool Runs(Behaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}
	}
}
