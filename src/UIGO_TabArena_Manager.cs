/*
 * Enabling the arena tab sets the title and the current hierarchy UI.
 */
using UnityEngine;

public class UIGO_TabArena_Manager : MonoBehaviour
{
	private void OnEnable()
	{
		UIGO_MainGUIManager.instance.SetTitle("Arena");
		UIGO_MainGUIManager.instance.SetCurrentHierarchyUI(this.gameObject);
	}	
}
