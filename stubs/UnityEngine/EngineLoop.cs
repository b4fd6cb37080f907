// Stand-in for the Unity engine: host. Lets time pass in frames and takes the mouse and keys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class EngineLoop {
		public const float FixedStep = 0.02f;
		public const float FrameTime = 1 / 60f;

		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		static readonly List<KeyValuePair<GameObject, double>> doomed = new List<KeyValuePair<GameObject, double>> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();
		static double time, fixedTime;
		static GameObject pressed;

		// An empty scene at time zero.
		public static void Reset () {
			GameObject.all.Clear ();
			keys.Clear ();
			doomed.Clear ();
			touching.Clear ();
			GUI.labels.Clear ();
			time = fixedTime = 0;
			Time.time = Time.deltaTime = 0;
			Input.mousePosition = Vector3.zero;
			pressed = null;
		}

		public static void Wait (float seconds) {
			double end = time + seconds;
			while (time + FrameTime / 2 < end) {
				Frame ();
			}
		}

		// FixedUpdate for each 0.02 s passed, then Update, InvokeRepeating calls and OnGUI.
		public static void Frame () {
			time += FrameTime;
			while (fixedTime + FixedStep <= time + 1e-9) {
				fixedTime += FixedStep;
				Time.time = (float) fixedTime;
				Time.deltaTime = FixedStep;
				Each ("FixedUpdate");
				Collide ();
				DestroyDue ();
			}
			Time.time = (float) time;
			Time.deltaTime = FrameTime;
			Each ("Update");
			foreach (MonoBehaviour b in Behaviours ()) {
				foreach (MonoBehaviour.Repeat r in b.repeats) {
					while (r.next <= time + 1e-9) {
						r.next += r.rate;
						Send (b, r.method);
					}
				}
			}
			GUI.labels.Clear ();
			Each ("OnGUI");
			DestroyDue ();
			keys.Clear ();
		}

		// The collider under the point (a ray from Camera.main) gets OnMouseDown, then a frame passes.
		public static void MouseDown (Vector3 screenPoint) {
			Input.mousePosition = screenPoint;
			RaycastHit hit;
			pressed = Physics.Raycast (Camera.main.ScreenPointToRay (screenPoint), out hit, float.MaxValue) ? hit.transform.gameObject : null;
			SendAll (pressed, "OnMouseDown");
			Frame ();
		}

		// The object that got OnMouseDown gets OnMouseUp, then a frame passes.
		public static void MouseUp (Vector3 screenPoint) {
			Input.mousePosition = screenPoint;
			SendAll (pressed, "OnMouseUp");
			pressed = null;
			Frame ();
		}

		public static void KeyDown (KeyCode key) {
			keys.Add (key);
			Frame ();
		}

		internal static void Destroy (GameObject g, float delay) {
			doomed.Add (new KeyValuePair<GameObject, double> (g, Time.time + delay));
		}

		static void DestroyDue () {
			foreach (KeyValuePair<GameObject, double> d in doomed.Where (d => d.Value <= time + 1e-9).ToList ()) {
				doomed.Remove (d);
				d.Key.transform.Attach (null);
				Remove (d.Key);
			}
		}

		static void Remove (GameObject g) {
			GameObject.all.Remove (g);
			foreach (Transform child in g.transform) {
				Remove (child.gameObject);
			}
		}

		// Scripts of an object whose collider starts to overlap another get OnCollisionEnter once.
		static void Collide () {
			BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider> ();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < boxes.Length; i++) {
				for (int j = i + 1; j < boxes.Length; j++) {
					if (Physics.Overlap (boxes[i], boxes[j])) {
						now.Add ((boxes[i], boxes[j]));
						if (!touching.Contains ((boxes[i], boxes[j]))) {
							SendAll (boxes[i].gameObject, "OnCollisionEnter", new Collision ());
							SendAll (boxes[j].gameObject, "OnCollisionEnter", new Collision ());
						}
					}
				}
			}
			touching = now;
		}

		// Start once before a script's first update.
		static void Each (string method) {
			MonoBehaviour[] behaviours = Behaviours ();
			foreach (MonoBehaviour b in behaviours.Where (b => b.enabled && !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
			foreach (MonoBehaviour b in behaviours.Where (b => b.enabled)) {
				Send (b, method);
			}
		}

		static MonoBehaviour[] Behaviours () {
			return Object.FindObjectsOfType<MonoBehaviour> ();
		}

		static void SendAll (GameObject g, string method, params object[] args) {
			if (g != null) {
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ()) {
					Send (b, method, args);
				}
			}
		}

		// The message methods are private in the scripts, so they are called by reflection.
		static void Send (MonoBehaviour b, string method, params object[] args) {
			string key = b.GetType ().FullName + "." + method;
			if (!methods.TryGetValue (key, out MethodInfo m)) {
				methods[key] = m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			m?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
		}
	}
}
