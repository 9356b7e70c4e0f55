/*
 * Sets each star sprite in a row from a white count and a blue count.
 */
using UnityEngine;

public class Grid_Detail_Star : MonoBehaviour {
	
	public UISprite[] UISpriteList;
	public string Star_BlueStr;
	public string Star_WhiteStr;
	public string Star_GrayStr;
	public string Star_RedStr;
	
	public void SetStars(int theWhite,int theBlue)
	{
		for(int i=0; i < UISpriteList.Length; i ++)
		{			
			// When blue exceeds white, stars from the white count up to the blue count are blue;
			// for example, white 1 and blue 3 give white, blue, blue, gray.
			if(i < theWhite)
			{
				UISpriteList[i].spriteName = Star_WhiteStr;
			}
			else if(i < theBlue)
			{
				UISpriteList[i].spriteName = Star_BlueStr;
			}
			else
			{
				UISpriteList[i].spriteName = Star_GrayStr;
			}
			
			// When blue is nonzero and below white, the stars between the two counts turn red; for
			// example, white 4 and blue 2 give white, white, red, red, gray.
			if((theBlue < theWhite) && (i >= theBlue) && (i < theWhite) && (theBlue != 0))
			{
				UISpriteList[i].spriteName = Star_RedStr;
			}
		}
	}
	
}
