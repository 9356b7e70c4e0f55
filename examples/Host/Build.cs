// Helpers the scene builders use to make objects, as a Unity scene file would hold them.
using System;
using UnityEngine;

namespace Host
{
	public static class Build
	{
		public static GameObject Go(string theName, GameObject theParent = null, bool theActive = true)
		{
			GameObject go = new GameObject(theName);
			if (theParent != null) go.transform.parent = theParent.transform;
			go.SetActive(theActive);
			return go;
		}

		/// <summary>
		/// An object with one component, set up by theInit.
		/// </summary>
		public static T Go<T>(string theName, GameObject theParent, Action<T> theInit = null, bool theActive = true) where T : Component
		{
			T c = Go(theName, theParent, theActive).AddComponent<T>();
			if (theInit != null) theInit(c);
			return c;
		}

		public static T Add<T>(GameObject theGO, Action<T> theInit = null) where T : Component
		{
			T c = theGO.AddComponent<T>();
			if (theInit != null) theInit(c);
			return c;
		}

		/// <summary>
		/// An object kept out of the scene, for Instantiate to copy.
		/// </summary>
		public static GameObject Prefab(string theName)
		{
			return Engine.MarkPrefab(new GameObject(theName));
		}

		public static UILabel Label(GameObject theParent, string theName, string theText = "", bool theActive = true)
		{
			return Go<UILabel>(theName, theParent, l => l.text = theText, theActive);
		}

		public static UISprite Sprite(GameObject theParent, string theName, bool theActive = true)
		{
			return Go<UISprite>(theName, theParent, null, theActive);
		}

		public static UIPanel Panel(GameObject theParent, string theName, bool theActive = true)
		{
			return Go<UIPanel>(theName, theParent, null, theActive);
		}

		/// <summary>
		/// A button (UIButton) with the script T that answers its clicks.
		/// </summary>
		public static T Button<T>(GameObject theParent, string theName, Action<T> theInit = null, bool theActive = true) where T : Component
		{
			GameObject go = Go(theName, theParent, theActive);
			go.AddComponent<UIButton>();
			return Add(go, theInit);
		}

		public static UIButton Button(GameObject theParent, string theName, bool theActive = true)
		{
			return Go<UIButton>(theName, theParent, null, theActive);
		}

		/// <summary>
		/// A button wired in the scene to run theAction when clicked.
		/// </summary>
		public static UIButton Wired(GameObject theParent, string theName, Action theAction)
		{
			UIButton b = Button(theParent, theName);
			UIEventListener.Get(b.gameObject).onClick = go => theAction();
			return b;
		}

		public static UIGO_Param Param(GameObject theGO, params string[] theParams)
		{
			return Add<UIGO_Param>(theGO, p => p.ParamArray = theParams);
		}
	}
}
