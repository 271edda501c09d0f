/*
 * Drives the app from text commands so a session can be replayed. Start sets up the data folder,
 * screen and first scene. Each Run line is echoed and dispatched by its first word, and then
 * downloads are settled and one frame of FrameTime is stepped. Commands find objects by path
 * through EngineHost and report errors as output lines instead of throwing. Dump writes an object
 * tree with its simple public values, formatted in invariant culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host's command runner: what the device and its user do to the running app, one line at a time.
/// </summary>
public static class Host
{
	public const float FrameTime = 1f / 30f;

	/// <summary>Sets the device up (its screen in portrait, a 1080 x 1920 phone by default), registers the scenes and loads the first one.</summary>
	public static void Start (string address, string dataFolder, int scene, int width = 1080, int height = 1920)
	{
		Application.persistentDataPath = dataFolder;
		Screen.width = width;
		Screen.height = height;
		Screen.orientation = ScreenOrientation.Portrait;
		Scenes.Register(address);
		EngineHost.LoadScene(scene);
	}

	/// <summary>Runs one command line, then one frame.</summary>
	public static void Run (string line, TextWriter output)
	{
		line = line.Trim();
		if (line.Length == 0)
			return;
		output.WriteLine("> " + line);
		// A null separator splits on any whitespace and empty entries are dropped, so words never
		// holds empty strings and runs of spaces count as one.
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "click": Click(rest, output); break;
			case "send": Send(words, output); break;
			case "type": Type(words, output); break;
			case "drag": Drag(words, output); break;
			case "turn": Turn(rest, output); break;
			case "camera": See(rest, output); break;
			case "wait": Wait(rest, output); break;
			case "dump": Dump(rest, output); break;
			default: output.WriteLine("unknown command: " + words[0]); break;
		}
		EngineHost.SettleDownloads();
		EngineHost.Frame(FrameTime);
	}

	static void Click (string path, TextWriter output)
	{
		GameObject go = Find(path, output);
		if (go == null)
			return;
		if (!go.activeInHierarchy)
			output.WriteLine("not active: " + path);
		else
			go.SendMessage("OnClick");
	}

	static void Send (string[] words, TextWriter output)
	{
		// Example: for "send UI Root/Button SetValue 3" PathLength tries "UI Root/Button
		// SetValue", then "UI Root/Button". If that one names an object, n is 2, the message is
		// "SetValue" and the argument is 3.
		int n = PathLength(words, 1);
		GameObject go = Find(Join(words, 1, n), output);
		if (go == null)
			return;
		if (words.Length < 2 + n)
		{
			output.WriteLine("send PATH MESSAGE [ARG]");
			return;
		}
		if (words.Length == 2 + n)
		{
			go.SendMessage(words[1 + n]);
			return;
		}
		// Words after the message are joined with single spaces and sent as a bool for "true" or
		// "false", as a float when they parse as one, and otherwise as a string.
		string arg = Join(words, 2 + n, words.Length - 2 - n);
		float number;
		if (arg == "true" || arg == "false")
			go.SendMessage(words[1 + n], arg == "true");
		else if (Number(arg, out number))
			go.SendMessage(words[1 + n], number);
		else
			go.SendMessage(words[1 + n], arg);
	}

	static void Type (string[] words, TextWriter output)
	{
		int n = PathLength(words, 1);
		GameObject go = Find(Join(words, 1, n), output);
		if (go == null)
			return;
		UIInput input = go.GetComponent<UIInput>();
		if (input == null)
		{
			output.WriteLine("no UIInput: " + Join(words, 1, n));
			return;
		}
		input.value = Join(words, 1 + n, words.Length - 1 - n);
		input.isSelected = true;
	}

	static void Drag (string[] words, TextWriter output)
	{
		float x, y;
		// The last two words are X and Y, and everything between the command and them is the path,
		// so the path may hold spaces.
		if (words.Length < 4 || !Number(words[words.Length - 2], out x) || !Number(words[words.Length - 1], out y))
		{
			output.WriteLine("drag PATH X Y");
			return;
		}
		string path = Join(words, 1, words.Length - 3);
		GameObject go = Find(path, output);
		if (go == null)
			return;
		UIScrollView view = go.GetComponent<UIScrollView>();
		if (view == null)
			output.WriteLine("no UIScrollView: " + path);
		else if (!go.activeInHierarchy)
			output.WriteLine("not active: " + path);
		else
			view.MoveRelative(new Vector3(x, y, 0));
	}

	static bool Number (string word, out float number)
	{
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
	}

	static void Turn (string to, TextWriter output)
	{
		// Width and height are swapped to fit the new orientation: a 1080 x 1920 screen turned to
		// landscape becomes 1920 x 1080, and turning to the orientation it already has keeps the
		// size.
		int small = Math.Min(Screen.width, Screen.height);
		int large = Math.Max(Screen.width, Screen.height);
		if (to == "portrait")
		{
			Screen.orientation = ScreenOrientation.Portrait;
			Screen.width = small;
			Screen.height = large;
		}
		else if (to == "landscape")
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			Screen.width = large;
			Screen.height = small;
		}
		else
			output.WriteLine("turn portrait or landscape");
	}

	static void See (string image, TextWriter output)
	{
		// The word "none" becomes null for the tracker; any other word is passed on as it stands.
		EasyAR.ImageTrackerBaseBehaviour tracker = UnityEngine.Object.FindObjectOfType<EasyAR.ImageTrackerBaseBehaviour>();
		if (tracker == null)
			output.WriteLine("no tracker");
		else
			tracker.See(image == "none" ? null : image);
	}

	static void Wait (string seconds, TextWriter output)
	{
		float time;
		if (!Number(seconds, out time))
		{
			output.WriteLine("wait SECONDS");
			return;
		}
		// Each frame waits for the downloads under way, so that a run gives the same output each time.
		for (int i = (int)Math.Round(time / FrameTime); i > 0 || EngineHost.PendingDownloads > 0; i--)
		{
			// With "wait 1" this body runs 30 times, more while any download is pending, and Run
			// then steps one more frame after it.
			EngineHost.SettleDownloads();
			EngineHost.Frame(FrameTime);
		}
	}

	static void Dump (string path, TextWriter output)
	{
		GameObject go = Find(path, output);
		if (go != null)
			Dump(go.transform, 0, output);
	}

	static void Dump (Transform t, int depth, TextWriter output)
	{
		string indent = new string(' ', 2 * depth);
		// Position is always written; rotation only when not zero and scale only when not one, so
		// a child at scale (2, 2, 2) ends with " scale (2, 2, 2)".
		output.WriteLine(indent + t.gameObject.name + (t.gameObject.activeSelf ? "" : " (inactive)") + " " + Format(t.localPosition)
			+ (t.localEulerAngles == Vector3.zero ? "" : " rotation " + Format(t.localEulerAngles))
			+ (t.localScale == Vector3.one ? "" : " scale " + Format(t.localScale)));
		foreach (Component c in t.gameObject.GetComponents<Component>())
		{
			if (c is Transform)
				continue;
			StringBuilder line = new StringBuilder(indent + "  [" + c.GetType().Name + "]");
			// GetMembers also yields methods and events, which are neither field nor property and
			// so are skipped below. Indexers, write-only properties and any type IsSimple rejects,
			// such as arrays and object references, are skipped too.
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
			{
				if (IsEngineBase(m.DeclaringType))
					continue;
				FieldInfo f = m as FieldInfo;
				PropertyInfo p = m as PropertyInfo;
				System.Type type = f != null ? f.FieldType : p != null && p.CanRead && p.GetIndexParameters().Length == 0 ? p.PropertyType : null;
				if (type == null || !IsSimple(type))
					continue;
				object value;
				// A getter that throws leaves its member out rather than ending the dump.
				try { value = f != null ? f.GetValue(c) : p.GetValue(c); }
				catch (Exception) { continue; }
				line.Append(" " + m.Name + "=" + Format(value));
			}
			output.WriteLine(line);
		}
		for (int i = 0; i < t.childCount; i++)
			Dump(t.GetChild(i), depth + 1, output);
	}

	static bool IsEngineBase (System.Type type)
	{
		return type == typeof(UnityEngine.Object) || type == typeof(Component) || type == typeof(Behaviour)
			|| type == typeof(MonoBehaviour) || type == typeof(object);
	}

	static bool IsSimple (System.Type type)
	{
		return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Vector2)
			|| type == typeof(Vector3) || type == typeof(Color);
	}

	static string Format (object value)
	{
		if (value == null)
			return "null";
		if (value is Vector2)
		{
			Vector2 v = (Vector2)value;
			return "(" + Format(v.x) + ", " + Format(v.y) + ")";
		}
		if (value is Vector3)
		{
			Vector3 v = (Vector3)value;
			return "(" + Format(v.x) + ", " + Format(v.y) + ", " + Format(v.z) + ")";
		}
		if (value is Color)
		{
			Color c = (Color)value;
			return "RGBA(" + Format(c.r) + ", " + Format(c.g) + ", " + Format(c.b) + ", " + Format(c.a) + ")";
		}
		// Floats keep at most three decimals in invariant culture: 1/3 prints "0.333" and 2 prints
		// "2".
		if (value is float)
			return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		if (value is string)
			return "\"" + value + "\"";
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// <summary>How many words from start name an object: the longest run that does, leaving one word after it.</summary>
	static int PathLength (string[] words, int start)
	{
		// n starts one short of the remaining words, so at least one word stays after the path,
		// and stops at 2; a one-word path is never looked up here and is what callers get when no
		// longer run names an object.
		for (int n = words.Length - start - 1; n > 1; n--)
			if (EngineHost.Find(Join(words, start, n)) != null)
				return n;
		return 1;
	}

	static string Join (string[] words, int start, int count)
	{
		return count <= 0 ? "" : string.Join(" ", words, start, count);
	}

	static GameObject Find (string path, TextWriter output)
	{
		GameObject go = EngineHost.Find(path);
		if (go == null)
			output.WriteLine("no object: " + path);
		return go;
	}
}
