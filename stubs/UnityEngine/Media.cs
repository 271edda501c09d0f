// Stand-in for the Unity engine's downloads, asset bundles, media and render components: written from the
// app's scripts' calls. WWW really downloads (http:// through HttpClient, file:// from disk) in the
// background; the rest hold their state and render or play nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient ();
		static readonly List<WWW> running = new List<WWW> ();
		internal static int pending;

		public readonly string url;
		volatile bool finished;
		Task task;
		byte[] data;
		string failure;
		AssetBundle bundle;

		public bool isDone { get; private set; }

		public float progress { get; private set; }

		public string error { get; private set; }

		public byte[] bytes { get { return data ?? new byte[0]; } }

		public string text { get { return Encoding.UTF8.GetString (bytes); } }

		public WWW (string url)
		{
			this.url = url;
			lock (running)
				running.Add (this);
			Interlocked.Increment (ref pending);
			task = Task.Run (Download);
		}

		internal static void Settle ()
		{
			Task[] tasks;
			lock (running)
				tasks = running.Select (www => www.task).Where (t => t != null).ToArray ();
			Task.WaitAll (tasks);
		}

		async Task Download ()
		{
			try {
				if (url.StartsWith ("file://")) {
					data = File.ReadAllBytes (url.Substring ("file://".Length));
				} else {
					using (HttpResponseMessage response = await client.GetAsync (url)) {
						if (response.IsSuccessStatusCode)
							data = await response.Content.ReadAsByteArrayAsync ();
						else
							failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				failure = e.Message;
			}
			finished = true;
		}

		// A download's result shows at the start of a frame, as in the engine's loop.
		internal static void Publish ()
		{
			lock (running)
				foreach (WWW www in running.ToArray ())
					if (www.finished) {
						running.Remove (www);
						www.error = www.failure;
						www.progress = www.failure == null ? 1f : www.progress;
						www.isDone = true;
						Interlocked.Decrement (ref pending);
					}
		}

		public AssetBundle assetBundle {
			get {
				if (bundle == null && isDone && error == null)
					bundle = AssetBundle.FromText (Path.GetFileNameWithoutExtension (url), text);
				return bundle;
			}
		}

		// Lets go of the downloaded bytes.
		public void Dispose ()
		{
			data = null;
		}

		/// <summary>
		/// All three arguments are ignored, and the clip only holds the raw downloaded bytes. Unity
		/// instead decodes the download into audio of the given type.
		/// </summary>
		public AudioClip GetAudioClip (bool threeD, bool stream, AudioType audioType)
		{
			return new AudioClip { name = Path.GetFileName (url), data = bytes };
		}
	}

	// A bundle is a text file: one line per object path under the main asset, optionally followed by
	// component type names, e.g. "root/Mar/sea Renderer".
	public class AssetBundle : Object
	{
		public Object mainAsset { get; private set; }

		internal static AssetBundle FromText (string name, string text)
		{
			GameObject main = EngineHost.Prefab (name);
			foreach (string line in text.Split ('\n').Select (l => l.Trim ()).Where (l => l.Length > 0)) {
				string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
				Transform current = main.transform;
				foreach (string part in words [0].Split ('/')) {
					Transform next = current.Find (part);
					if (next == null) {
						next = new GameObject (part).transform;
						next.parent = current;
					}
					current = next;
				}
				foreach (string typeName in words.Skip (1))
					current.gameObject.AddComponent (ComponentType (typeName));
			}
			return new AssetBundle { name = name, mainAsset = main };
		}

		static Type ComponentType (string typeName)
		{
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies ())
				foreach (Type type in assembly.GetTypes ())
					if (type.Name == typeName && typeof(Component).IsAssignableFrom (type))
						return type;
			throw new ArgumentException ("no component type " + typeName);
		}

		public void Unload (bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				EngineHost.DestroyNow (mainAsset);
			destroyed = true;
		}
	}

	public enum AudioType
	{
		UNKNOWN,
		MPEG,
		OGGVORBIS,
		WAV
	}

	public class AudioClip : Object
	{
		internal byte[] data;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = clip != null;
			Debug.Log ("AudioSource plays " + (clip == null ? "nothing" : clip.name));
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public enum TextureFormat
	{
		RGBA32,
		BGRA32
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }

		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// The format and mipmap arguments are ignored, and the texture holds only its size, with
		/// no pixel data.
		/// </summary>
		public Texture2D (int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		// Takes the size from a PNG's IHDR chunk or a JPEG's start-of-frame segment.
		public bool LoadImage (byte[] data)
		{
			// Unlike Unity's LoadImage, which decodes the pixels, this reads only the width and
			// height and keeps no pixels. Data that is neither PNG nor JPEG leaves the size
			// unchanged and gives false.
			if (data.Length >= 24 && data [0] == 0x89 && data [1] == 'P' && data [2] == 'N' && data [3] == 'G') {
				width = BigEndian (data, 16, 4);
				height = BigEndian (data, 20, 4);
				return true;
			}
			if (data.Length >= 4 && data [0] == 0xFF && data [1] == 0xD8) {
				int i = 2;
				while (i + 9 < data.Length && data [i] == 0xFF) {
					byte marker = data [i + 1];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC) {
						height = BigEndian (data, i + 5, 2);
						width = BigEndian (data, i + 7, 2);
						return true;
					}
					i += 2 + BigEndian (data, i + 2, 2);
				}
			}
			return false;
		}

		static int BigEndian (byte[] data, int offset, int count)
		{
			int value = 0;
			for (int i = 0; i < count; i++)
				value = (value << 8) | data [offset + i];
			return value;
		}
	}

	public class Material
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public void SetColor (string name, Color color)
		{
			colors [name] = color;
		}

		public Color GetColor (string name)
		{
			return colors.TryGetValue (name, out Color color) ? color : Color.white;
		}

		public void SetTextureOffset (string name, Vector2 offset)
		{
			offsets [name] = offset;
		}

		public Vector2 GetTextureOffset (string name)
		{
			return offsets.TryGetValue (name, out Vector2 offset) ? offset : new Vector2 ();
		}

		internal Material Copy ()
		{
			Material copy = new Material ();
			foreach (KeyValuePair<string, Color> pair in colors)
				copy.colors [pair.Key] = pair.Value;
			foreach (KeyValuePair<string, Vector2> pair in offsets)
				copy.offsets [pair.Key] = pair.Value;
			return copy;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float startDelay;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class BoxCollider : Component
	{
		public Vector3 size, center;
	}
}
