// Stand-in for the Unity engine's value types and static services (vectors, colours, Mathf, Random, Time,
// Screen, Application, Debug, yield instructions): written from the app's scripts' calls. Time and Screen
// are set by the host; Debug.Log writes a line to standard output.
using System;
using System.Collections;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static bool operator == (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude < 1e-5f;
		}

		public static bool operator != (Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return other is Vector3 v && this == v;
		}

		public override int GetHashCode ()
		{
			return x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode ();
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 delta = target - current;
			float distance = delta.magnitude;
			if (distance <= maxDistanceDelta || distance == 0)
				return target;
			return current + delta * (maxDistanceDelta / distance);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	// Holds the euler angles it was made from; nothing here rotates anything.
	public struct Quaternion
	{
		Vector3 angles;

		public static Quaternion identity { get { return new Quaternion (); } }

		/// <summary>
		/// The angles come back exactly as given, without Unity's wrap into 0 to 360 degrees.
		/// </summary>
		public Vector3 eulerAngles { get { return angles; } }

		public static Quaternion Euler (Vector3 euler)
		{
			return new Quaternion { angles = euler };
		}

		public override string ToString ()
		{
			return angles.ToString ();
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }

		public static Color Lerp (Color from, Color to, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Clamp01 (float value)
		{
			return value < 0 ? 0 : value > 1 ? 1 : value;
		}

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp01 (t);
		}

		public static float MoveTowards (float current, float target, float maxDelta)
		{
			if (Math.Abs (target - current) <= maxDelta)
				return target;
			return current + Math.Sign (target - current) * maxDelta;
		}

		public static int Min (int a, int b)
		{
			return Math.Min (a, b);
		}

		public static float Min (float a, float b)
		{
			return Math.Min (a, b);
		}

		public static int Max (int a, int b)
		{
			return Math.Max (a, b);
		}
	}

	// Seeded again by EngineHost.Reset, so that a run gives the same output each time.
	public static class Random
	{
		static System.Random generator = new System.Random (0);

		internal static void Reset ()
		{
			generator = new System.Random (0);
		}

		public static int Range (int min, int max)
		{
			return generator.Next (min, max);
		}

		public static float Range (float min, float max)
		{
			// The result never reaches max, whereas Unity's float Range can return max.
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }
	}

	public enum ScreenOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		AutoRotation
	}

	public static class Screen
	{
		/// <summary>
		/// Starts at a fixed 1080 x 1920 portrait screen and lets width and height be set; Unity
		/// reports the device's screen, and its width and height are read-only.
		/// </summary>
		public static int width { get; set; } = 1080;

		public static int height { get; set; } = 1920;

		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}

	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Application
	{
		public delegate void LogCallback (string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static string persistentDataPath { get; set; }

		public static void LoadLevel (int index)
		{
			EngineHost.pendingLevel = index;
		}

		// The stand-in device answers at once, as EngineHost.PermissionsGranted says.
		public static AsyncOperation RequestUserAuthorization (UserAuthorization mode)
		{
			granted = EngineHost.PermissionsGranted ? mode : 0;
			return new AsyncOperation ();
		}

		public static bool HasUserAuthorization (UserAuthorization mode)
		{
			return (granted & mode) == mode;
		}

		static UserAuthorization granted;

		internal static void Log (string message, string stackTrace, LogType type)
		{
			Console.WriteLine (message);
			logMessageReceived?.Invoke (message, stackTrace, type);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Application.Log (message == null ? "Null" : message.ToString (), string.Empty, LogType.Log);
		}

		public static void LogError (object message)
		{
			Application.Log (message == null ? "Null" : message.ToString (), string.Empty, LogType.Error);
		}

		public static void LogException (Exception exception)
		{
			Application.Log (exception.GetType ().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
		}
	}

	[Flags]
	public enum UserAuthorization
	{
		WebCam = 1,
		Microphone = 2
	}

	public class AsyncOperation : YieldInstruction
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal bool done, endOfFrame;
		internal int readyFrame;
		internal float until;
	}
}
