/*
 * Runs the game headless from text. It picks the data folder from TD_DATA or local application
 * data, registers the scenes and loads the title screen. It then reads one command per line,
 * echoes it and prints what run returns. A bad argument prints as an error line and the loop goes
 * on. The loop ends at end of input, at "quit" or when the game requests quit, and PlayerPrefs is
 * saved last.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using GoogleMobileAds.Common;
using UnityEngine;

/// <summary>
/// The player: loads the title screen, then runs the commands read from stdin, one a line.
/// </summary>
public static class Program {

	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	public static void Main() {
		string data = Environment.GetEnvironmentVariable("TD_DATA");
		if (string.IsNullOrEmpty(data)) {
			data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "tower-defence");
		}
		// CreateDirectory does nothing if the folder already exists.
		Directory.CreateDirectory(data);
		Engine.DataPath = data;
		Scenes.RegisterAll();
		Engine.LoadScene("MainMenu");
		Engine.Step();
		string line;
		// QuitRequested is checked before each read, so a click that quits ends the loop without
		// reading more input.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			// Blank lines and lines starting with # are skipped without an echo.
			if (line == "" || line.StartsWith("#")) {
				continue;
			}
			Console.WriteLine("> " + line);
			if (line == "quit") {
				break;
			}
			try {
				// Write, not WriteLine: run returns either "" or text already ending in a newline.
				Console.Write(run(line));
			} catch (Exception e) {
				// A bad argument; script faults are logged by the engine.
				Console.WriteLine("error: " + e.Message);
			}
		}
		// Only a quit requested by the game prints this line; typing "quit" does not.
		if (Engine.QuitRequested) {
			Console.WriteLine("application quit (interstitials shown " + DummyClient.interstitialsShown + ")");
		}
		PlayerPrefs.Save();
	}

	static string run(string line) {
		// The line is non-empty after trimming, so w[0] exists; rest keeps everything after the
		// command word, spaces included.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(w[0].Length).Trim();
		switch (w[0]) {
		case "show":
			return Show();
		case "click":
			GameObject go = Engine.FindActive(rest);
			if (go == null) {
				return "no active object " + rest + "\n";
			}
			Engine.Click(go);
			return "";
		case "key":
			if (rest != "escape") {
				return "unknown key " + rest + "\n";
			}
			Engine.PressKey(KeyCode.Escape);
			return "";
		case "hold":
			// float.Parse with the invariant culture reads "1.5" on any locale; a bad number
			// throws and Main prints it as "error: ...".
			if (w.Length != 4) {
				return "usage: hold X Y SECONDS\n";
			}
			Engine.Hold(new Vector3(float.Parse(w[1], inv), float.Parse(w[2], inv), 0), float.Parse(w[3], inv));
			return "";
		case "wait":
			Engine.Wait(float.Parse(rest, inv));
			return "";
		}
		// An unknown command word gets the usage line.
		return "commands: show, click NAME, key escape, hold X Y SECONDS, wait SECONDS, quit\n";
	}

	// What the screen shows, as text.
	public static string Show() {
		StringBuilder s = new StringBuilder();
		s.Append("scene " + Engine.SceneName + "\n");
		// Per-object state and disabled paths are gathered apart, so all texts print first, then
		// state, then one disabled line.
		StringBuilder state = new StringBuilder();
		StringBuilder disabled = new StringBuilder();
		foreach (GameObject go in Engine.SceneObjects) {
			string path = Engine.PathOf(go);
			TextMesh mesh = go.GetComponent<TextMesh>();
			Transform parent = go.transform.parent;
			// A "shadow" child of a TextScript is skipped so its copy of the parent's text is not
			// printed twice.
			bool shadow = go.name == "shadow" && parent != null && parent.GetComponent<TextScript>() != null;
			if (mesh != null && !shadow && !string.IsNullOrEmpty(mesh.text)) {
				// Newlines become \n so each text stays on one output line.
				s.Append("  " + path + ": \"" + mesh.text.Replace("\n", "\\n") + "\"\n");
			}
			GUIText gui = go.GetComponent<GUIText>();
			if (gui != null && !string.IsNullOrEmpty(gui.text)) {
				s.Append("  " + path + ": \"" + gui.text + "\"\n");
			}
			BaseButton b = go.GetComponent<BaseButton>();
			RadialButton r = go.GetComponent<RadialButton>();
			if ((b != null && !b.isEnabled) || (r != null && !r.isEnabled)) {
				disabled.Append(" " + path);
			}
			BaseEnemy enemy = go.GetComponent<BaseEnemy>();
			if (enemy != null) {
				Vector3 p = go.transform.position;
				state.Append(string.Format(inv, "enemy {0} at ({1:0.00}, {2:0.00}) health {3:0.#}/{4:0.#}\n", path, p.x, p.y, enemy.health, enemy.maxHealth));
			}
			TowerHurt tower = go.GetComponent<TowerHurt>();
			if (tower != null) {
				state.Append(string.Format(inv, "tower health {0:0.#}/{1:0.#}\n", tower.health, tower.maxHealth));
			}
			if (go.GetComponent<GameMaster>() != null) {
				state.Append("match money " + GameMaster.gameMoney + "\n");
			}
			FadeScript fade = go.GetComponent<FadeScript>();
			if (fade != null) {
				state.Append(string.Format(inv, "fade {0}: alpha {1:0.00}{2}\n", path, fade.overlayColor.a, fade.doingFade ? ", fading" : ""));
			}
			LanguageButton lang = go.GetComponent<LanguageButton>();
			if (lang != null) {
				state.Append("language icon " + lang.iconDrawing.GetComponent<SpriteRenderer>().sprite.name + (lang.languagesOpen ? ", picker open" : "") + "\n");
			}
			MusicButton music = go.GetComponent<MusicButton>();
			if (music != null) {
				state.Append("music cross " + (music.crossSprite.activeSelf ? "shown" : "hidden") + "\n");
			}
		}
		s.Append(state);
		if (disabled.Length > 0) {
			s.Append("disabled:" + disabled + "\n");
		}
		// GameData's saved money, unlike the match money printed per GameMaster above.
		s.Append("money " + GameData.gameMoney + "\n");
		s.Append(string.Format(inv, "paused {0}, timeScale {1:0.##}\n", GameMaster.pausedGame ? "yes" : "no", Time.timeScale));
		s.Append("banner " + DummyClient.bannerState() + ", interstitials shown " + DummyClient.interstitialsShown + "\n");
		BackgroundMusic bg = BackgroundMusic.Instance;
		// The music line is left out when no BackgroundMusic instance exists.
		AudioSource source = bg != null ? bg.GetComponent<AudioSource>() : null;
		if (source != null) {
			s.Append(string.Format(inv, "music {0}, volume {1:0.00}\n", source.isPlaying ? "playing" : "stopped", source.volume));
		}
		if (Engine.Sounds.Count > 0) {
			s.Append("sounds " + string.Join(", ", Engine.Sounds) + "\n");
		}
		if (Engine.Urls.Count > 0) {
			s.Append("urls " + string.Join(", ", Engine.Urls) + "\n");
		}
		// Called after the sound and URL lists are printed.
		Engine.TakeLog();
		return s.ToString();
	}
}
