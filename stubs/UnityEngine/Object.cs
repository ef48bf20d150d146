// Stand-in for the game engine (UnityEngine): objects, components, scripts and transforms.
// Written from what the game's scripts call; it draws nothing. The frame loop is in Engine.cs.
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Engine objects register in Engine's lists; Destroy and Invoke only queue work that Engine's
	/// frame loop carries out later.
	/// </summary>
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		// a destroyed object compares equal to null, as the game's checks expect
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only a GameObject can be copied here, because the cast throws for a component; Unity
		/// also clones a component's whole object and returns the copied component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			return (T)(Object)Engine.copy((GameObject)(Object)original);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject copy = Engine.copy((GameObject)(Object)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}
		// gone at the end of the frame
		public static void Destroy(Object obj) {
			if (obj is not null) Engine.doomed.Add(obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			attach(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// This only sets the flag; Unity would also send OnEnable or OnDisable to the object's
		/// enabled scripts.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		internal void attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Engine.fillEmpty(c);
			attach(c);
			Engine.send(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T t) return t;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component {
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(o => o.activeInHierarchy && o.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(new Engine.Call { script = this, method = methodName, at = Engine.now + time, rate = -1 });
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Call { script = this, method = methodName, at = Engine.now + time, rate = repeatRate });
		}
		public void CancelInvoke(string methodName) {
			Engine.invokes.RemoveAll(c => ReferenceEquals(c.script, this) && c.method == methodName);
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		Transform parentTrans;
		internal List<Transform> children = new List<Transform>();

		// a child keeps its offset from its parent
		public Vector3 position {
			// Parent rotation and scale are ignored here, while Unity applies both to a child's
			// world position.
			get { return parentTrans is null ? localPosition : parentTrans.position + localPosition; }
			set { localPosition = parentTrans is null ? value : value - parentTrans.position; }
		}

		public Transform parent {
			get { return parentTrans; }
			set {
				Vector3 keep = position;
				if (parentTrans is not null) parentTrans.children.Remove(this);
				parentTrans = value;
				if (value is not null) value.children.Add(this);
				position = keep;
			}
		}

		public Transform GetChild(int index) { return children[index]; }
	}
}
