// The typed commands: what a player's taps, keys and touches would make NGUI and Unity deliver.
using System;
using System.Collections.Generic;
using System.Globalization;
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
					string[] pt = arg.Split(' ', 2);
					GameObject field = Find(pt[0]);
					if (field == null || field.GetComponent<UILabel>() == null) return "no label at " + pt[0];
					field.GetComponent<UILabel>().text = pt.Length > 1 ? pt[1] : string.Empty;
					Engine.Step(FrameTime);
					return string.Empty;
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
		/// An object by the names from the root down, joined by "/"; "Name#N" is the Nth child of
		/// that name (list items copied from one prefab share a name).
		/// </summary>
		public static GameObject Find(string thePath)
		{
			string[] names = thePath.Split('/');
			foreach (GameObject root in Engine.Roots())
			{
				if (root.name != names[0]) continue;
				Transform t = root.transform;
				for (int i = 1; i < names.Length && t != null; i++) t = Child(t, names[i]);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		static Transform Child(Transform theParent, string theName)
		{
			int nth;
			int mark = theName.LastIndexOf('#');
			if (mark > 0 && int.TryParse(theName.Substring(mark + 1), out nth)) theName = theName.Substring(0, mark);
			else nth = 1;
			for (int i = 0; i < theParent.childCount; i++)
			{
				Transform c = theParent.GetChild(i);
				if (c.name == theName && --nth == 0) return c;
			}
			return null;
		}

		public static string PathOf(GameObject theGO)
		{
			string path = NameOf(theGO.transform);
			for (Transform t = theGO.transform.parent; t != null; t = t.parent) path = NameOf(t) + "/" + path;
			return path;
		}

		/// <summary>
		/// The name, with "#N" after it when N - 1 siblings before it have that name too.
		/// </summary>
		static string NameOf(Transform theT)
		{
			if (theT.parent == null) return theT.name;
			int nth = 0;
			for (int i = 0; i < theT.parent.childCount; i++)
			{
				Transform c = theT.parent.GetChild(i);
				if (c.name == theT.name) nth++;
				if (c == theT) break;
			}
			return nth > 1 ? theT.name + "#" + nth : theT.name;
		}

		/// <summary>
		/// The scene, then every active label with its text, every active sprite with its sprite name
		/// (locks, marks and stars), and every object that answers a click or a press, under thePrefix
		/// when one is given.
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
				if (sprite != null) theText.Append(path + " = sprite \"" + sprite.spriteName + "\"\n");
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
