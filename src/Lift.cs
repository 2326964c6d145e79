/*
 * Holds the lift at y 5 until exitActive, then lowers it at 1.5 units per second to y 0 with sound
 * and a light shake. It waits for the player to come within 0.3 of a Center point one unit above
 * the lift, then carries the player down to -5, sets levelComplete and removes this component.
 */
using UnityEngine;

public class Lift : MonoBehaviour {
	private Transform myTransform;
	private Transform playerTransform;
	private Transform centerPosition;
	
	private GameObject sounds;
	
	void Start() {
		sounds = transform.Find("Sounds").gameObject;
		sounds.SetActive(false);
		
		myTransform = transform;
		myTransform.position = new Vector3(myTransform.position.x, 5, myTransform.position.z);
		
		// Center is parented to the lift so that the boarding point moves with it.
		centerPosition = new GameObject("Center").transform;
		centerPosition.position = myTransform.position+Vector3.up;
		
		centerPosition.parent = myTransform;
	}
	
	void Update() {
		if(!playerTransform) {
			playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		} else {
			if(GameLogic.exitActive) {
				if(!GameLogic.onLift) {
					if(myTransform.position.y>0) {
						myTransform.Translate(-Vector3.up*Time.deltaTime*1.5f, Space.World);
						
						sounds.SetActive(true);
						CameraControl.shake = true;
						CameraControl.shakeTime = 0.1f;
						CameraControl.shakeDistance = 0.002f;
					} else {
						if(Vector3.Distance(playerTransform.position, centerPosition.position) < 0.3f) {
							// Parenting the player makes it ride down with the lift; onLift also
							// makes the camera fade out.
							playerTransform.parent = myTransform;
							GameLogic.onLift = true;
						}
						sounds.SetActive(false);
					}
				} else if(myTransform.position.y>-5) {
					myTransform.Translate(-Vector3.up*Time.deltaTime*1.5f, Space.World);
					
					sounds.SetActive(true);
					CameraControl.shake = true;
				} else {
					GameLogic.levelComplete = true;
					sounds.SetActive(false);
					CameraControl.shake = true;
					CameraControl.shakeTime = 0.1f;
					CameraControl.shakeDistance = 0.002f;
					
					Destroy(this);
				}
			}
		}
	}
}
