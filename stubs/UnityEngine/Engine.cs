// Stand-in for the game engine's player loop (UnityEngine). Engine.Frame is the only entry of its own:
// the example and the tests call it where the real engine would run a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Networking;

namespace UnityEngine {

	public static class Engine {
		internal class Call {
			public MonoBehaviour script;
			public string method;
			public double at;
			public float rate;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Call> invokes = new List<Call>();
		internal static List<Object> doomed = new List<Object>();
		internal static double now;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<NetworkBehaviour, object[]> synced = new Dictionary<NetworkBehaviour, object[]>(ReferenceEqualityComparer.Instance);
		const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// empties the scene
		public static void Clear() {
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear();
			invokes.Clear();
			doomed.Clear();
			touching.Clear();
			synced.Clear();
			now = 0;
			Time.time = 0;
			NetworkServer.active = false;
		}

		public static void Frame(float deltaTime) {
			now += deltaTime;
			Time.time = (float)now;
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> scripts = running<MonoBehaviour>();
			foreach (MonoBehaviour s in scripts) {
				if (!s.started && s.enabled && s.gameObject.activeInHierarchy) {
					s.started = true;
					send(s, "Start");
				}
			}
			foreach (MonoBehaviour s in scripts) {
				if (s.started && s.enabled && s.gameObject.activeInHierarchy) send(s, "Update");
			}
			foreach (Animator a in running<Animator>()) a.advance(deltaTime);
			foreach (NavMeshAgent agent in running<NavMeshAgent>()) {
				if (agent.enabled && !agent.isStopped) agent.transform.position = Vector3.MoveTowards(agent.transform.position, agent.destination, agent.speed * deltaTime);
			}
			triggers();
			foreach (Call c in invokes.Where(c => c.at <= now + 1e-5).OrderBy(c => c.at).ToList()) {
				if (!invokes.Contains(c)) continue;
				if (c.rate >= 0) c.at += c.rate;
				else invokes.Remove(c);
				send(c.script, c.method);
			}
			hooks();
			foreach (Object o in doomed.ToList()) kill(o);
			doomed.Clear();
		}

		static List<T> running<T>() where T : Component {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();
		}

		static void kill(Object o) {
			o.destroyed = true;
			if (o is GameObject g) {
				objects.Remove(g);
				foreach (Component c in g.components) c.destroyed = true;
				foreach (Transform child in g.transform.children.ToList()) kill(child.gameObject);
			}
			invokes.RemoveAll(c => c.script.destroyed);
		}

		// calls a script's message by name, private ones too; [Server] and [ServerCallback] ones only on a server
		internal static void send(Component target, string message, params object[] args) {
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethods(all).FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
				if (m == null) continue;
				if (!NetworkServer.active && (m.IsDefined(typeof(ServerAttribute)) || m.IsDefined(typeof(ServerCallbackAttribute)))) return;
				try {
					m.Invoke(target, args);
				} catch (TargetInvocationException e) {
					Debug.Log(e.InnerException);
				}
				return;
			}
		}

		// each frame, two objects whose first colliders overlap as spheres, one of them a trigger
		static void triggers() {
			List<Collider> cols = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
			HashSet<(Collider, Collider)> overlap = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++) {
				for (int j = i + 1; j < cols.Count; j++) {
					Collider a = cols[i], b = cols[j];
					// Unity sends trigger messages only when at least one of the pair has a
					// Rigidbody and uses the real collider shapes; this stub needs no Rigidbody
					// and only compares sphere radii.
					if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius) overlap.Add((a, b));
				}
			}
			foreach ((Collider a, Collider b) in overlap.Except(touching).ToList()) tell(a, b, "OnTriggerEnter");
			foreach ((Collider a, Collider b) in touching.Except(overlap).ToList()) {
				if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) tell(a, b, "OnTriggerExit");
			}
			touching = overlap;
		}

		static void tell(Collider a, Collider b, string message) {
			foreach (MonoBehaviour s in a.gameObject.GetComponents<MonoBehaviour>()) send(s, message, b);
			foreach (MonoBehaviour s in b.gameObject.GetComponents<MonoBehaviour>()) send(s, message, a);
		}

		// a changed [SyncVar(hook)] field has its hook called, as a client does when new state arrives
		static void hooks() {
			foreach (NetworkBehaviour nb in objects.SelectMany(o => o.GetComponents<NetworkBehaviour>()).ToList()) {
				FieldInfo[] fields = syncVars(nb.GetType());
				if (!synced.TryGetValue(nb, out object[] last)) {
					synced[nb] = fields.Select(f => f.GetValue(nb)).ToArray();
					continue;
				}
				for (int i = 0; i < fields.Length; i++) {
					if (Equals(last[i], fields[i].GetValue(nb))) continue;
					string hook = fields[i].GetCustomAttribute<SyncVarAttribute>().hook;
					if (hook != null) send(nb, hook, fields[i].GetValue(nb));
					last[i] = fields[i].GetValue(nb);
				}
			}
		}

		static FieldInfo[] syncVars(Type t) {
			return t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => f.IsDefined(typeof(SyncVarAttribute))).ToArray();
		}

		// a component saved in a scene has empty arrays, lists and strings rather than nulls
		internal static void fillEmpty(Component c) {
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.GetValue(c) != null) continue;
				if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (typeof(IList).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && !f.FieldType.IsInterface) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}

		// Instantiate: the whole hierarchy anew, references inside it pointing at the copy
		internal static GameObject copy(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<(Component, Component)> made = new List<(Component, Component)>();
			GameObject root = copyTree(original, null, map, made);
			root.name = original.name + "(Clone)";
			// Unity's Instantiate keeps the original's active state, so an inactive original gives
			// an inactive clone. This stub always activates the clone, so the inactive prefabs
			// here come out active.
			root.SetActive(true);
			foreach ((Component src, Component dst) in made) copyFields(src, dst, map);
			foreach ((Component src, Component dst) in made) {
				if (dst.gameObject.activeInHierarchy) send(dst, "Awake");
			}
			return root;
		}

		static GameObject copyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> made) {
			GameObject dst = new GameObject(src.name) { tag = src.tag };
			dst.SetActive(src.activeSelf);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.parent = parent;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.rotation = src.transform.rotation;
			foreach (Component c in src.components.Skip(1)) {
				Component n = (Component)Activator.CreateInstance(c.GetType());
				dst.attach(n);
				map[c] = n;
				made.Add((c, n));
			}
			foreach (Transform child in src.transform.children) copyTree(child.gameObject, dst.transform, map, made);
			return dst;
		}

		// public fields, and the engine's own public settable properties
		static void copyFields(Component src, Component dst, Dictionary<Object, Object> map) {
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType) {
				// Only public, writable fields are copied. Unity's Instantiate also copies private
				// fields marked SerializeField, which this stub leaves at their defaults.
				foreach (FieldInfo f in t.GetFields(all).Where(f => f.IsPublic && !f.IsInitOnly)) f.SetValue(dst, remap(f.GetValue(src), map));
				if (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")) continue;
				foreach (PropertyInfo p in t.GetProperties(all).Where(p => p.GetSetMethod() != null && p.GetGetMethod() != null)) p.SetValue(dst, remap(p.GetValue(src), map));
			}
		}

		static object remap(object value, Dictionary<Object, Object> map) {
			if (value is Object o && map.TryGetValue(o, out Object mine)) return mine;
			if (value is Array array) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
