/*
 * A click fills UILabel_Name with a surname from RandomName.
 */
using UnityEngine;

public class test : MonoBehaviour {
	public UILabel UILabel_Name;

	void Start()
	{
	}

	void Update()
	{
	}

	void OnClick()
	{
		UILabel_Name.text = RandomName.GenerateSurname();
	}
}
