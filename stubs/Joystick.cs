// Stand-in for the touch-pad Joystick script of the engine's mobile assets, written from what
// Player uses: each frame, the touch inside the GUITexture's pixel inset gives position (-1..1 from
// the rect's centre) and tapCount.
using UnityEngine;

public class Joystick : MonoBehaviour {
	public Vector2 position;
	public int tapCount;

	void Update() {
		position = new Vector2(0, 0);
		tapCount = 0;
		Rect inset = guiTexture.pixelInset;
		foreach (Touch touch in Input.touches) {
			Vector2 offset = new Vector2((touch.position.x - inset.x) / inset.width * 2 - 1, (touch.position.y - inset.y) / inset.height * 2 - 1);
			if (offset.x < -1 || offset.x > 1 || offset.y < -1 || offset.y > 1) continue;
			position = offset;
			tapCount = touch.tapCount;
		}
	}
}
