// Stand-in for the Unity engine: renderers, particles, the camera, UI and the engine's statics. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Material {
		public Color color = new Color (1, 1, 1);
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class MeshRenderer : Renderer {
	}

	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[2];

		public void SetPosition (int index, Vector3 position) {
			positions[index] = position;
		}
	}

	public class ParticleSystem : Component {
		public int emitted;

		public void Emit (int count) {
			emitted += count;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera main {
			get { return Object.FindObjectsOfType<Camera> ().FirstOrDefault (); }
		}

		float tanHalf { get { return (float) Math.Tan (fieldOfView * Mathf.Deg2Rad / 2); } }
		float aspect { get { return (float) Screen.width / Screen.height; } }

		public Ray ScreenPointToRay (Vector3 p) {
			Vector3 d = new Vector3 ((2 * p.x / Screen.width - 1) * tanHalf * aspect, (2 * p.y / Screen.height - 1) * tanHalf, 1);
			return new Ray (transform.position, transform.rotation * d);
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 l = Quaternion.Inverse (transform.rotation) * (p - transform.position);
			return new Vector3 ((l.x / (l.z * tanHalf * aspect) + 1) * Screen.width / 2, (l.y / (l.z * tanHalf) + 1) * Screen.height / 2, l.z);
		}
	}

	public class Collision {
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Screen {
		public static int width;
		public static int height;
	}

	public static class Input {
		public static Vector3 mousePosition;

		// True for the one frame after the key was pressed.
		public static bool GetKeyDown (KeyCode key) {
			return EngineLoop.keys.Contains (key);
		}
	}

	public static class Application {
		public static bool isEditor;
	}

	public static class GUI {
		// The labels drawn in the last frame, for the host to show.
		public static readonly List<string> labels = new List<string> ();

		public static void Label (Rect position, string text) {
			labels.Add (text);
		}
	}

	public static class Debug {
		public static void DrawLine (Vector3 start, Vector3 end) {
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
		public Color color = new Color (1, 1, 1);
		public int fontSize = 14;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		// host: what a click calls; the host leaves it alone while the button is not interactable.
		public Action onClick;
	}
}
