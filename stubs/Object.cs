// Stand-in for the Unity engine (Unity 4 API): objects, components and the frame loop that calls
// the scripts, with only the members that the scripts and a host use. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		// A destroyed object is false and equal to null, as in the engine.
		public static implicit operator bool(Object o) {
			return (object)o != null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if (!a || !b) return !a && !b;
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object o) {
			return base.Equals(o);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		// Goes at the end of the frame.
		public static void Destroy(Object obj) {
			Engine.doomed.Add(obj);
		}

		// Copies the object with its children and components, active, at the given pose.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = original.Copy(null);
			// The copy is always switched on, where Unity's clone keeps the original's active
			// state, so an inactive prefab would give an inactive copy.
			copy.SetActive(true);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public string name;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		// As the engine's serializer does, public strings start empty and public arrays start with
		// no elements.
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (field.GetValue(component) != null) continue;
				if (field.FieldType == typeof(string))
					field.SetValue(component, "");
				else if (field.FieldType.IsArray)
					field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
			}
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) {
				if (component is T) return (T)component;
			}
			return null;
		}

		public static GameObject Find(string name) {
			return all.Find(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return all.Find(g => g.tag == tag && g.activeInHierarchy);
		}

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.layer = layer;
			copy.activeSelf = activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components) {
				if (component is Transform) continue;
				Component clone = component.Clone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour) ((MonoBehaviour)clone).started = false;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
		public Camera camera { get { return gameObject.GetComponent<Camera>(); } }
		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return gameObject.GetComponent<GUITexture>(); } }

		internal Component Clone() {
			// A shallow copy: fields that point at objects, even ones inside the copied hierarchy,
			// still point at the originals, where Unity redirects such references to the copies.
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public bool useGUILayout = true;

		// Runs to the first yield at once, then a step each frame.
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext())
				Engine.routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}

		internal bool running {
			get { return this && enabled && gameObject.activeInHierarchy; }
		}

		internal void Call(string message) {
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				((Action)Delegate.CreateDelegate(typeof(Action), this, method))();
		}
	}

	/// <summary>
	/// The host's side: a frame of the engine, and the builder that makes a level's objects when
	/// Application.LoadLevel asks for it.
	/// </summary>
	public static class Engine {
		public static Action<string> buildLevel;

		internal static List<Object> doomed = new List<Object>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static string levelToLoad;

		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			// Behaviours made during a Start start in the same frame.
			List<MonoBehaviour> waiting;
			while ((waiting = Running().FindAll(b => !b.started)).Count > 0) {
				foreach (MonoBehaviour behaviour in waiting) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			Call("Update");
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> routine in routines.ToArray()) {
				// A routine steps once a frame whatever it yields, where Unity would wait out a
				// WaitForSeconds; here it also keeps running on an inactive object, which Unity
				// would stop.
				if (!routine.Key || !routine.Value.MoveNext()) routines.Remove(routine);
			}
			Call("LateUpdate");
			GUI.labels.Clear();
			// OnGUI runs once a frame here, where Unity calls it once for each GUI event, often
			// several times a frame.
			Call("OnGUI");
			foreach (Object obj in doomed.ToArray()) {
				Remove(obj);
			}
			doomed.Clear();
			Input.EndFrame();
			if (levelToLoad != null) Load(levelToLoad);
		}

		// Every object goes, then the host's builder makes the level.
		public static void Load(string name) {
			foreach (GameObject g in GameObject.all.ToArray()) {
				Remove(g);
			}
			routines.Clear();
			levelToLoad = null;
			Application.loadedLevelName = name;
			if (buildLevel != null) buildLevel(name);
		}

		static List<MonoBehaviour> Running() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in GameObject.all) {
				foreach (Component component in g.components) {
					MonoBehaviour behaviour = component as MonoBehaviour;
					if ((object)behaviour != null && behaviour.running) list.Add(behaviour);
				}
			}
			return list;
		}

		static void Call(string message) {
			foreach (MonoBehaviour behaviour in Running()) {
				if (behaviour.started && behaviour.running) behaviour.Call(message);
			}
		}

		static void Remove(Object obj) {
			obj.destroyed = true;
			if (obj is Component) {
				((Component)obj).gameObject.components.Remove((Component)obj);
				return;
			}
			GameObject g = (GameObject)obj;
			GameObject.all.Remove(g);
			if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
			foreach (Component component in g.components) {
				component.destroyed = true;
			}
			foreach (Transform child in g.transform.children.ToArray()) {
				Remove(child.gameObject);
			}
		}
	}
}
