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
			Engine.RegisterScene("MainScene", MainScene.Build);
			DataType.StageData[] stages = DataManager.LoadTable<DataType.LevelsTables>("LevelsTables").Stages;
			for (int i = 0; i < stages.Length; i++)
			{
				int stage = i;
				Engine.RegisterScene("Stage_" + i, () => GameScenes.Stage(stage, stages.Length, stages[stage].LevelNum));
			}
			Engine.RegisterScene("Stage_Survivor", GameScenes.Survivor);
			Engine.RegisterScene("Stage_Arena", GameScenes.Arena);
			Engine.LoadScene("Start");
			Engine.Step(Commands.FrameTime);
		}
	}
}
