/*
 * Static helpers for NGUI screens and level numbering: switching which child panel is shown,
 * scrolling a panel to an item, toggling a "new" badge, and turning a stage and level pair into
 * one running level number.
 */
using UnityEngine;

public class Game_Utility : MonoBehaviour {

	public static void OpenUIPanel(GameObject theParentPanelGO, GameObject thePanelGO)
	{
		// Siblings are hidden first, so only the requested panel stays active under the parent; a
		// panel that is not a child is still activated.
		DeactiveOtherChild(theParentPanelGO, thePanelGO);
		thePanelGO.SetActive(true);
	}
	
	public static void SetScrollViewOffset(UIPanel theSV, GameObject theItem)
	{
		// The panel and its clip offset move by opposite amounts, so the visible window stays put
		// while the item's y lands at the clip origin.
		theSV.transform.localPosition = new Vector3(theSV.transform.localPosition.x, 
			-theItem.transform.localPosition.y, theSV.transform.localPosition.z);
		
		theSV.clipOffset = new Vector2(0, theItem.transform.localPosition.y);
	}
	
	// 关闭New信息
	public static void SwitchUINewSign(GameObject theGO, bool theB)
	{
		// Question: 严格来说这可以算做UI和逻辑结合在一起了
		Transform findT = theGO.transform.Find("Sprite_NewSign");
		if (null != findT)
		{
			findT.gameObject.SetActive(theB);
		}
	}
	
	public static void DeactiveOtherChild(GameObject theParent, GameObject theChild)
	{
		int childnum = theParent.transform.childCount;
		
		for (int i = 0; i < childnum; ++i)
		{
			Transform tempT = theParent.transform.GetChild(i);
			// Only direct children are visited; if theChild is not among them, every child is
			// hidden.
			if (theChild != tempT.gameObject)
			{
				tempT.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Both inputs are 1-based, and so is the result. With 10 levels per stage, stage 2, level 3 gives
	/// 10 + 3 = 13.
	/// </summary>
	public static int GetLevelIndex(int theStageIndex, int theLevelIndex)
	{
		int tempIndex = 0;
		
		// Adds up LevelNum of every stage before theStageIndex, reading BasicStageData from index
		// 0; a stage index of 1 or less adds nothing and returns theLevelIndex.
		for (int i = 0; i < theStageIndex - 1; ++i)
		{
			tempIndex += Game_Common.LevelsDataManager.BasicStageData[i].LevelNum;
		}
		
		return tempIndex + theLevelIndex;
	}
	
}
