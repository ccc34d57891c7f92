// Stand-in for the Unity engine: renderers, text, assets (font, material, sprite, clips), audio,
// particle systems and legacy animation, as data with Unity's meaning and no drawing or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Material : Object { }

	public class Font : Object {
		public Material material;
	}

	public class Sprite : Object { }

	public class AudioClip : Object {
		public float length;
	}

	public class Renderer : Component {
		// Sorting layer names in the order they were first used; a layer's id is its index.
		static readonly List<string> sortingLayers = new List<string> { "Default" };

		public bool enabled = true;
		public int sortingOrder;
		public Material sharedMaterial;
		public bool castShadows = true;
		public bool receiveShadows = true;
		string layerName = "Default";

		public string sortingLayerName {
			get { return layerName; }
			set {
				layerName = value ?? "Default";
				if (!sortingLayers.Contains(layerName)) {
					sortingLayers.Add(layerName);
				}
			}
		}

		public int sortingLayerID {
			get { return sortingLayers.IndexOf(layerName); }
			set { layerName = value >= 0 && value < sortingLayers.Count ? sortingLayers[value] : "Default"; }
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer { }

	public class LineRenderer : Renderer {
		public void SetColors(Color start, Color end) { }
		public void SetWidth(float start, float end) { }
		public void SetPosition(int index, Vector3 position) { }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextAlignment { Left, Center, Right }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component {
		public string text = "";
		public Font font;
		public Color color = Color.white;
		public float characterSize = 1f;
		public int fontSize;
		public FontStyle fontStyle = FontStyle.Normal;
		public TextAlignment alignment = TextAlignment.Left;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public bool richText = true;
		public float tabSize = 4f;
		public float lineSpacing = 1f;
		public float offsetZ;
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;
		float playStart;

		// Sound runs in real time: a clip that doesn't loop ends after its length.
		public bool isPlaying {
			get {
				if (!playing || clip == null) {
					return false;
				}
				if (loop) {
					return true;
				}
				float p = Math.Abs(pitch) > 0.01f ? Math.Abs(pitch) : 0.01f;
				return Time.realtimeSinceStartup - playStart < clip.length / p;
			}
		}

		public void Play() {
			if (clip == null) {
				return;
			}
			playing = true;
			playStart = Time.realtimeSinceStartup;
		}

		public void Stop() { playing = false; }

		protected internal override void OnEngineAwake() {
			if (playOnAwake && clip != null && enabled) {
				Play();
			}
		}

		// Unity plays the clip on a temporary object; here it is only logged for the host.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			Engine.logSound(clip.name);
		}
	}

	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component {
		public float emissionRate = 10f;
		public float startLifetime = 5f;
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		bool playing;
		float playStart;
		float stopTime = float.NegativeInfinity;

		// Scaled time: a system that doesn't loop stops emitting after duration.
		public bool isPlaying {
			get { return playing && (loop || Time.time - playStart < duration); }
		}

		// Emitting, or its last particles (startLifetime) are not yet gone.
		// With its children, as Unity's default.
		public bool IsAlive() {
			foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) {
				if (ps.aliveSelf()) {
					return true;
				}
			}
			return false;
		}

		bool aliveSelf() {
			if (isPlaying) {
				return true;
			}
			float end = playing ? playStart + duration : stopTime;
			return Time.time - end < startLifetime;
		}

		public void Play() {
			foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) {
				ps.playSelf();
			}
		}

		void playSelf() {
			if (isPlaying) {
				return;
			}
			playing = true;
			playStart = Time.time;
		}

		public void Stop() {
			foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) {
				ps.stopSelf();
			}
		}

		void stopSelf() {
			if (!playing) {
				return;
			}
			stopTime = isPlaying ? Time.time : playStart + duration;
			playing = false;
		}

		protected internal override void OnEngineAwake() {
			if (playOnAwake) {
				playSelf();
			}
		}
	}

	public class AnimationClip : Object {
		// Set by Engine.Clip: poses the animated object at a time in seconds.
		internal Action<GameObject, float> sampler;

		public float length { get; internal set; }
	}

	// A view of one state of an Animation: the numbers live in the Animation's arrays, so copies
	// made by Instantiate don't share them.
	public class AnimationState {
		readonly Animation anim;
		readonly int index;

		internal AnimationState(Animation anim, int index) {
			this.anim = anim;
			this.index = index;
		}

		public string name { get { return anim.names[index]; } }
		public float length { get { return anim.clips[index].length; } }
		public float time { get { return anim.times[index]; } set { anim.times[index] = value; } }
		// Set by the game's AnimationExtensions; nothing here advances the time by itself.
		public float speed { set { } }
	}

	// Play only chooses the state that Sample poses; nothing advances its time by itself (the
	// game's AnimationExtensions step the time and call Sample).
	public class Animation : Behaviour {
		public AnimationClip clip;
		// One entry per state, in parallel arrays.
		internal string[] names = new string[0];
		internal AnimationClip[] clips = new AnimationClip[0];
		internal float[] times = new float[0];
		int lastPlayed = -1;

		public void AddClip(AnimationClip newClip, string newName) {
			int i = Array.IndexOf(names, newName);
			if (i < 0) {
				i = names.Length;
				Array.Resize(ref names, i + 1);
				Array.Resize(ref clips, i + 1);
				Array.Resize(ref times, i + 1);
				names[i] = newName;
			}
			clips[i] = newClip;
		}

		public AnimationState this[string name] {
			get {
				int i = Array.IndexOf(names, name);
				return i < 0 ? null : new AnimationState(this, i);
			}
		}

		public void Play(string name) {
			lastPlayed = Array.IndexOf(names, name);
		}

		// Rewinds the state.
		public void Stop(string name) {
			int i = Array.IndexOf(names, name);
			if (i >= 0) {
				times[i] = 0f;
			}
		}

		// Poses the object as the last played state at its time.
		public void Sample() {
			if (lastPlayed >= 0 && clips[lastPlayed].sampler != null) {
				clips[lastPlayed].sampler(gameObject, Mathf.Clamp(times[lastPlayed], 0f, clips[lastPlayed].length));
			}
		}
	}
}
