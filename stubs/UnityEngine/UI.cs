// Stand-in for the game engine's UI widgets (UnityEngine.UI): they hold what the game shows, and draw nothing.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Slider : Behaviour {
		float max = 1, current;

		public float maxValue {
			get { return max; }
			set {
				max = value;
				current = System.Math.Clamp(current, 0, max);
			}
		}

		// kept within 0..maxValue
		public float value {
			get { return current; }
			set { current = System.Math.Clamp(value, 0, max); }
		}
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}
}
