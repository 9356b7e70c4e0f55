/*
 * Loads a scene in two steps: LoadLevel keeps the target name and banner flag in statics, then
 * opens the Loading scene, whose instance shows or hides the banner and loads the target
 * asynchronously.
 */
using UnityEngine;
using System.Collections;

public class LevelStream : MonoBehaviour {
	
	static string RealLevelName = null;
	static bool AdBannerVisible = false;
	static AsyncOperation asyncOperation = null;
	
	void Start () {
		AdInOne.SetBannerVisible(AdBannerVisible);
		StartCoroutine( loadScene(RealLevelName));
	}
	
	public static void LoadLevel(string theLevelNameStr, bool theAdBannerVisibleBool)
	{
		AdBannerVisible = theAdBannerVisibleBool;
		RealLevelName = theLevelNameStr;
		Application.LoadLevel("Loading");
	}
	
	IEnumerator loadScene(string sceneName){
		yield return asyncOperation = Application.LoadLevelAsync(sceneName);
	}
}
