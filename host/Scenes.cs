using System;
using UnityEngine;

/// <summary>
/// Builds each scene's objects in code, as the engine's player would load them from the scene
/// files. Each scene has its own file; the helpers here are shared by all of them.
/// </summary>
public static partial class Scenes {

	public const float WindowOpenTime = 0.3f;

	public static void RegisterAll() {
		Engine.SetScreen(480, 800);
		Font korean = new Font();
		korean.name = "KoreanFont";
		korean.material = new Material();
		korean.material.name = "KoreanFontMaterial";
		Engine.RegisterResource("KoreanFont", korean);
		Engine.RegisterScene("MainMenu", buildMainMenu);
		Engine.RegisterScene("StartMenu", buildStartMenu);
		Engine.RegisterScene("Market", buildMarket);
		Engine.RegisterScene("Game", buildGame);
	}

	// The orthographic camera every scene has: 10 units high, centred on the origin.
	static Camera mainCamera() {
		GameObject go = obj("Main Camera", null, 0, 0, -10);
		go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera>();
		cam.orthographicSize = 5;
		return cam;
	}

	// An empty object at a local position under parent (or at the root).
	static GameObject obj(string name, GameObject parent, float x, float y, float z = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A text object: TextMesh (with its MeshRenderer) and TextScript.
	static GameObject text(string name, GameObject parent, float x, float y, bool shadow = false) {
		GameObject go = obj(name, parent, x, y);
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.characterSize = 0.1f;
		Font font = new Font();
		font.name = "MainFont";
		mesh.font = font;
		go.GetComponent<MeshRenderer>().sharedMaterial = new Material();
		TextScript script = go.AddComponent<TextScript>();
		script.hasShadow = shadow;
		return go;
	}

	// A clickable sprite: SpriteRenderer, a circle collider and the button script T.
	static T button<T>(string name, GameObject parent, float x, float y, float radius = 0.3f) where T : Component {
		GameObject go = obj(name, parent, x, y);
		go.AddComponent<SpriteRenderer>().sprite = sprite(name);
		go.AddComponent<CircleCollider2D>().radius = radius;
		return go.AddComponent<T>();
	}

	// Blank placeholder art and sound.
	static Sprite sprite(string name) {
		Sprite s = new Sprite();
		s.name = name;
		return s;
	}

	static AudioClip sound(string name) {
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	// A close button two levels under the window root.
	static CloseWindowButton closeButton(GameObject panel, string name, float x, float y) {
		CloseWindowButton close = button<CloseWindowButton>(name, panel, x, y);
		close.windowSound = sound("Window");
		close.clickSound = sound("Click");
		return close;
	}

	// A menu's entry clip: slides it in with a sound, then sends the given methods as it ends.
	static void slideIn(GameObject root, params string[] atEnd) {
		Animator slide = root.AddComponent<Animator>();
		Engine.AnimatorEvent(slide, "", "playSlideSound", 0.1f);
		foreach (string method in atEnd) {
			Engine.AnimatorEvent(slide, "", method, 0.5f);
		}
	}

	// An object carrying the screen overlay fade.
	static FadeScript fade(string name) {
		return obj(name, null, 0, 0, -5).AddComponent<FadeScript>();
	}

	// A window prefab: root with the "OpenWindow" clip (grows the root's y scale from 0 to 1) and
	// its panel as child 0, under which the callers find texts and buttons by name.
	static GameObject window(string prefabName, out GameObject panel) {
		GameObject root = Engine.Prefab(prefabName);
		Animation anim = root.AddComponent<Animation>();
		AnimationClip clip = Engine.Clip("OpenWindow", WindowOpenTime, (go, t) => {
			Vector3 s = go.transform.localScale;
			s.y = Mathf.Clamp01(t / WindowOpenTime);
			go.transform.localScale = s;
		});
		anim.AddClip(clip, "OpenWindow");
		anim.clip = clip;
		panel = obj("Panel", root, 0, 0);
		panel.AddComponent<SpriteRenderer>().sprite = sprite(prefabName);
		return root;
	}
}
