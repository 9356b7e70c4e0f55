// The scenes the game loads by name, each built as its Unity scene would hold it.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		/// <summary>
		/// Registers every scene, puts the store stand-in behind purchases and loads "Start";
		/// theServerUrl, when given, takes the leaderboard online.
		/// </summary>
		public static void Start(string theServerUrl)
		{
			WP8IAP_Unity.OnPurchase += Billing.AnswerUnpaid;
			Engine.RegisterScene("Start", () => MenuScenes.Start(theServerUrl));
			Engine.RegisterScene("Loading", MenuScenes.Loading);
			Engine.RegisterScene("MainScene", MainScene.Build);
			DataType.StageData[] stages = DataManager.LoadTable<DataType.LevelsTables>("LevelsTables").Stages;
			for (int i = 0; i < stages.Length; i++)
			{
				int stage = i;
				Engine.RegisterScene("Stage_" + i, () => GameScenes.Stage(stage, stages.Length, stages[stage].LevelNum));
			}
			Engine.RegisterScene("Stage_Survivor", GameScenes.Survivor);
			Engine.RegisterScene("Stage_Arena", GameScenes.Arena);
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
