using UnityEngine;

/// <summary>
/// The screen overlay colour. StartFade moves it to a target over seconds of real time, so fades
/// also run while the game is paused; doingFade stays true until the target is reached.
/// </summary>
public class FadeScript : MonoBehaviour {

	public Color overlayColor = new Color(0f, 0f, 0f, 0f);
	public bool doingFade;

	private Color startColor, targetColor;
	private float startTime, fadeSeconds;

	public void SetScreenOverlayColor(Color color) {
		overlayColor = color;
	}

	// With 0 seconds the target is set at once.
	public void StartFade(Color target, float seconds) {
		startColor = overlayColor;
		targetColor = target;
		startTime = Time.realtimeSinceStartup;
		fadeSeconds = seconds;
		doingFade = true;
		if(seconds <= 0f) {
			endFade();
		}
	}

	void Update() {
		if(doingFade) {
			float t = (Time.realtimeSinceStartup - startTime) / fadeSeconds;
			if(t >= 1f) {
				endFade();
			} else {
				overlayColor = Color.Lerp(startColor, targetColor, t);
			}
		}
	}

	private void endFade() {
		overlayColor = targetColor;
		doingFade = false;
	}
}
