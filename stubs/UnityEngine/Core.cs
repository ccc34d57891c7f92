// Stand-in for the Unity engine: objects, game objects, components, transforms and coroutines,
// with Unity's meaning for the members the game's scripts call. The life cycle is run by Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Takes one type only; Unity's attribute also has constructors for two and three required
	/// types.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return o is Object && this == (Object)o; }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Gives the name alone, where Unity's ToString adds the type in parentheses after the
		/// name.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) {
			return Engine.instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.instantiate(original, true, position, rotation);
		}

		public static void Destroy(Object obj) { Engine.destroyLater(obj, 0f); }

		public static void Destroy(Object obj, float t) { Engine.destroyLater(obj, t); }

		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject;
			if (go == null && obj is Component) {
				go = ((Component)obj).gameObject;
			}
			if (go != null) {
				go.transform.root.gameObject.keep = true;
			}
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool asset;
		internal bool keep;
		internal bool awoken;
		Transform ownTransform;

		/// <summary>
		/// A plain field: any string is kept, where Unity's tag setter throws for a tag that is not
		/// defined.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept here; Unity accepts only layers 0 to 31 and reports an error for any
		/// other.
		/// </summary>
		public int layer;

		public GameObject(string name) {
			this.name = name;
			ownTransform = new Transform();
			ownTransform.gameObject = this;
			components.Add(ownTransform);
			awoken = !Engine.building;
			Engine.register(this);
		}

		public GameObject(string name, params Type[] types) : this(name) {
			foreach (Type t in types) {
				AddComponent(t);
			}
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy {
			get {
				for (Transform t = ownTransform; t != null; t = t.parent) {
					if (!t.gameObject.activeSelfValue) {
						return false;
					}
				}
				return true;
			}
		}

		internal bool isAsset { get { return ownTransform.root.gameObject.asset; } }

		// In the scene, not destroyed and active.
		internal bool live { get { return !destroyed && activeInHierarchy && !isAsset; } }

		public void SetActive(bool value) { Engine.setActive(this, value); }

		public T AddComponent<T>() where T : Component { return (T)Engine.addComponent(this, typeof(T)); }

		public Component AddComponent(Type t) { return Engine.addComponent(this, t); }

		public Component GetComponent(Type t) {
			foreach (Component c in components) {
				if (!c.destroyed && t.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public T[] GetComponents<T>() where T : class {
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (!c.destroyed && c is T) {
					found.Add(c as T);
				}
			}
			return found.ToArray();
		}

		// This object's and its active children's.
		public T[] GetComponentsInChildren<T>() where T : class {
			List<T> found = new List<T>();
			collect(ownTransform, found);
			return found.ToArray();
		}

		static void collect<T>(Transform t, List<T> found) where T : class {
			if (!t.gameObject.activeInHierarchy) {
				return;
			}
			found.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform child in t.children) {
				collect(child, found);
			}
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public static GameObject Find(string name) { return Engine.FindActive(name); }

		/// <summary>
		/// A tag that is not defined gives an empty array here, where Unity throws for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects) {
				if (go.tag == tag) {
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}

	public class Component : Object {
		internal bool awoken;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		// Called once when the object first becomes active in the scene.
		protected internal virtual void OnEngineAwake() { }
	}

	public class Behaviour : Component {
		internal bool enabledValue = true;

		public bool enabled {
			get { return enabledValue; }
			set { Engine.setEnabled(this, value); }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.startCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value) {
			return Engine.startCoroutine(this, Engine.invoke(this, methodName, value) as IEnumerator);
		}

		public void StopAllCoroutines() { Engine.stopCoroutines(this); }
	}

	public class Transform : Component, IEnumerable {
		internal Transform parentValue;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting it keeps the world position, rotation and scale, as Unity does.
		public Transform parent {
			get { return parentValue; }
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				if (parentValue != null) {
					parentValue.children.Remove(this);
				}
				parentValue = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(divide(scale.x, ps.x), divide(scale.y, ps.y), divide(scale.z, ps.z));
			}
		}

		static float divide(float a, float b) { return b == 0f ? a : a / b; }

		public Transform root {
			get {
				Transform t = this;
				while (t.parentValue != null) {
					t = t.parentValue;
				}
				return t;
			}
		}

		public Vector3 lossyScale {
			get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) {
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 d = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(divide(d.x, s.x), divide(d.y, s.y), divide(d.z, s.z));
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		// Moves along the object's own axes, as Unity's Translate in self space.
		public void Translate(Vector3 v) { position = position + rotation * v; }

		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				Transform next = null;
				foreach (Transform child in t.children) {
					if (child.gameObject.name == part) {
						next = child;
						break;
					}
				}
				if (next == null) {
					return null;
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public int childCount { get { return children.Count; } }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float resumeAt;
		internal bool done;
	}
}
