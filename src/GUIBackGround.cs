/*
 * Adds a GUITexture when woken, then at Start shows the assigned texture as a screen-sized
 * background, sized in pixels through a zero scale.
 */
using UnityEngine;

public class GUIBackGround : MonoBehaviour {
	
// texture shown as the background
public Texture2D mtexture;
	
	void Awake () {
		gameObject.AddComponent<GUITexture>();
	}
	
	void Start () {
		guiTexture.texture = mtexture;
		
		transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		transform.localPosition = new Vector3(0.0f, 0.0f, 25);
		
		guiTexture.pixelInset = new Rect(65,0,Screen.width,Screen.height);
	}
}
