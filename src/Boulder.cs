/*
 * Moves a boulder by hand: each frame a downward layer-8 raycast of rayDistance decides whether it
 * is airborne, and yVel and zVel are applied with Translate. Each of the first three bounces plays
 * a sound, spawns a particle and shakes the camera. After that it rolls along local z until it
 * drops below y -20 and is destroyed, and it kills the player whenever it is within 0.5 units.
 */
using UnityEngine;

public class Boulder : MonoBehaviour {
	public AudioClip impactSound;
	public GameObject particle;
	
	public float rayDistance;
	
	private GameObject rollingSound;
	
	private Transform myTransform;
	private Transform playerTransform;
	private Transform mesh;
	
	private float yVel;
	private float zVel;
	private float wait;
	
	private int bounces;
	
	private LayerMask layerMask;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
		mesh = transform.Find("Mesh");
		mesh.Rotate(Vector3.forward*90);
		rollingSound = transform.Find("RollingSound").gameObject;
		rollingSound.SetActive(false);
		layerMask = 1 << 8;
	}
	
	void Update () {
		if(!Physics.Raycast(myTransform.position, -Vector3.up, rayDistance, layerMask)) {
			rollingSound.SetActive(false);
			if(yVel>-10)
				yVel-=(Time.deltaTime*8);
			if(bounces==3)
				zVel*=0.85f;
		} else {
			if(wait>0) {
				wait-=Time.deltaTime;
			} else {
				// On contact the vertical speed flips and halves, e.g. -8 becomes 4; the 0.05 s
				// wait holds off the next flip so the boulder can climb out of ray range.
				yVel = -yVel*0.5f;
				if(bounces<3) {
					wait = 0.05f;
					bounces++;
					if(impactSound)
						audio.PlayOneShot(impactSound);
					if(particle)
						Instantiate(particle, myTransform.position-(Vector3.up*0.5f), myTransform.rotation);
					if(bounces==3&&rollingSound) {
						rollingSound.SetActive(true);
						CameraControl.shake = true;
						CameraControl.shakeTime = 0.25f;
						CameraControl.shakeDistance = 0.002f;
					}
					CameraControl.shake = true;
					CameraControl.shakeTime = 0.25f;
					CameraControl.shakeDistance = 0.005f;
				} else {
					// From the fourth contact on it stays level and speeds up toward -5 along
					// local z, at 5 per second.
					yVel = 0;
					
					if(zVel>-5)
						zVel-=(Time.deltaTime*5);
				}
			}
		}
		
		myTransform.Translate(Vector3.up*Time.deltaTime*yVel, Space.World);
		myTransform.Translate(Vector3.forward*Time.deltaTime*zVel);
		
		mesh.Rotate(-Vector3.up*Time.deltaTime*zVel*80);
		
		if(myTransform.position.y <= -20) {
			Destroy(gameObject);
		}
		
		if(!playerTransform) {
			playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		} else {
			if(Vector3.Distance(playerTransform.position, myTransform.position) < 0.5f) {
				Player.dead = true;
			}
		}
	}
}
