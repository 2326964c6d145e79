/*
 * Each frame resizes a GUI texture to 1/1.2 of the screen width and 1/2.6 of its height, centred
 * horizontally against the top edge.
 */
using UnityEngine;

public class Example : MonoBehaviour {
	private Rect inset;
	
	void Start() {
		inset = guiTexture.pixelInset;
		transform.position = Vector3.zero;
	}
	
	void Update() {
		guiTexture.pixelInset = inset;
		inset.x = Screen.width / 2 - inset.width / 2;
		inset.y = Screen.height - inset.height;
		inset.width = Screen.width / 1.2f;
		inset.height = Screen.height / 2.6f;
	}
}
