// The scenes the game loads by name, each built as its Unity scene would hold it.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		/// <summary>
		/// Registers every scene and loads "Start"; theServerUrl, when given, takes the leaderboard
		/// online.
		/// </summary>
		public static void Start(string theServerUrl)
		{
			Engine.RegisterScene("Start", () => MenuScenes.Start(theServerUrl));
			Engine.RegisterScene("Loading", MenuScenes.Loading);
			Engine.LoadScene("Start");
			Engine.Step(Commands.FrameTime);
		}
	}
}
