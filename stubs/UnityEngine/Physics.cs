// Stand-in for the game engine's colliders, navigation agent and animator (UnityEngine).
// Colliders overlap as spheres; the agent walks straight; the animator plays the attack states that
// attacking.cs reads, as the scene's animator controller would.
using System.Collections.Generic;

namespace UnityEngine {

	public class Collider : Component {
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class SphereCollider : Collider {
	}

	public class CapsuleCollider : Collider {
	}

	public class Rigidbody : Component {
	}

	public class NavMeshAgent : Behaviour {
		public float speed;
		public Vector3 destination;
		public bool isStopped;
	}

	public struct AnimatorStateInfo {
		public int nameHash;
	}

	// "Attack" set: "layer.attack" for 1/attackSpeed seconds, then "layer.attack1"; clear: idle
	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		int state;
		float inState;

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float value) ? value : 0; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo { nameHash = state };
		}

		// FNV-1a, the same number for the same name in every run
		public static int StringToHash(string name) {
			uint hash = 2166136261;
			foreach (char c in name) hash = (hash ^ c) * 16777619;
			return (int)hash;
		}

		internal void advance(float deltaTime) {
			if (!GetBool("Attack")) {
				state = 0;
			} else if (state == 0) {
				state = StringToHash("layer.attack");
				inState = 0;
			} else if (state == StringToHash("layer.attack")) {
				inState += deltaTime;
				if (inState >= 1 / GetFloat("attackSpeed")) state = StringToHash("layer.attack1");
			}
		}
	}
}
