/*
 * Sets the camera's background color and clip planes once at startup.
 */
using UnityEngine;

public class TitleCamera : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		camera.backgroundColor = new Color(.04f, .025f, .01f);
		camera.farClipPlane = 100f;
		camera.nearClipPlane = .4f;	
	}
}
