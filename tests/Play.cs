// What the tests share: a fresh game started through the host's scenes, and a player's actions.
using System;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public static class Play
	{
		/// <summary>
		/// A fresh engine (its random numbers from theSeed), no handler left on the game's static
		/// events, and the Start scene loaded.
		/// </summary>
		public static void Begin(string theServerUrl = null, int theSeed = 1)
		{
			Engine.Reset(theSeed);
			InputDB.Reset();
			foreach (Type t in typeof(Game_Common).Assembly.GetTypes())
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
			Scenes.Start(theServerUrl);
		}

		/// <summary>
		/// Goes to a scene the way the game does, through the Loading scene.
		/// </summary>
		public static void Go(string theScene)
		{
			LevelStream.LoadLevel(theScene, false);
			Wait(0.1f);
			Assert.Equal(theScene, Application.loadedLevelName);
		}

		public static void Run(string theCommand)
		{
			Assert.Equal(string.Empty, Commands.Run(theCommand));
		}

		public static void Click(string thePath)
		{
			Run("click " + thePath);
		}

		public static void Wait(float theSeconds)
		{
			Engine.Run(theSeconds, Commands.FrameTime);
		}

		/// <summary>
		/// Runs the game until the condition holds, for at most theSeconds.
		/// </summary>
		public static void Until(Func<bool> theCondition, float theSeconds = 90)
		{
			for (float t = 0; t < theSeconds && !theCondition(); t += 0.2f) Wait(0.2f);
			Assert.True(theCondition(), "not reached in " + theSeconds + " s");
		}

		public static GameObject Find(string thePath)
		{
			GameObject go = Commands.Find(thePath);
			Assert.True(go != null, "no object at " + thePath);
			return go;
		}

		public static string Text(string thePath)
		{
			return Find(thePath).GetComponent<UILabel>().text;
		}

		public static bool Active(string thePath)
		{
			return Find(thePath).activeInHierarchy;
		}

		public static int Cash
		{
			get { return PlayerDataManager.MoneyManager.GetCash(); }
		}

		public static int Gold
		{
			get { return PlayerDataManager.MoneyManager.GetGold(); }
		}

		/// <summary>
		/// No script threw while the test ran.
		/// </summary>
		public static void NoErrors()
		{
			Assert.Empty(Engine.Errors);
		}
	}
}
