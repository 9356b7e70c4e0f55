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
			// The old menu: one layout, opened on the tab its name says.
			foreach (var tab in new[] {
				("Tabs_Level", MainGUIManager.EInitGUIState.EIGS_Level),
				("Tabs_Gun", MainGUIManager.EInitGUIState.EIGS_Gun),
				("Tabs_UpGrade", MainGUIManager.EInitGUIState.EIGS_UpGrade),
				("Tabs_Shop", MainGUIManager.EInitGUIState.EIGS_Shop) })
			{
				MainGUIManager.EInitGUIState state = tab.Item2;
				Engine.RegisterScene(tab.Item1, () => OldMenuScenes.Build(state));
			}
			Engine.LoadScene("Start");
			Engine.Step(Commands.FrameTime);
		}
	}
}
