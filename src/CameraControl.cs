/*
 * Drives the camera and a black full-screen fade quad whose alpha, currentAlpha, also sets
 * listener volume and is read by GameLogic's GUI. On the title it fades in after 0.5 s, and once
 * loadLevel is set it fades out and loads the chosen scene. In play it follows the player's Target
 * child and fades out when the player dies or boards the lift. It runs shakes requested through
 * the static shake fields or by its own random quake timer.
 */
using UnityEngine;
using System.Collections;

public class CameraControl : MonoBehaviour {
	public static bool loadLevel;
	public static bool shake;
	public static float shakeTime;
	public static float shakeDistance;
	public static float currentAlpha;
	
	public AudioClip rumbleSound;
	
	public bool onTitle;
	
	private float quakeWait;

	private float startTime;
	private float rumbleLength;
	
	private float wait;
	
	private Transform myTransform;
	private Transform playerTransform;
	private Transform targetPosition;
	
	private GameObject fadeQuad;
	
	private Material currentColor;
	private Color fogColor;
	
	void Start() {
		loadLevel = false;
		
		myTransform = transform;
		
		rumbleLength = rumbleSound.length;
		quakeWait = Random.Range(30f, 120f);
		
		fadeQuad = transform.Find("Fade").gameObject;
		
		currentAlpha = 1f;
		currentColor = fadeQuad.renderer.material;
		
		fogColor = new Color(0.04f, 0.025f, 0.010f, 1);
		
		camera.backgroundColor = fogColor;
		camera.farClipPlane = 100;
		camera.nearClipPlane = 0.4f;
		RenderSettings.fog = true;
		RenderSettings.fogMode = FogMode.Linear;
		RenderSettings.fogStartDistance = 0f;
		RenderSettings.fogEndDistance = 9f;
		RenderSettings.fogColor = fogColor;
		RenderSettings.ambientLight = new Color(0.5f, 0.5f, 0.5f, 1);
	}
	
	void LateUpdate() {
		AudioListener.volume = 1-currentAlpha;
		
		if(onTitle) {
			if(loadLevel) {
				if(currentAlpha < 1) {
					// Alpha moves by 0.5 per second, so a full fade takes two seconds; the scene
					// loads only after alpha reaches 1.
					currentAlpha += Time.deltaTime*0.5f;
					currentColor.color = new Color(0, 0, 0, currentAlpha);
				} else {
					Application.LoadLevel(Title.difficultySelected+Title.levelSelected);
				}
			} else {
				wait += Time.deltaTime;
				if(currentAlpha > 0 && wait>0.5f) {
					currentAlpha -= Time.deltaTime*0.5f;
					currentColor.color = new Color(0, 0, 0, currentAlpha);
				}
			}
		} else {
			if(!playerTransform) {
				playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
				targetPosition = playerTransform.Find("Target");
				
				// On the first frame after the player is found, the camera snaps to the target
				// instead of easing in from its scene position.
				myTransform.position = targetPosition.position;
			} else {
				if(!Player.dead&&!GameLogic.onLift) {
					myTransform.LookAt(playerTransform.position+Vector3.up*0.5f);
					myTransform.position = Vector3.Lerp(myTransform.position, targetPosition.position+Vector3.up, Time.deltaTime*2.0f);
					// Rebuilds the rotation around the player's up vector so the camera rolls with
					// the player.
					myTransform.rotation = Quaternion.LookRotation(myTransform.rotation*Vector3.forward, playerTransform.rotation*Vector3.up);
					
					wait += Time.deltaTime;
					if(currentAlpha > 0 && wait>0.5f) {
						currentAlpha -= Time.deltaTime*0.5f;
						currentColor.color = new Color(0, 0, 0, currentAlpha);
					}
				} else {
					if(currentAlpha < 1) {
						currentAlpha += Time.deltaTime*0.5f;
						currentColor.color = new Color(0, 0, 0, currentAlpha);
					}
					// Returning here skips quakes and shakes while the screen fades out.
					return;
				}
				
				if(quakeWait>0) {
					quakeWait-=Time.deltaTime;
				} else {
					quakeWait = Random.Range(30f, 120f);
					
					shakeTime = rumbleLength;
					shakeDistance = 0.05f;
					shake = true;
					
					if(rumbleSound)
						audio.PlayOneShot(rumbleSound);
				}
				if(shake)
					StartCoroutine(Shake());
			}
		}
	}
	
	IEnumerator Shake() {
		startTime = Time.time;
		// Clearing the flag before the first yield keeps the next LateUpdate from starting another
		// shake unless a script sets the flag again; each frame then jitters the position and
		// shrinks the distance by 0.5 percent.
		shake = false;
		while(Time.time < startTime + shakeTime) {
			myTransform.position = myTransform.position + Random.insideUnitSphere * shakeDistance;
			shakeDistance*=0.995f;
			yield return 0;
		}
	}
}
