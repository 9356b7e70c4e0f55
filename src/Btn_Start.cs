/*
 * Opens the level selection scene "Tabs_Level".
 */
using UnityEngine;

public class Btn_Start : MonoBehaviour {

    void OnClick()
    {


        LevelStream.LoadLevel("Tabs_Level",false);

    }

	
}
