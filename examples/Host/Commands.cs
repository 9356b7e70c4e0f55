// The typed commands: what a player's taps, keys and touches would make NGUI and Unity deliver.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Host
{
	public static class Commands
	{
		public const float FrameTime = 0.02f;

		public const string Help = "commands: show [PATH], click PATH, press PATH, release PATH, key NAME, touch DX DY, type PATH TEXT, wait SECONDS, quit";

		/// <summary>
		/// Runs one command line and the frame after it; returns what it prints.
		/// </summary>
		public static string Run(string theLine)
		{
			string[] words = theLine.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return string.Empty;
			string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
			switch (words[0])
			{
				case "show":
					return Show(arg);
				case "click":
					return Send(arg, "OnClick", null);
				case "press":
					return Send(arg, "OnPress", true);
				case "release":
					return Send(arg, "OnPress", false);
				case "key":
					Input.FeedKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
					Engine.Run(2 * FrameTime, FrameTime);
					return string.Empty;
				case "touch":
					string[] d = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					Input.FeedTouch(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(d[0]), Number(d[1])) });
					Engine.Step(FrameTime);
					return string.Empty;
				case "type":
					return Type(arg);
				case "wait":
					Engine.Run(Number(arg), FrameTime);
					return string.Empty;
				default:
					return Help;
			}
		}

		static float Number(string theText)
		{
			return float.Parse(theText, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The path is the longest start of the words that names a label (paths may hold spaces); the
		/// rest is the text, which NGUI's input puts on the label.
		/// </summary>
		static string Type(string theArg)
		{
			for (int i = theArg.Length; i > 0; i = theArg.LastIndexOf(' ', i - 1))
			{
				GameObject field = Find(theArg.Substring(0, i));
				if (field == null || field.GetComponent<UILabel>() == null) continue;
				field.GetComponent<UILabel>().text = theArg.Substring(i).Trim();
				Engine.Step(FrameTime);
				return string.Empty;
			}
			return "no label at " + theArg;
		}

		/// <summary>
		/// NGUI sends the message to the object under the finger, when it is active.
		/// </summary>
		static string Send(string thePath, string theMessage, object theValue)
		{
			GameObject go = Find(thePath);
			if (go == null || !go.activeInHierarchy) return "nothing active at " + thePath;
			if (theValue == null) go.SendMessage(theMessage);
			else go.SendMessage(theMessage, theValue);
			Engine.Step(FrameTime);
			return string.Empty;
		}

		/// <summary>
		/// An object by the names from the root down, joined by "/"; "Name#2" is the second of that
		/// name among its siblings.
		/// </summary>
		public static GameObject Find(string thePath)
		{
			List<GameObject> level = Children(null);
			GameObject found = null;
			foreach (string part in thePath.Split('/'))
			{
				string[] nameAndCount = part.Split('#');
				int count = nameAndCount.Length > 1 ? int.Parse(nameAndCount[1]) : 1;
				found = level.FindAll(go => go.name == nameAndCount[0]).ElementAtOrDefault(count - 1);
				if (found == null) return null;
				level = Children(found.transform);
			}
			return found;
		}

		static List<GameObject> Children(Transform theParent)
		{
			if (theParent == null) return Engine.Roots();
			var list = new List<GameObject>();
			for (int i = 0; i < theParent.childCount; i++) list.Add(theParent.GetChild(i).gameObject);
			return list;
		}

		/// <summary>
		/// The path that Find takes back to theGO.
		/// </summary>
		public static string PathOf(GameObject theGO)
		{
			string path = null;
			for (Transform t = theGO.transform; t != null; t = t.parent)
			{
				int count = Children(t.parent).FindAll(go => go.name == t.name).IndexOf(t.gameObject) + 1;
				string part = count > 1 ? t.name + "#" + count : t.name;
				path = path == null ? part : part + "/" + path;
			}
			return path;
		}

		/// <summary>
		/// The scene, then every active label with its text, every active sprite with its sprite name
		/// and its fill when not full (locks, marks, stars, the health bar), and every object that
		/// answers a click or a press, under thePrefix when one is given.
		/// </summary>
		public static string Show(string thePrefix)
		{
			var text = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
			var clickable = new List<string>();
			foreach (GameObject root in Engine.Roots()) Walk(root, thePrefix, text, clickable);
			foreach (string c in clickable) text.Append(c + "\n");
			return text.ToString();
		}

		static void Walk(GameObject theGO, string thePrefix, StringBuilder theText, List<string> theClickable)
		{
			if (!theGO.activeSelf) return;
			string path = PathOf(theGO);
			if (path.StartsWith(thePrefix))
			{
				UILabel label = theGO.GetComponent<UILabel>();
				if (label != null) theText.Append(path + " = \"" + label.text + "\"\n");
				UISprite sprite = theGO.GetComponent<UISprite>();
				if (sprite != null) theText.Append(path + " = sprite \"" + sprite.spriteName + "\"" + (sprite.fillAmount < 1 ? " fill " + sprite.fillAmount.ToString("0.00") : "") + "\n");
				string kind = Answers(theGO);
				if (kind != null) theClickable.Add("[" + kind + "] " + path);
			}
			for (int i = 0; i < theGO.transform.childCount; i++) Walk(theGO.transform.GetChild(i).gameObject, thePrefix, theText, theClickable);
		}

		static string Answers(GameObject theGO)
		{
			UIEventListener listener = theGO.GetComponent<UIEventListener>();
			if (listener != null && listener.onClick != null) return "click";
			foreach (MonoBehaviour mb in theGO.GetComponents<MonoBehaviour>())
			{
				if (Has(mb, "OnClick")) return "click";
				if (Has(mb, "OnPress")) return "press";
			}
			return null;
		}

		static bool Has(MonoBehaviour theMB, string theName)
		{
			return !(theMB is UIEventListener) && theMB.GetType().GetMethod(theName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
		}
	}
}
