// Stand-in for the Unity engine (its 4.x scripting API), plain but working: time, input, the GUI's
// screen text, levels, resources, sound and animation records, and the frame that a host runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		public static float fixedDeltaTime = Engine.step;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { A, D, R, S, W, Tab, Escape }

	/// <summary>Keys by the engine's names ("w", "left ctrl", "escape"); the mouse buttons are "mouse0" and "mouse1".</summary>
	public static class Input {
		internal static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> down = new HashSet<string>();

		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(key.ToString().ToLower()); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLower()); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("mouse" + button); }

		public static float GetAxis(string axisName) {
			return axisName == "Mouse X" ? Engine.mouseX : axisName == "Mouse Y" ? Engine.mouseY : 0;
		}
	}

	public class GUISkin : Object {
	}

	public class Texture2D : Object {
		public Texture2D(int width, int height) {
		}
	}

	/// <summary>Box, Label and Button add their text to the frame's screen text; a button is true in the frame it is clicked.</summary>
	public static class GUI {
		public static GUISkin skin;
		public static Color backgroundColor;

		static void Show(string text) {
			if (text != "") Engine.screen.Add(text);
		}

		public static void Box(Rect position, string text) { Show(text); }
		public static void Label(Rect position, string text) { Show(text); }

		public static bool Button(Rect position, string text) {
			Show(text);
			return text == Engine.clicked;
		}

		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static void DrawTexture(Rect position, Texture2D image) { }
	}

	public static class Screen {
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static bool lockCursor;
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		/// <summary>The level is swapped at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Engine.levels, name)); }
		public static void Quit() { Engine.quit = true; }
	}

	public static class Resources {
		/// <summary>The file with this path, whatever its ending, under Resources beside the program; sounds only.</summary>
		public static Object Load(string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			bool found = Directory.Exists(folder) && Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length > 0;
			return found ? new AudioClip { name = path } : null;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine(message); }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip lastPlayed;

		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
	}

	public class Animation : Behaviour {
		public string playing;

		public void CrossFade(string animation) { playing = animation; }
	}

	public class TrailRenderer : Component {
		public float startWidth = 1;
	}

	public class GUITexture : Behaviour {
	}

	/// <summary>
	/// The host's side of the stand-in: the scene, the levels' builder, the player's input, and the
	/// frame of 0.02 s that the host runs.
	/// </summary>
	public static class Engine {
		public const float step = 0.02f;
		public static readonly List<GameObject> scene = new List<GameObject>();
		public static List<string> screen = new List<string>();
		public static string[] levels = new string[0];
		public static Action<int> build;
		public static bool quit;
		public static float mouseX;
		public static float mouseY;
		internal static string clicked;
		internal static int? pendingLevel;
		internal static readonly List<(GameObject go, float time)> destroys = new List<(GameObject, float)>();
		internal static readonly List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static HashSet<string> before = new HashSet<string>();

		/// <summary>Holds these keys from the next frame on, each going down in that frame; the mouse stops.</summary>
		public static void Hold(params string[] keys) {
			Input.held = new HashSet<string>(keys);
			before.Clear();
			mouseX = mouseY = 0;
		}

		/// <summary>Clicks the button with this label in the next frame.</summary>
		public static void Click(string label) { clicked = label; }

		/// <summary>Keeps the object and its children out of the scene, to be instantiated.</summary>
		public static GameObject Prefab(GameObject go) {
			go.Leave(false);
			return go;
		}

		/// <summary>Destroys every object in the scene and builds the level again with the registered builder.</summary>
		public static void Load(int level) {
			pendingLevel = null;
			foreach (GameObject go in scene.ToArray()) go.Leave(true);
			destroys.Clear();
			invokes.Clear();
			Application.loadedLevel = level;
			build(level);
		}

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds / step) && !quit; i++) Frame();
		}

		public static void Frame() {
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.down = new HashSet<string>(Input.held.Except(before));
			before = new HashSet<string>(Input.held);
			List<MonoBehaviour> scripts = scene.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour script in scripts) {
				if (script && script.enabled && !script.started) {
					script.started = true;
					script.Send("Start");
				}
			}
			if (Time.timeScale > 0) {
				Send(scripts, "FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Send(scripts, "Update");
			foreach (var call in invokes.Where(call => call.time <= Time.time).ToList()) {
				invokes.Remove(call);
				if (call.script) call.script.Send(call.method);
			}
			screen = new List<string>();
			Send(scripts, "OnGUI");
			clicked = null;
			foreach (var due in destroys.Where(due => due.time <= Time.time).ToList()) {
				destroys.Remove(due);
				due.go.transform.parent = null;
				due.go.Leave(true);
			}
			if (pendingLevel is int level) Load(level);
		}

		static void Send(List<MonoBehaviour> scripts, string message) {
			foreach (MonoBehaviour script in scripts) {
				if (script && script.enabled && script.started) script.Send(message);
			}
		}
	}
}
