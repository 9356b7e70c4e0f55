/*
 * Start makes this renderer use the same shared material array as TargetRender.
 */
using UnityEngine;

public class SharedM : MonoBehaviour {
	
	public Renderer TargetRender;

	void Start () {
		
		gameObject.renderer.sharedMaterials = TargetRender.sharedMaterials; 
	}
	
	void SharedMaterial() {
		
		gameObject.renderer.materials = TargetRender.sharedMaterials; 
	}
}
