// Stand-in for the Unity engine: the player loop and the host-side API (not Unity's) that the host
// program and the tests use to register scenes and assets, step frames, give input and read logs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		/// <summary>
		/// Each frame moves Time.time on by exactly this many seconds times Time.timeScale, where
		/// Unity measures the real time between frames.
		/// </summary>
		public const float FrameTime = 0.02f;

		internal static bool building;
		static List<GameObject> objects = new List<GameObject>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Scheduled> destroys = new List<Scheduled>();
		static List<Scheduled> scheduled = new List<Scheduled>();
		static Dictionary<Object, bool> visible = new Dictionary<Object, bool>(ReferenceEqualityComparer.Instance);
		static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static string requestedScene;
		static float fixedTime;
		static GameObject mouseTarget;
		static bool mouseRelease;
		static Camera cachedCamera;
		static string dataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tower-defence");

		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseHeld;
		internal static Vector3 mouseScreen;
		internal static int screenWidth = 480, screenHeight = 800;

		public static string SceneName { get; private set; }
		public static List<string> Sounds = new List<string>();
		public static List<string> Urls = new List<string>();
		public static List<string> Logs = new List<string>();
		public static List<string> Errors = new List<string>();
		public static bool QuitRequested;

		class Scheduled {
			public Object target;
			public Animator animator;
			public string method;
			public float time;
		}

		internal class AnimatorEventInfo {
			public string trigger;
			public string method;
			public float delay;
		}

		public static string DataPath {
			get { return dataPath; }
			set { dataPath = value; PlayerPrefs.unload(); }
		}

		public static void SetScreen(int width, int height) {
			screenWidth = width;
			screenHeight = height;
		}

		// ---- scenes and assets ----

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void RegisterResource(string name, Object asset) { resources[name] = asset; }

		// A prefab: a root outside the scene, found by Resources.Load under its name.
		public static GameObject Prefab(string name) {
			GameObject go = new GameObject(name);
			go.asset = true;
			resources[name] = go;
			return go;
		}

		public static AnimationClip Clip(string name, float length, Action<GameObject, float> sample) {
			AnimationClip clip = new AnimationClip();
			clip.name = name;
			clip.length = length;
			clip.sampler = sample;
			return clip;
		}

		// After SetTrigger(trigger) the method is sent to the animator's object delay seconds later;
		// trigger "" is the entry clip, started when the animator is first enabled.
		public static void AnimatorEvent(Animator animator, string trigger, string method, float delay) {
			if (animator.events == null) {
				animator.events = new List<AnimatorEventInfo>();
			}
			animator.events.Add(new AnimatorEventInfo { trigger = trigger, method = method, delay = delay });
		}

		internal static void fireTrigger(Animator animator, string trigger) {
			if (animator.events == null) {
				return;
			}
			foreach (AnimatorEventInfo e in animator.events) {
				if (e.trigger == trigger) {
					scheduled.Add(new Scheduled { animator = animator, method = e.method, time = Time.time + e.delay });
				}
			}
		}

		public static void LoadScene(string name) {
			requestedScene = null;
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null && !go.keep) {
					destroyTree(go);
				}
			}
			objects.RemoveAll(o => o.destroyed);
			cachedCamera = null;
			SceneName = name;
			int first = objects.Count;
			building = true;
			try {
				scenes[name]();
			} finally {
				building = false;
			}
			foreach (GameObject go in objects.Skip(first).ToArray()) {
				if (go.live && !go.awoken) {
					awakeObject(go);
				}
			}
		}

		internal static void requestScene(string name) { requestedScene = name; }

		// ---- the host's view ----

		public static IEnumerable<GameObject> SceneObjects {
			get { return objects.Where(o => o.live).ToArray(); }
		}

		public static string PathOf(GameObject go) {
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) {
				path = t.gameObject.name + "/" + path;
			}
			return path;
		}

		// An active scene object by name, or by a path whose last parts match ("Panel/Header").
		public static GameObject FindActive(string nameOrPath) {
			string path = nameOrPath.TrimStart('/');
			foreach (GameObject go in objects) {
				if (go.live && (go.name == path || (path.Contains("/") && ("/" + PathOf(go)).EndsWith("/" + path)))) {
					return go;
				}
			}
			return null;
		}

		// ---- input ----

		public static void Step(int frames = 1) {
			for (int i = 0; i < frames; i++) {
				frame();
			}
		}

		public static void Wait(float seconds) {
			Step((int)Math.Round(seconds / FrameTime));
		}

		public static void PressKey(KeyCode key) {
			keysDown.Add(key);
			frame();
			keysDown.Clear();
		}

		// Press on the object's screen point for one frame, release on the next.
		public static void Click(GameObject go) {
			mouseScreen = Camera.main.WorldToScreenPoint(go.transform.position);
			mouseHeld = true;
			mouseTarget = go;
			mouseRelease = false;
			frame();
			mouseHeld = false;
			mouseRelease = true;
			frame();
			mouseTarget = null;
		}

		public static void Hold(Vector3 world, float seconds) {
			mouseScreen = Camera.main.WorldToScreenPoint(world);
			mouseHeld = true;
			Wait(seconds);
			mouseHeld = false;
			frame();
		}

		internal static void logSound(string name) { Sounds.Add(name); }

		// Starts a new log of sounds and URLs.
		public static void TakeLog() {
			Sounds.Clear();
			Urls.Clear();
		}

		internal static Camera mainCamera() {
			if (cachedCamera == null || !cachedCamera.gameObject.live) {
				cachedCamera = null;
				foreach (GameObject go in objects) {
					// Unlike Unity's Camera.main, this search does not skip a disabled Camera
					// component. The result is cached until its object stops being live.
					if (go.live && go.tag == "MainCamera" && go.GetComponent<Camera>() != null) {
						cachedCamera = go.GetComponent<Camera>();
						break;
					}
				}
			}
			return cachedCamera;
		}

		// Everything back to an empty world, for tests.
		public static void Reset() {
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
			}
			objects.Clear();
			scenes.Clear();
			resources.Clear();
			coroutines.Clear();
			destroys.Clear();
			scheduled.Clear();
			visible.Clear();
			Physics2D.contacts.Clear();
			keysDown.Clear();
			mouseHeld = false;
			mouseTarget = null;
			requestedScene = null;
			cachedCamera = null;
			SceneName = null;
			Sounds.Clear();
			Urls.Clear();
			Logs.Clear();
			Errors.Clear();
			QuitRequested = false;
			fixedTime = 0f;
			Time.reset();
			PlayerPrefs.unload();
		}

		// ---- the frame ----

		static void frame() {
			// realtimeSinceStartup also grows by the fixed FrameTime each frame, not by wall-clock
			// time as in Unity, and Time.timeScale does not scale it.
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			runStarts();
			fixedTime += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 0.0001f) {
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				sendAll("FixedUpdate");
				Physics2D.step();
			}
			Time.deltaTime = frameDelta;
			// Mouse messages go straight to the object given to Click, with no raycast, so it
			// needs no collider. In Unity they reach only a collider under the pointer.
			// OnMouseEnter arrives in the same frame as OnMouseDown, and OnMouseExit arrives right
			// after OnMouseUpAsButton.
			if (mouseTarget != null && mouseTarget.live) {
				if (!mouseRelease) {
					sendMessage(mouseTarget, "OnMouseEnter", null);
					sendMessage(mouseTarget, "OnMouseDown", null);
				} else {
					sendMessage(mouseTarget, "OnMouseUp", null);
					sendMessage(mouseTarget, "OnMouseUpAsButton", null);
					sendMessage(mouseTarget, "OnMouseExit", null);
				}
			}
			sendAll("Update");
			runCoroutines();
			sendAll("LateUpdate");
			checkVisibility();
			runScheduled();
			runDestroys();
			if (requestedScene != null) {
				LoadScene(requestedScene);
			}
		}

		static IEnumerable<MonoBehaviour> behaviours() {
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects) {
				if (go.live) {
					foreach (Component c in go.components) {
						MonoBehaviour m = c as MonoBehaviour;
						if (m != null && !m.destroyed && m.enabledValue && m.awoken) {
							all.Add(m);
						}
					}
				}
			}
			return all;
		}

		static void runStarts() {
			foreach (MonoBehaviour m in behaviours()) {
				if (!m.started && m.gameObject.live && m.enabledValue) {
					m.started = true;
					object r = invoke(m, "Start", null);
					if (r is IEnumerator) {
						startCoroutine(m, (IEnumerator)r);
					}
				}
			}
		}

		static void sendAll(string message) {
			foreach (MonoBehaviour m in behaviours()) {
				if (m.started && !m.destroyed && m.enabledValue && m.gameObject.live) {
					invoke(m, message, null);
				}
			}
		}

		static void runScheduled() {
			foreach (Scheduled s in scheduled.ToArray()) {
				if (s.animator == null || s.animator.destroyed) {
					scheduled.Remove(s);
				} else if (s.time <= Time.time + 0.0001f && s.animator.gameObject.live) {
					scheduled.Remove(s);
					sendMessage(s.animator.gameObject, s.method, null);
				}
			}
		}

		// OnBecameInvisible / OnBecameVisible when a renderer's object leaves or enters the view.
		static void checkVisibility() {
			// Visibility is judged only from each object's pivot against the main camera's screen
			// rectangle widened by 0.3 world units. Unity instead uses the renderer's bounds as
			// seen by any camera. A renderer met for the first time is only recorded and gets no
			// message.
			Camera cam = mainCamera();
			if (cam == null) {
				return;
			}
			Vector3 low = cam.ScreenToWorldPoint(Vector3.zero);
			Vector3 high = cam.ScreenToWorldPoint(new Vector3(screenWidth, screenHeight, 0));
			const float margin = 0.3f;
			foreach (GameObject go in objects.ToArray()) {
				Renderer r = go.live ? go.GetComponent<Renderer>() : null;
				if (r == null || !r.enabled) {
					continue;
				}
				Vector3 p = go.transform.position;
				bool now = p.x >= low.x - margin && p.x <= high.x + margin && p.y >= low.y - margin && p.y <= high.y + margin;
				bool before;
				if (visible.TryGetValue(r, out before) && before != now) {
					sendMessage(go, now ? "OnBecameVisible" : "OnBecameInvisible", null);
				}
				visible[r] = now;
			}
			foreach (Object r in visible.Keys.Where(k => k.destroyed).ToArray()) {
				visible.Remove(r);
			}
		}

		// ---- messages ----

		static MethodInfo findMethod(Type type, string name) {
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length <= 1) {
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		// Calls a message by name, public or not; exceptions are logged and the game goes on, as in Unity.
		internal static object invoke(MonoBehaviour target, string name, object value) {
			MethodInfo m = findMethod(target.GetType(), name);
			if (m == null) {
				return null;
			}
			ParameterInfo[] ps = m.GetParameters();
			try {
				return m.Invoke(target, ps.Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Exception inner = e.InnerException ?? e;
				error(target.GetType().Name + "." + name, inner);
				return null;
			}
		}

		static void error(string where, Exception e) {
			string text = where + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
			Errors.Add(text);
			Console.Error.WriteLine(text);
		}

		internal static void sendMessage(GameObject go, string name, object value) {
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && !m.destroyed && m.enabledValue) {
					object r = invoke(m, name, value);
					if (r is IEnumerator) {
						startCoroutine(m, (IEnumerator)r);
					}
				}
			}
		}

		// ---- life cycle ----

		internal static void register(GameObject go) { objects.Add(go); }

		static void awakeObject(GameObject go) {
			go.awoken = true;
			foreach (Component c in go.components.ToArray()) {
				awakeComponent(c);
			}
		}

		static void awakeComponent(Component c) {
			if (c.awoken || c.destroyed) {
				return;
			}
			c.awoken = true;
			c.OnEngineAwake();
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null) {
				invoke(m, "Awake", null);
			}
			if (!c.destroyed && c.gameObject.live) {
				enableComponent(c);
			}
		}

		static void awakeTree(GameObject go) {
			if (!go.live) {
				return;
			}
			if (!go.awoken) {
				awakeObject(go);
			} else {
				foreach (Component c in go.components.ToArray()) {
					if (!c.awoken) {
						awakeComponent(c);
					} else {
						enableComponent(c);
					}
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				awakeTree(child.gameObject);
			}
		}

		static void enableComponent(Component c) {
			Behaviour b = c as Behaviour;
			if (b != null && !b.enabledValue) {
				return;
			}
			if (c is MonoBehaviour) {
				invoke((MonoBehaviour)c, "OnEnable", null);
			}
		}

		static void disableTree(GameObject go) {
			if (!go.live) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.awoken && m.enabledValue) {
					invoke(m, "OnDisable", null);
				}
			}
			coroutines.RemoveAll(co => co.owner.gameObject == go);
			foreach (Transform child in go.transform.children.ToArray()) {
				disableTree(child.gameObject);
			}
		}

		internal static void setActive(GameObject go, bool value) {
			if (go.activeSelfValue == value) {
				return;
			}
			if (!value) {
				disableTree(go);
				go.activeSelfValue = false;
			} else {
				go.activeSelfValue = true;
				if (!building) {
					awakeTree(go);
				}
			}
		}

		internal static void setEnabled(Behaviour b, bool value) {
			if (b.enabledValue == value) {
				return;
			}
			b.enabledValue = value;
			if (!b.awoken || !b.gameObject.live) {
				return;
			}
			if (value) {
				enableComponent(b);
			} else if (b is MonoBehaviour) {
				invoke((MonoBehaviour)b, "OnDisable", null);
			}
		}

		internal static Component addComponent(GameObject go, Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (go.GetComponent(req.m_Type0) == null) {
					addComponent(go, req.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			if (!building && go.awoken && go.live) {
				awakeComponent(c);
			}
			return c;
		}

		// ---- destroying ----

		internal static void destroyLater(Object obj, float delay) {
			if (!ReferenceEquals(obj, null)) {
				destroys.Add(new Scheduled { target = obj, time = Time.time + delay });
			}
		}

		static void runDestroys() {
			foreach (Scheduled d in destroys.ToArray()) {
				if (d.time <= Time.time + 0.0001f) {
					destroys.Remove(d);
					destroyNow(d.target);
				}
			}
			objects.RemoveAll(o => o.destroyed);
		}

		static void destroyNow(Object obj) {
			if (obj.destroyed) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null) {
				if (go.transform.parent != null) {
					go.transform.parent.children.Remove(go.transform);
					go.transform.parentValue = null;
				}
				destroyTree(go);
			} else if (obj is Component) {
				Component c = (Component)obj;
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.awoken && m.enabledValue && m.gameObject.live) {
					invoke(m, "OnDisable", null);
					invoke(m, "OnDestroy", null);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				coroutines.RemoveAll(co => co.owner == c);
			} else {
				obj.destroyed = true;
			}
		}

		static void destroyTree(GameObject go) {
			foreach (Transform child in go.transform.children.ToArray()) {
				destroyTree(child.gameObject);
			}
			bool wasLive = go.live;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.awoken && wasLive) {
					if (m.enabledValue) {
						invoke(m, "OnDisable", null);
					}
					invoke(m, "OnDestroy", null);
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			coroutines.RemoveAll(co => co.owner.gameObject == go);
		}

		// ---- instantiating ----

		internal static Object instantiate(Object original, bool placed, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject;
			if (source == null && original is Component) {
				source = ((Component)original).gameObject;
			}
			if (source == null) {
				throw new ArgumentException("Instantiate: the object to copy is null");
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> made = new List<Component>();
			GameObject copy = cloneTree(source, null, map, made);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			if (placed) {
				copy.transform.localPosition = position;
				copy.transform.localRotation = rotation;
			}
			foreach (Component c in made) {
				repoint(c, map);
			}
			if (!building) {
				awakeTree(copy);
			}
			if (original is Component) {
				return map[original];
			}
			return copy;
		}

		static MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static GameObject cloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> made) {
			GameObject go = new GameObject(source.name);
			go.awoken = false;
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfValue = source.activeSelfValue;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent != null) {
				go.transform.parentValue = parent;
				parent.children.Add(go.transform);
			}
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) {
					continue;
				}
				// Every field is copied shallowly, private and non-serialized ones included.
				// Unity's Instantiate copies only serialized fields and leaves the rest at their
				// defaults. repoint then remaps references that point inside the copied hierarchy.
				Component copy = (Component)memberwiseClone.Invoke(c, null);
				copy.gameObject = go;
				copy.awoken = false;
				if (copy is MonoBehaviour) {
					((MonoBehaviour)copy).started = false;
				}
				go.components.Add(copy);
				map[c] = copy;
				made.Add(copy);
			}
			foreach (Transform child in source.transform.children) {
				cloneTree(child.gameObject, go.transform, map, made);
			}
			return go;
		}

		// Re-points references into the copied hierarchy; arrays and lists are copied.
		static void repoint(Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					if (v is Object) {
						Object mapped;
						if (map.TryGetValue((Object)v, out mapped)) {
							f.SetValue(c, mapped);
						}
					} else if (v is Array) {
						Array copy = (Array)((Array)v).Clone();
						for (int i = 0; i < copy.Length; i++) {
							Object item = copy.GetValue(i) as Object;
							Object mapped;
							if (!ReferenceEquals(item, null) && map.TryGetValue(item, out mapped)) {
								copy.SetValue(mapped, i);
							}
						}
						f.SetValue(c, copy);
					} else if (v is IList && v.GetType().IsGenericType) {
						IList copy = (IList)Activator.CreateInstance(v.GetType(), v);
						for (int i = 0; i < copy.Count; i++) {
							Object item = copy[i] as Object;
							Object mapped;
							if (!ReferenceEquals(item, null) && map.TryGetValue(item, out mapped)) {
								copy[i] = mapped;
							}
						}
						f.SetValue(c, copy);
					}
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine();
			co.owner = owner;
			if (routine == null) {
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			advance(co);
			if (!co.done) {
				coroutines.Add(co);
			}
			return co;
		}

		internal static void stopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.owner == owner) {
					co.done = true;
					coroutines.Remove(co);
				}
			}
		}

		static void runCoroutines() {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) {
					continue;
				}
				if (co.owner.destroyed || !co.owner.gameObject.live) {
					co.done = true;
					coroutines.Remove(co);
					continue;
				}
				bool ready;
				if (co.waitFor is WaitForSeconds) {
					ready = Time.time >= co.resumeAt - 0.0001f;
				} else if (co.waitFor is Coroutine) {
					ready = ((Coroutine)co.waitFor).done;
				} else {
					// Any other yielded value, null included, resumes at the next frame's
					// coroutine pass after Update, where Unity gives its other yield instructions
					// their own timing.
					ready = true;
				}
				if (ready) {
					advance(co);
					if (co.done) {
						coroutines.Remove(co);
					}
				}
			}
		}

		static void advance(Coroutine co) {
			while (co.stack.Count > 0) {
				IEnumerator top = co.stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					error(co.owner.GetType().Name + " coroutine", e);
					co.stack.Clear();
					break;
				}
				if (!moved) {
					co.stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator) {
					co.stack.Push((IEnumerator)current);
					continue;
				}
				if (current is Coroutine && ((Coroutine)current).done) {
					continue;
				}
				if (current is WaitForSeconds) {
					co.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
				}
				co.waitFor = current;
				return;
			}
			co.done = true;
		}
	}
}
