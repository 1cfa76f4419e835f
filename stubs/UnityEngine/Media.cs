// Stand-in for UnityEngine's sound, animation, rendering and web pieces (AudioSource, AudioClip, AudioListener,
// Animation, ParticleEmitter, Light, Camera, Renderer, Material, Mesh, Texture2D, Graphics, AndroidJavaObject, WWW)
// and the attributes the scripts carry. Nothing is heard or drawn: each piece keeps its state and records what was
// asked of it so a host or a test can read it. WWW makes real requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {

	public sealed class AudioClip : Object {
	}

	public sealed class AudioListener : Behaviour {
		public static bool pause;
	}

	/// Play runs until Stop or Pause (clip lengths are unknown); time counts game seconds while playing.
	public sealed class AudioSource : Behaviour {
		bool m_playing;
		float m_time;
		float m_startedAt;

		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public float panLevel = 1f;
		public float maxDistance = 500f;

		/// Host side: how many times Play or PlayDelayed was called.
		public int plays;

		public bool isPlaying {
			get { return m_playing; }
		}

		public float time {
			get { return m_playing && Time.time > m_startedAt ? m_time + (Time.time - m_startedAt) : m_time; }
			set {
				m_time = value;
				if (m_playing && Time.time > m_startedAt) {
					m_startedAt = Time.time;
				}
			}
		}

		public void Play() {
			PlayDelayed(0f);
		}

		/// Playing at once (isPlaying), heard from `delay` seconds on. A source already playing starts over.
		public void PlayDelayed(float delay) {
			if (m_playing) {
				m_time = 0f;
			}
			m_playing = true;
			m_startedAt = Time.time + Math.Max(0f, delay);
			plays++;
		}

		/// Heard at once, over what plays; nothing is kept of it.
		public void PlayOneShot(AudioClip clip) {
		}

		public void Pause() {
			m_time = time;
			m_playing = false;
		}

		public void Stop() {
			m_time = 0f;
			m_playing = false;
		}
	}

	public enum WrapMode {
		Loop = 2
	}

	public sealed class AnimationState {
		public string name { get; internal set; }
		public float time;
		public WrapMode wrapMode;
		/// Whether it is playing.
		public bool enabled;
	}

	/// States are made on first use of a name; Play and CrossFade switch to one (no blending, no clip data).
	public sealed class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public WrapMode wrapMode;

		public AnimationState this[string name] {
			get {
				if (!states.TryGetValue(name, out AnimationState s)) {
					s = new AnimationState { name = name, wrapMode = wrapMode };
					states[name] = s;
				}
				return s;
			}
		}

		public bool Play(string animation) {
			Switch(animation);
			return true;
		}

		public void CrossFade(string animation) {
			Switch(animation);
		}

		void Switch(string animation) {
			AnimationState target = this[animation];
			foreach (AnimationState s in states.Values) {
				s.enabled = s == target;
			}
		}
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
		public float minEmission = 50f;
		public float maxEmission = 50f;
		public float minEnergy = 3f;
		public float maxEnergy = 3f;
		public Vector3 localVelocity;
	}

	public sealed class Light : Behaviour {
		public Color color = Color.white;
	}

	public sealed class Camera : Behaviour {
		public float fieldOfView = 60f;

		/// The enabled camera of the active object tagged "MainCamera", else the first enabled camera.
		public static Camera main {
			get {
				GameObject tagged = GameObject.FindWithTag("MainCamera");
				if (tagged != null) {
					Camera c = tagged.GetComponent<Camera>();
					if (c != null && c.enabled && tagged.activeInHierarchy) {
						return c;
					}
				}
				foreach (GameObject go in GameObject.All) {
					if (!go.activeInHierarchy) {
						continue;
					}
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) {
						return c;
					}
				}
				return null;
			}
		}

		/// Perspective projection: pixels from the bottom left of the screen, z = depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = transform.InverseTransformDirection(position - transform.position);
			float focal = Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (Math.Abs(p.z) < 1E-06f) {
				return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, p.z);
			}
			return new Vector3(Screen.width * 0.5f + p.x * focal / p.z, Screen.height * 0.5f + p.y * focal / p.z, p.z);
		}
	}

	/// One material by default. `material`/`materials` give this renderer its own copies, as the engine does.
	public class Renderer : Component {
		readonly HashSet<Material> owned = new HashSet<Material>();
		Material[] shared = { new Material() };

		public bool enabled = true;

		/// Host side: the materials as given, without copying.
		public Material sharedMaterial {
			get { return shared.Length > 0 ? shared[0] : null; }
			set {
				if (shared.Length == 0) {
					shared = new Material[1];
				}
				shared[0] = value;
			}
		}

		public Material material {
			get { return shared.Length > 0 ? Own(0) : null; }
			set { sharedMaterial = value; }
		}

		public Material[] materials {
			get {
				Material[] result = new Material[shared.Length];
				for (int i = 0; i < shared.Length; i++) {
					result[i] = Own(i);
				}
				return result;
			}
			set { shared = (Material[])value.Clone(); }
		}

		/// A unit box scaled by the object: its position plus or minus half its scale.
		public Bounds bounds {
			get { return Bounds.OfScale(transform); }
		}

		Material Own(int i) {
			if (shared[i] != null && !owned.Contains(shared[i])) {
				shared[i] = new Material(shared[i]);
				owned.Add(shared[i]);
			}
			return shared[i];
		}
	}

	/// Named properties kept in dictionaries; `color` is "_Color".
	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material() {
			colors["_Color"] = Color.white;
		}

		public Material(Material source) {
			name = source.name;
			foreach (KeyValuePair<string, Color> kv in source.colors) {
				colors[kv.Key] = kv.Value;
			}
			foreach (KeyValuePair<string, float> kv in source.floats) {
				floats[kv.Key] = kv.Value;
			}
			foreach (KeyValuePair<string, Texture> kv in source.textures) {
				textures[kv.Key] = kv.Value;
			}
		}

		public Color color {
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Color GetColor(string propertyName) {
			return colors.TryGetValue(propertyName, out Color c) ? c : default(Color);
		}

		public void SetColor(string propertyName, Color color) {
			colors[propertyName] = color;
		}

		public void SetFloat(string propertyName, float value) {
			floats[propertyName] = value;
		}

		public void SetTexture(string propertyName, Texture texture) {
			textures[propertyName] = texture;
		}
	}

	public sealed class Mesh : Object {
		Vector3[] m_vertices = new Vector3[0];

		public Vector3[] vertices {
			get { return m_vertices; }
			set { m_vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public int vertexCount {
			get { return m_vertices.Length; }
		}
	}

	/// `mesh` gives this filter its own copy of the shared mesh, as the engine does.
	public sealed class MeshFilter : Component {
		readonly HashSet<Mesh> owned = new HashSet<Mesh>();

		/// Host side: the mesh as given, without copying.
		public Mesh sharedMesh;

		public Mesh mesh {
			get {
				if (sharedMesh == null || !owned.Contains(sharedMesh)) {
					Mesh copy = new Mesh();
					if (sharedMesh != null) {
						copy.name = sharedMesh.name;
						copy.vertices = sharedMesh.vertices;
					}
					sharedMesh = copy;
					owned.Add(copy);
				}
				return sharedMesh;
			}
		}
	}

	public class Texture : Object {
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public sealed class RenderTexture : Texture {
	}

	/// Holds the bytes it was made from (a PNG file or a download) and the size read from them.
	public sealed class Texture2D : Texture {
		static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		byte[] data;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		/// The PNG bytes it holds, or a blank (transparent) PNG of its size when it holds none.
		public byte[] EncodeToPNG() {
			if (IsPng(data)) {
				return (byte[])data.Clone();
			}
			return BlankPng(Math.Max(1, width), Math.Max(1, height));
		}

		/// Loaded by Resources.Load: named after the file, sized from its PNG header.
		internal static Texture2D FromFile(string file) {
			Texture2D t = FromBytes(File.ReadAllBytes(file));
			t.name = Path.GetFileNameWithoutExtension(file);
			return t;
		}

		/// Data that is not a PNG gives an 8x8 texture, as the engine's "unreadable image" one.
		internal static Texture2D FromBytes(byte[] bytes) {
			Texture2D t = new Texture2D(8, 8);
			t.data = bytes;
			if (IsPng(bytes) && bytes.Length >= 24) {
				t.width = ReadInt(bytes, 16);
				t.height = ReadInt(bytes, 20);
			}
			return t;
		}

		static bool IsPng(byte[] b) {
			if (b == null || b.Length < PngSignature.Length) {
				return false;
			}
			for (int i = 0; i < PngSignature.Length; i++) {
				if (b[i] != PngSignature[i]) {
					return false;
				}
			}
			return true;
		}

		static int ReadInt(byte[] b, int at) {
			return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
		}

		// An RGBA image of transparent pixels: signature, IHDR, zlib-compressed IDAT, IEND.
		static byte[] BlankPng(int w, int h) {
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true)) {
				byte[] row = new byte[1 + w * 4];
				for (int y = 0; y < h; y++) {
					z.Write(row, 0, row.Length);
				}
			}
			byte[] header = new byte[13];
			WriteInt(header, 0, w);
			WriteInt(header, 4, h);
			header[8] = 8;
			header[9] = 6;
			MemoryStream png = new MemoryStream();
			png.Write(PngSignature, 0, PngSignature.Length);
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", pixels.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteChunk(Stream s, string type, byte[] body) {
			byte[] typed = new byte[4 + body.Length];
			Encoding.ASCII.GetBytes(type, 0, 4, typed, 0);
			Buffer.BlockCopy(body, 0, typed, 4, body.Length);
			byte[] number = new byte[4];
			WriteInt(number, 0, body.Length);
			s.Write(number, 0, 4);
			s.Write(typed, 0, typed.Length);
			WriteInt(number, 0, (int)Crc32(typed));
			s.Write(number, 0, 4);
		}

		static void WriteInt(byte[] b, int at, int v) {
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static uint Crc32(byte[] bytes) {
			uint c = 0xFFFFFFFFu;
			foreach (byte b in bytes) {
				c ^= b;
				for (int k = 0; k < 8; k++) {
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				}
			}
			return ~c;
		}
	}

	public class Graphics {
		/// Host side: how many times Blit was called.
		public static int Blits;

		public static void Blit(Texture source, RenderTexture dest, Material mat) {
			Blits++;
		}
	}

	/// Nothing to call into: each construction ("<init>") and call is recorded in Calls; Call<T> answers default(T).
	public class AndroidJavaObject {
		/// Host side: (class, method, arguments) of every construction and call, in order.
		public static readonly List<(string className, string method, object[] args)> Calls = new List<(string className, string method, object[] args)>();

		/// Host side: what the Java side answers to a method, by method name (the type's default when absent).
		public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

		readonly string className;

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			Calls.Add((className, "<init>", args));
		}

		public void Call(string methodName, params object[] args) {
			Calls.Add((className, methodName, args));
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args) {
			Calls.Add((className, methodName, args));
			return Answers.TryGetValue(methodName, out object answer) ? (ReturnType)answer : default(ReturnType);
		}
	}

	/// A real request, started at once: http(s) in the background with HttpClient, file:// read at once.
	/// Hosts can be sent elsewhere without touching the scripts' URLs: WWW.HostOverrides (host -> "host:port"),
	/// also read from the environment variable WWW_HOST_OVERRIDES ("host=127.0.0.1:8080,other=...").
	public sealed class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		/// Host side: original host -> replacement "host:port" (or "host").
		public static readonly Dictionary<string, string> HostOverrides = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		static WWW() {
			string setting = Environment.GetEnvironmentVariable("WWW_HOST_OVERRIDES");
			if (string.IsNullOrEmpty(setting)) {
				return;
			}
			foreach (string pair in setting.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)) {
				string[] kv = pair.Split('=', 2);
				if (kv.Length == 2) {
					HostOverrides[kv[0].Trim()] = kv[1].Trim();
				}
			}
		}

		volatile bool done;
		byte[] data;
		string failure;
		Texture2D made;

		/// The URL as given.
		public string url { get; private set; }

		public bool isDone {
			get { return done; }
		}

		/// Null while loading and on success; else the reason ("404 Not Found", a network or file message).
		public string error {
			get { return done ? failure : null; }
		}

		public byte[] bytes {
			get { return done && data != null ? data : new byte[0]; }
		}

		public string text {
			get {
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}

		public Texture2D texture {
			get {
				if (!done) {
					return null;
				}
				if (made == null) {
					made = Texture2D.FromBytes(bytes);
				}
				return made;
			}
		}

		public WWW(string url) {
			this.url = url;
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri)) {
				Finish(null, "Malformed URL: " + url);
			} else if (uri.IsFile) {
				try {
					Finish(File.ReadAllBytes(uri.LocalPath), null);
				} catch (Exception e) {
					Finish(null, e.Message);
				}
			} else if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps) {
				Uri target = Redirect(uri);
				Task.Run(() => Fetch(target));
			} else {
				Finish(null, "Unsupported URL: " + url);
			}
		}

		static Uri Redirect(Uri uri) {
			if (!HostOverrides.TryGetValue(uri.Host, out string to) || string.IsNullOrEmpty(to)) {
				return uri;
			}
			UriBuilder b = new UriBuilder(uri);
			int colon = to.LastIndexOf(':');
			if (colon > 0 && int.TryParse(to.Substring(colon + 1), out int port)) {
				b.Host = to.Substring(0, colon);
				b.Port = port;
			} else {
				b.Host = to;
			}
			return b.Uri;
		}

		async Task Fetch(Uri target) {
			try {
				using (HttpResponseMessage response = await client.GetAsync(target)) {
					byte[] body = await response.Content.ReadAsByteArrayAsync();
					Finish(body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
				}
			} catch (Exception e) {
				Finish(null, e.Message);
			}
		}

		void Finish(byte[] body, string message) {
			data = body;
			failure = message;
			Thread.MemoryBarrier();
			done = true;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		/// The component type the class needs beside it (not checked).
		public RequireComponent(Type requiredComponent) {
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}
}
