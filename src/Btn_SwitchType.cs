using UnityEngine;

/// <summary>
/// The aim toggle: a click shows or hides the aim.
/// </summary>
public class Btn_SwitchType : MonoBehaviour {

	void OnClick()
	{
		InGameUIManager.instance.UpdateAimUI(!InGameUIManager.instance.AimUIGO.activeSelf);
	}

	public static void CloseAim()
	{
		InGameUIManager.instance.UpdateAimUI(false);
	}
}
