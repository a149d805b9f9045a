// Stand-in for the Unity engine (Unity 4 API), not the engine itself: objects, components and
// transforms kept as plain state for the scripts in src/ and the console host. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in the engine, a null or destroyed object tests false.
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		// Destroys at the end of the frame, or once t seconds of game time have passed.
		public static void Destroy (Object obj, float t = 0) { Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied here and a component fails the cast, unlike Unity,
			// which copies the component's object and returns the component.
			GameObject copy = ((GameObject)original).copy();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.enter();
			return copy;
		}

		// Active scene objects, or components on them, returned as an array of the type asked for.
		public static Object[] FindObjectsOfType (Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.scene) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array array = Array.CreateInstance(type, found.Count);
			found.ToArray().CopyTo(array, 0);
			return (Object[])array;
		}

		public static T[] FindObjectsOfType<T> () where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		// A prefab is kept out of the scene: it never runs and is only copied by Instantiate.
		public GameObject (string name = "New Game Object", bool prefab = false) {
			this.name = name;
			transform = AddComponent<Transform>();
			if (!prefab) enter();
		}

		internal void enter () {
			inScene = true;
			Engine.scene.Add(this);
			foreach (Component c in components.ToArray()) if (c is Behaviour b && activeInHierarchy) b.toggled(true);
		}

		/// <summary>
		/// Copies no children and the copy starts active whatever the original's state, unlike
		/// Unity, which copies the whole child hierarchy and the active state.
		/// </summary>
		internal GameObject copy () {
			GameObject g = new GameObject(name, true) { tag = tag, layer = layer };
			g.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component k = c.clone();
				k.gameObject = g;
				g.components.Add(k);
			}
			return g;
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && inScene && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) { if (value != active) change(() => active = value); }

		// Runs a change and sends OnEnable or OnDisable to the behaviours whose object it switched.
		internal void change (Action action) {
			List<GameObject> all = new List<GameObject>();
			subtree(all);
			bool[] was = all.ConvertAll(g => g.activeInHierarchy).ToArray();
			action();
			for (int i = 0; i < all.Count; i++) {
				if (all[i].activeInHierarchy == was[i]) continue;
				foreach (Component c in all[i].components.ToArray()) if (c is Behaviour b && b.enabled) b.toggled(!was[i]);
			}
		}

		internal void subtree (List<GameObject> all) {
			all.Add(this);
			foreach (Transform child in transform.children) child.gameObject.subtree(all);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b && activeInHierarchy) b.toggled(true);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) if (c is T t) return t;
			return null;
		}

		public T[] GetComponents<T> () where T : Component { return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public bool CompareTag (string t) { return tag == t; }

		public static GameObject FindWithTag (string t) {
			// A tag that is not defined gives null here, unlike Unity, which throws for it.
			foreach (GameObject go in Engine.scene) if (go.tag == t && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag (string t) { return FindWithTag(t); }
		public static GameObject[] FindGameObjectsWithTag (string t) {
			return Engine.scene.FindAll(go => go.tag == t && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		internal Component clone () { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		bool on = true;
		internal bool awoken, started;
		static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		public bool enabled {
			get { return on; }
			set { if (value != on) { on = value; if (gameObject.activeInHierarchy) toggled(value); } }
		}

		internal void toggled (bool now) {
			if (now && !awoken) {
				awoken = true;
				send("Awake");
			}
			send(now ? "OnEnable" : "OnDisable");
		}

		// Calls a message by name, private methods too, as the engine does.
		internal void send (string message, params object[] args) {
			string key = GetType().FullName + "." + message;
			MethodInfo m;
			if (!messages.TryGetValue(key, out m)) messages[key] = m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Transform : Component, IEnumerable {
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		// Setting the parent keeps the local position, scale and rotation.
		public Transform parent {
			get { return up; }
			// Unity instead keeps the world position, rotation and scale when parent is assigned.
			set {
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
			}
		}

		public Vector3 lossyScale { get { return up == null ? localScale : Vector3.Scale(localScale, up.lossyScale); } }

		// The local position is scaled by the parent's scale; rotation does not carry down.
		public Vector3 position {
			get { return up == null ? localPosition : up.position + Vector3.Scale(localPosition, up.lossyScale); }
			set {
				if (up == null) { localPosition = value; return; }
				Vector3 d = value - up.position, s = up.lossyScale;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		public Vector3 eulerAngles {
			get { return new Vector3(0, 0, ((rotation.z % 360) + 360) % 360); }
			set { rotation = Quaternion.AngleAxis(value.z, Vector3.forward); }
		}

		public IEnumerator GetEnumerator () { return children.FindAll(c => !c.gameObject.destroyed).GetEnumerator(); }
	}
}
