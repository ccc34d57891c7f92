// Stand-in for the Unity engine: time, input, screen and camera, application, saved preferences,
// resources, the log and the Animator, with Unity's meaning for the members the scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		/// <summary>
		/// This is read-only here, and reset always makes it the host's frame time, unlike Unity,
		/// where scripts may set it.
		/// </summary>
		public static float fixedDeltaTime { get; private set; }
		public static float timeScale { get; set; }

		static Time() { reset(); }

		internal static void reset() {
			time = deltaTime = realtimeSinceStartup = 0f;
			fixedDeltaTime = Engine.FrameTime;
			timeScale = 1f;
		}
	}

	public enum KeyCode {
		Escape = 27
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		/// <summary>
		/// Only the left button (0) is ever held in this stub; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
		public static Vector3 mousePosition { get { return Engine.mouseScreen; } }
	}

	public static class Screen {
		public static int width { get { return Engine.screenWidth; } }
		public static int height { get { return Engine.screenHeight; } }
	}

	// An orthographic camera looking down the z axis.
	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		public static Camera main { get { return Engine.mainCamera(); } }

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			float h = orthographicSize * 2f;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * h * aspect, c.y + (p.y / Screen.height - 0.5f) * h, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			float h = orthographicSize * 2f;
			return new Vector3(((p.x - c.x) / (h * aspect) + 0.5f) * Screen.width, ((p.y - c.y) / h + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	public static class Application {
		public static string persistentDataPath { get { return Engine.DataPath; } }

		// The scene is replaced at the end of the frame.
		public static void LoadLevel(string name) { Engine.requestScene(name); }

		/// <summary>
		/// This only records the request and nothing closes, unlike a built Unity player, which
		/// exits.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }

		/// <summary>
		/// The address is only recorded here, not opened in a browser as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Engine.Urls.Add(url); }
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.Logs.Add(message == null ? "Null" : message.ToString());
			// Only the last 200 messages are kept, so the 201st removes the oldest; Unity's
			// console keeps them all.
			if (Engine.Logs.Count > 200) {
				Engine.Logs.RemoveAt(0);
			}
		}
	}

	public static class Resources {
		public static Object Load(string path) {
			Object found;
			return Engine.resources.TryGetValue(path, out found) ? found : null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	// Typed keys kept in a file under Application.persistentDataPath, written by Save().
	public static class PlayerPrefs {
		static Dictionary<string, string> values;

		internal static void unload() { values = null; }

		static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> data {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) {
								values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
							}
						}
					}
				}
				return values;
			}
		}

		public static void SetInt(string key, int value) { data[key] = "i" + value.ToString(CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { data[key] = "s" + value; }

		static string get(string key, char type) {
			string v;
			return data.TryGetValue(key, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
		}

		public static int GetInt(string key, int defaultValue = 0) {
			string v = get(key, 'i');
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "") {
			string v = get(key, 's');
			return v == null ? defaultValue : v;
		}

		public static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in data) {
				lines.Add(kv.Key + "\t" + kv.Value.Replace("\n", "\\n"));
			}
			File.WriteAllLines(file, lines);
		}
	}

	// Triggers run the methods the host attached to them (Engine.AnimatorEvent), like animation
	// events; nothing is drawn.
	public class Animator : Behaviour {
		internal List<Engine.AnimatorEventInfo> events;

		public void SetTrigger(string name) {
			Engine.fireTrigger(this, name);
		}

		protected internal override void OnEngineAwake() { Engine.fireTrigger(this, ""); }
	}
}
