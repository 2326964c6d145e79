/*
 * Once the player is found, flies forward at 5 units per second. It is removed outside -6.5 to 6.5
 * on x or z, or when it comes within 0.4 of the player, which also plays the hit sound and kills
 * the player.
 */
using UnityEngine;

public class Dart : MonoBehaviour {
	public AudioClip hitSound;
	private Transform myTransform;
	private Transform playerTransform;
	
	void Start() {
		myTransform = transform;
		myTransform.eulerAngles = new Vector3(0, myTransform.eulerAngles.y, 0);
	}
	
	void Update() {
		if(!playerTransform) {
			playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		} else {
			myTransform.Translate(Vector3.forward*Time.deltaTime*5);
			
			if(myTransform.position.x <= -6.5f || myTransform.position.x >= 6.5f)
				Destroy(gameObject);
			
			if(myTransform.position.z <= -6.5f || myTransform.position.z >= 6.5f)
				Destroy(gameObject);
			
			if(Vector3.Distance(playerTransform.position, myTransform.position) < 0.4f) {
				if(hitSound)
					AudioSource.PlayClipAtPoint(hitSound, myTransform.position);
				Player.dead = true;
				Destroy(gameObject);
			}
		}
	}
}
