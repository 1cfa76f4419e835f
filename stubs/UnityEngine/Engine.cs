// Stand-in for UnityEngine's player services (Time, Screen, Application, PlayerPrefs, Resources, Debug,
// QualitySettings) and, in Host, the part the engine's player plays: the frame loop, the screen, the platform
// and the scenes, whose builders the host registers since no scene files exist.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public enum RuntimePlatform {
		WindowsEditor = 7,
		Android = 11,
		LinuxPlayer = 13
	}

	public sealed class SleepTimeout {
		public const int NeverSleep = -1;
	}

	/// Host side: what the engine's player does. Tests and example/ drive the game through it.
	public static partial class Host {
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);

		/// When true, an exception in a script's message or coroutine stops the frame (tests); else it is only logged.
		public static bool ThrowErrors = true;

		/// Seconds of game time a frame lasts.
		public static float FrameTime = 0.02f;

		/// Lines written by Debug.Log, OpenURL, LoadLevel and Quit, in order.
		public static readonly List<string> Log = new List<string>();

		/// Called with each line as it is logged.
		public static Action<string> OnLog;

		public static void RegisterScene(string name, Action builder) {
			builders[name] = builder;
			Application.Known(name);
		}

		internal static Action BuilderOf(string name) {
			return builders.TryGetValue(name, out Action b) ? b : null;
		}

		/// Loads a scene at once: destroys what is not kept and builds the new one.
		public static void LoadScene(string name) {
			Application.LoadNow(name);
		}

		/// Builds objects as a scene load would: Awake waits until the builder is done.
		public static void Build(Action builder) {
			Engine.Build(builder);
		}

		public static void Frame() {
			Engine.Frame();
		}

		public static void Run(int frames) {
			for (int i = 0; i < frames; i++) {
				Engine.Frame();
			}
		}

		/// Runs frames for that many seconds of game time.
		public static void RunSeconds(float seconds) {
			Run(Mathf.CeilToInt(seconds / FrameTime));
		}

		public static void SetScreen(int width, int height, float dpi) {
			Screen.width = width;
			Screen.height = height;
			Screen.dpi = dpi;
		}

		public static void SetPlatform(RuntimePlatform platform) {
			Application.platform = platform;
		}

		/// Where PlayerPrefs and the game's files are kept.
		public static void SetDataPath(string path) {
			Directory.CreateDirectory(path);
			Application.persistentDataPath = path;
			PlayerPrefs.Unload();
		}

		/// A new world: no objects, no scene builders, time at 0 and frames of 0.02 s, input and GUI cleared.
		public static void Reset() {
			FrameTime = 0.02f;
			Engine.ClearScene(true);
			builders.Clear();
			Time.ResetAll();
			Application.ResetAll();
			GUI.ResetAll();
			Input.ResetAll();
			ResetPhysicsAndMedia();
			Log.Clear();
		}

		internal static void Write(string line) {
			Log.Add(line);
			OnLog?.Invoke(line);
		}
	}

	public sealed class Time {
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get { return Host.FrameTime; } }
		public static float time { get; private set; }
		public static float timeScale = 1f;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance() {
			deltaTime = Host.FrameTime * timeScale;
			time += deltaTime;
			realtimeSinceStartup += Host.FrameTime;
			frameCount++;
		}

		internal static void ResetAll() {
			deltaTime = 0f;
			time = 0f;
			timeScale = 1f;
			realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}

	public sealed class Screen {
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 480;
		public static float dpi { get; internal set; } = 160f;
		public static int sleepTimeout;
	}

	public sealed class QualitySettings {
		public static int pixelLightCount = 1;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) {
		}
	}

	public class AsyncOperation : YieldInstruction {
		internal readonly string scene;
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }

		internal AsyncOperation(string scene) {
			this.scene = scene;
		}
	}

	public sealed class Application {
		static readonly List<string> levels = new List<string>();
		static string pendingLevel;
		static AsyncOperation loading;

		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "unity-stand-in");
		public static int targetFrameRate = -1;
		public static int loadedLevel { get; private set; } = -1;
		public static string loadedLevelName { get; private set; } = "";
		public static bool quitting { get; private set; }

		public static bool isLoadingLevel {
			get { return pendingLevel != null || loading != null; }
		}

		internal static int Known(string name) {
			int i = levels.FindIndex(l => string.Equals(l, name, StringComparison.OrdinalIgnoreCase));
			if (i < 0) {
				levels.Add(name);
				i = levels.Count - 1;
			}
			return i;
		}

		public static void LoadLevel(string name) {
			Host.Write("LoadLevel " + name);
			pendingLevel = name;
		}

		public static void LoadLevel(int index) {
			LoadLevel(levels[index]);
		}

		public static AsyncOperation LoadLevelAsync(string levelName) {
			Host.Write("LoadLevelAsync " + levelName);
			loading = new AsyncOperation(levelName);
			return loading;
		}

		public static void OpenURL(string url) {
			Host.Write("OpenURL " + url);
		}

		/// The player writes PlayerPrefs to disk as it quits.
		public static void Quit() {
			Host.Write("Quit");
			quitting = true;
			PlayerPrefs.Save();
		}

		internal static void EndFrame() {
			if (loading != null) {
				AsyncOperation op = loading;
				op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
				if (op.progress >= 0.9f && op.allowSceneActivation) {
					loading = null;
					LoadNow(op.scene);
					op.progress = 1f;
					op.isDone = true;
				}
			}
			if (pendingLevel != null) {
				string name = pendingLevel;
				pendingLevel = null;
				loading = null;
				LoadNow(name);
			}
		}

		internal static void LoadNow(string name) {
			Engine.ClearScene(false);
			int index = Known(name);
			loadedLevel = index;
			loadedLevelName = levels[index];
			Action builder = Host.BuilderOf(name);
			if (builder != null) {
				Engine.Build(builder);
			}
		}

		internal static void ResetAll() {
			pendingLevel = null;
			loading = null;
			quitting = false;
			loadedLevel = -1;
			loadedLevelName = "";
		}
	}

	/// Kept in a file under persistentDataPath: read at first use, written by Save and when the player quits.
	public sealed class PlayerPrefs {
		static Dictionary<string, string> values;

		static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) {
								values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
							}
						}
					}
				}
				return values;
			}
		}

		internal static void Unload() {
			values = null;
		}

		public static int GetInt(string key, int defaultValue) {
			return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue) {
			return Values.TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetString(string key, string value) {
			Values[key] = value;
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + Uri.EscapeDataString(kv.Value ?? "")));
		}
	}

	/// Loads what lies under Resources/ beside the program: images, skins and prefabs.
	public sealed class Resources {
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) {
			if (loaded.TryGetValue(path, out Object cached) && cached) {
				return cached;
			}
			string file = Path.Combine(Folder, path);
			Object asset = null;
			if (File.Exists(file + ".png")) {
				asset = Texture2D.FromFile(file + ".png");
			} else if (File.Exists(file + ".guiskin")) {
				asset = GUISkin.FromFile(file + ".guiskin");
			} else if (File.Exists(file + ".prefab")) {
				asset = LoadPrefab(file + ".prefab");
			}
			loaded[path] = asset;
			return asset;
		}

		/// A prefab file: the first line is the object's name, each further line a component's type name,
		/// optionally followed by "key=value" pairs for its public fields (e.g. `AudioSource loop=true`).
		static GameObject LoadPrefab(string file) {
			string[] lines = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray();
			GameObject go = new GameObject(lines[0], true);
			foreach (string line in lines.Skip(1)) {
				string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Type type = FindType(parts[0]);
				if (type == null) {
					Debug.Log("Prefab " + lines[0] + ": no type " + parts[0]);
					continue;
				}
				Component c = go.AddComponent(type);
				foreach (string pair in parts.Skip(1)) {
					string[] kv = pair.Split('=', 2);
					System.Reflection.FieldInfo f = type.GetField(kv[0]);
					f?.SetValue(c, Convert.ChangeType(kv[1], f.FieldType, CultureInfo.InvariantCulture));
				}
			}
			return go;
		}

		static Type FindType(string name) {
			try {
				System.Reflection.Assembly.Load("Scripts");
			} catch (IOException) {
			}
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name);
				if (t != null) {
					return t;
				}
			}
			return null;
		}
	}

	public sealed class Debug {
		public static void Log(object message) {
			Host.Write(message == null ? "Null" : message.ToString());
		}

		public static void LogException(Exception e) {
			Host.Write("Exception: " + e);
		}

		public static void DrawLine(Vector3 start, Vector3 end) {
		}
	}
}
