// Stand-in for Unity's engine services that the game's scripts call: Time, Input (fed by the host),
// Screen, Application's level loading, PlayerPrefs (kept in a file when the host names one),
// Resources (text assets from the output's Resources folder), WWW with WWWForm (a real HTTP POST) and
// Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale = 1;
		public static int frameCount { get; private set; }

		internal static void Reset()
		{
			deltaTime = smoothDeltaTime = time = 0;
			timeScale = 1;
			frameCount = 0;
		}

		internal static void BeginFrame(float theStep)
		{
			frameCount++;
			deltaTime = smoothDeltaTime = theStep * timeScale;
			time += deltaTime;
		}
	}

	public enum KeyCode
	{
		None,
		Escape,
		Q,
		Space,
		Return,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>
	/// A key fed by the host is down in one frame and up in the next; a touch lasts one frame.
	/// </summary>
	public static class Input
	{
		static readonly Queue<KeyCode> keys = new Queue<KeyCode>();
		static readonly Queue<Touch> fedTouches = new Queue<Touch>();
		static KeyCode down, up;

		public static Touch[] touches { get; private set; } = new Touch[0];

		public static bool GetKeyDown(KeyCode theKey)
		{
			return down == theKey;
		}

		public static bool GetKeyUp(KeyCode theKey)
		{
			return up == theKey;
		}

		public static void FeedKey(KeyCode theKey)
		{
			keys.Enqueue(theKey);
		}

		public static void FeedTouch(Touch theTouch)
		{
			fedTouches.Enqueue(theTouch);
		}

		internal static void Reset()
		{
			keys.Clear();
			fedTouches.Clear();
			down = up = KeyCode.None;
			touches = new Touch[0];
		}

		internal static void BeginFrame()
		{
			up = down;
			down = up == KeyCode.None && keys.Count > 0 ? keys.Dequeue() : KeyCode.None;
			touches = fedTouches.ToArray();
			fedTouches.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 0;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;

		/// <summary>
		/// The scene is swapped at the end of the frame.
		/// </summary>
		public static void LoadLevel(string theName)
		{
			Engine.RequestScene(theName, null);
		}

		public static AsyncOperation LoadLevelAsync(string theName)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestScene(theName, op);
			return op;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		/// <summary>
		/// Loads the saved values from theFile and saves every change there from now on.
		/// </summary>
		public static void UseFile(string theFile)
		{
			file = theFile;
			values.Clear();
			if (!File.Exists(theFile)) return;
			foreach (string line in File.ReadAllLines(theFile))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		internal static void Reset()
		{
			file = null;
			values.Clear();
		}

		public static int GetInt(string theKey, int theDefault = 0)
		{
			return values.TryGetValue(theKey, out string v) && int.TryParse(v, out int i) ? i : theDefault;
		}

		public static void SetInt(string theKey, int theValue)
		{
			SetString(theKey, theValue.ToString());
		}

		public static string GetString(string theKey, string theDefault = "")
		{
			return values.TryGetValue(theKey, out string v) ? v : theDefault;
		}

		public static void SetString(string theKey, string theValue)
		{
			values[theKey] = theValue.Replace('\n', ' ');
			if (file == null) return;
			var lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>
		/// Loads theName.json or theName.txt from the Resources folder beside the program as a
		/// TextAsset; null when there is none.
		/// </summary>
		public static Object Load(string thePath)
		{
			foreach (string ext in new[] { ".json", ".txt" })
			{
				string full = Path.Combine(AppContext.BaseDirectory, "Resources", thePath + ext);
				if (File.Exists(full)) return new TextAsset { name = Path.GetFileName(thePath), text = File.ReadAllText(full) };
			}
			return null;
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string theName, string theValue)
		{
			m_Fields.Add(new KeyValuePair<string, string>(theName, theValue));
		}

		public void AddField(string theName, int theValue)
		{
			AddField(theName, theValue.ToString());
		}
	}

	/// <summary>
	/// Posts the form when made; it is done by the time a coroutine that yields it resumes.
	/// </summary>
	public class WWW : YieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string theUrl, WWWForm theForm)
		{
			try
			{
				HttpResponseMessage response = client.PostAsync(theUrl, new FormUrlEncodedContent(theForm.m_Fields)).GetAwaiter().GetResult();
				string body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (response.IsSuccessStatusCode) text = body;
				else error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			isDone = true;
		}
	}

	public static class Debug
	{
		public static void Log(object theMessage)
		{
			Console.WriteLine(theMessage);
		}

		public static void LogError(object theMessage)
		{
			Console.WriteLine("Error: " + theMessage);
		}

		internal static void LogException(Exception theE)
		{
			Engine.Errors.Add(theE);
			Console.WriteLine("Exception: " + theE);
		}
	}
}
