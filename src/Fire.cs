/*
 * About every 0.01 seconds, gives the flame a random scale and yaw at a fixed 270-degree pitch,
 * and hides its renderer while the player is dead.
 */
using UnityEngine;

public class Fire : MonoBehaviour {
	private float frameWait;
	
	private Transform myTransform;
	
	void Start() {
		myTransform = transform;
	}
	
	void Update() {
		if(Player.dead) {
			renderer.enabled = false;
			return;
		}
		
		if(frameWait < 0.01f) {
			frameWait += Time.deltaTime;
		} else {
			frameWait = 0;
			
			myTransform.localScale = new Vector3(Random.Range(0.8f, 1.5f), Random.Range(0.8f, 1.5f), Random.Range(2f, 2.5f));
			myTransform.eulerAngles = new Vector3(270, Random.Range(0f, 360f), 0);
		}
		
		renderer.enabled = true;
	}
}
