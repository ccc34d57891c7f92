using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Window animations that callers run with StartCoroutine. They step the clip themselves, by real
/// time when not using the time scale, so windows open and close while the game is paused.
/// </summary>
public static class AnimationExtensions {

	// Plays the named clip forward, then calls onComplete.
	public static IEnumerator Play(this Animation a, string clip, bool useTimeScale, Action onComplete = null) {
		return run(a, a[clip], true, useTimeScale, onComplete);
	}

	// Plays the clip backwards by real time, then calls onComplete.
	public static IEnumerator ReverseNonTimeScale(this Animation a, AnimationClip clip, Action onComplete) {
		return run(a, clip != null ? a[clip.name] : null, false, false, onComplete);
	}

	private static IEnumerator run(Animation a, AnimationState state, bool forward, bool useTimeScale, Action onComplete) {
		if(state != null) {
			a.Play(state.name);
			// Speed 0: the time is stepped here, not by the engine.
			state.speed = 0f;
			float t = 0f;
			float last = Time.realtimeSinceStartup;
			while(true) {
				state.time = forward ? t : state.length - t;
				a.Sample();
				if(t >= state.length) {
					break;
				}
				yield return null;
				// The animated object was destroyed meanwhile.
				if(a == null) {
					yield break;
				}
				float now = Time.realtimeSinceStartup;
				t = Mathf.Min(t + (useTimeScale ? Time.deltaTime : now - last), state.length);
				last = now;
			}
			state.speed = 1f;
			a.Stop(state.name);
		}
		if(onComplete != null) {
			onComplete();
		}
	}
}
