// Stand-in for the Unity engine: objects, components, the transform hierarchy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

	public class Object {
		public string name;

		// Clones a GameObject with its children and components; the clone stands at the root.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			Dictionary<object, object> map = new Dictionary<object, object> ();
			// Only a GameObject can be copied here, since the cast throws InvalidCastException for
			// a component. Unity's Instantiate also takes a component, copies its whole object and
			// returns the component's copy.
			GameObject clone = ((GameObject) original).Clone (map);
			clone.name += "(Clone)";
			foreach (KeyValuePair<object, object> pair in map) {
				if (pair.Key is Component c && !(c is Transform)) {
					CopyFields (c, pair.Value, map);
				}
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		// Every field below Component but the loop's own, with references into the original pointing at the clone's parts.
		static void CopyFields (Component from, object to, Dictionary<object, object> map) {
			for (Type t = from.GetType (); t != typeof (Component); t = t.BaseType) {
				if (t == typeof (MonoBehaviour)) {
					continue;
				}
				// Every instance field is copied here, private or not, apart from MonoBehaviour's
				// own. Unity copies only serialized fields and leaves the rest as a fresh script
				// has them.
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					f.SetValue (to, Remap (f.GetValue (from), map));
				}
			}
		}

		static object Remap (object value, Dictionary<object, object> map) {
			if (value != null && map.TryGetValue (value, out object mapped)) {
				return mapped;
			}
			if (value is Material m) {
				return new Material { color = m.color };
			}
			if (value is Array a) {
				Array copy = (Array) a.Clone ();
				for (int i = 0; i < a.Length; i++) {
					copy.SetValue (Remap (a.GetValue (i), map), i);
				}
				return copy;
			}
			return value;
		}

		// For GameObjects: removed at the end of the frame, or once the delay has passed.
		public static void Destroy (Object obj, float t = 0) {
			// Only GameObjects can be destroyed here, since the cast throws for anything else.
			// Unity's Destroy also takes a single component and removes just that component.
			EngineLoop.Destroy ((GameObject) obj, t);
		}

		// host: the active components of type T in the scene.
		public static T[] FindObjectsOfType<T> () {
			return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();

		public int layer;
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;

		// An object under an inactive parent does not run and is not found or hit.
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			all.Add (this);
		}

		// A Transform type, such as RectTransform, takes the place of the one there.
		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			if (c is Transform t) {
				components.Remove (transform);
				components.Insert (0, t);
				transform = t;
			} else {
				components.Add (c);
			}
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in components) {
				if (c is T t) {
					return t;
				}
			}
			return default (T);
		}

		public void SetActive (bool value) {
			// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
			// scripts.
			activeSelf = value;
		}

		public static GameObject Find (string name) {
			return all.Find (g => g.name == name && g.activeInHierarchy);
		}

		internal GameObject Clone (Dictionary<object, object> map) {
			GameObject clone = new GameObject (name) { layer = layer, activeSelf = activeSelf };
			map[this] = clone;
			clone.components.Clear ();
			foreach (Component c in components) {
				Component copy = (Component) Activator.CreateInstance (c.GetType ());
				copy.gameObject = clone;
				clone.components.Add (copy);
				map[c] = copy;
			}
			clone.transform = (Transform) map[transform];
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			clone.transform.localScale = transform.localScale;
			foreach (Transform child in transform) {
				child.gameObject.Clone (map).transform.Attach (clone.transform);
			}
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null) {
					return c;
				}
			}
			return default (T);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<Repeat> repeats = new List<Repeat> ();

		internal class Repeat {
			public string method;
			public double next;
			public float rate;
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			repeats.Add (new Repeat { method = methodName, next = Time.time + time, rate = repeatRate });
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();

		internal N.Matrix4x4 localToWorld {
			get {
				N.Matrix4x4 m = N.Matrix4x4.CreateScale (localScale.n) * N.Matrix4x4.CreateFromQuaternion (localRotation.q) * N.Matrix4x4.CreateTranslation (localPosition.n);
				return parent == null ? m : m * parent.localToWorld;
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : Vector3.From (N.Vector3.Transform (localPosition.n, parent.localToWorld)); }
			set {
				N.Matrix4x4.Invert (parent == null ? N.Matrix4x4.Identity : parent.localToWorld, out N.Matrix4x4 inverse);
				localPosition = Vector3.From (N.Vector3.Transform (value.n, inverse));
			}
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		// Keeps the world pose.
		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value); }
		}

		public void SetParent (Transform newParent) {
			Vector3 p = position;
			Quaternion r = rotation;
			Attach (newParent);
			position = p;
			rotation = r;
		}

		// Keeps the local pose.
		internal void Attach (Transform newParent) {
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add (this);
			}
		}

		public IEnumerator GetEnumerator () {
			return children.GetEnumerator ();
		}

		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		public void Rotate (Vector3 eulers, Space relativeTo = Space.Self) {
			if (relativeTo == Space.Self) {
				localRotation = localRotation * Quaternion.Euler (eulers);
			} else {
				rotation = Quaternion.Euler (eulers) * rotation;
			}
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt (Vector3 worldPosition) {
			if (worldPosition != position) {
				rotation = Quaternion.LookRotation (worldPosition - position);
			}
		}
	}

	public class RectTransform : Transform {
	}
}
