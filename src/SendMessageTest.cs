using UnityEngine;

public class SendMessageTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Reached only by name through SendMessage; renaming breaks such callers.
	/// </summary>
	void Die()
	{
		MainGUIManager.instance.OpenUpgradesTab();
	}
	
	void Open()
	{
		MainGUIManager.instance.OpenUpgradesTab();
	}
}
