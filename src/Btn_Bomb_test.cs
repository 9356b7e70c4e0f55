using UnityEngine;

/// <summary>
/// Test button that heals the object tagged Player by 10.
/// </summary>
public class Btn_Bomb_test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnClick()
	{
		// Needs an object tagged Player that carries AddHealth.
		GameObject.FindWithTag("Player").GetComponent<AddHealth>().Add(10);
	}
}
