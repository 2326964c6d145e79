/*
 * Gives each floor tile the behaviour chosen by tileType. Start sets up its initial pose, and
 * Update animates it after the game starts. The player calls StepOn and StepOff as it walks, and
 * calls Activate on a lever. Switch and Lever tiles activate their attached traps and negate dir
 * on their attached tiles, which is how Bridge, Moving, Fade and Lever tiles are driven remotely.
 */
using UnityEngine;

public class TileScript : MonoBehaviour {
	
	public enum TileType
	{
		Fall = 1,
		Fade = 2,
		Post = 3,
		Switch = 4,
		Moving = 5,
		Bridge = 6,
		Lever = 7,
		Solid = 8
	};
	
	public TileType tileType = TileType.Solid;
	/// <summary>
	/// Its meaning depends on type: fade phase, movement direction, bridge raised when 1, or lever
	/// handle side.
	/// </summary>
	public int dir = 0;
	
	/// <summary>
	/// Only honoured on Switch tiles; Start clears it on every other type. On an ankh switch the
	/// trigger moves from StepOn to StepOff.
	/// </summary>
	public bool ankhTile = false;
	[HideInInspector]
	public bool canParent = false;
	public AudioClip stepOnSound;
	public AudioClip stepOffSound;
	public AudioClip clickSound;
	public Trap[] attachedTraps;
	public TileScript[] attachedTiles;
	
	private Transform myTransform;
	private Transform switchTransform;
	private Transform playerTransform;
	private LayerMask layerMask;
	
	private bool falling;
	private bool stepped;
	
	private float alpha;
	private float wait;
	
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
		
		switch (tileType){
			case TileType.Fall:
			case TileType.Post:
			case TileType.Solid:
				// Rotates the tile by 0, 90, 180 or 270 degrees, except the object named
				// TileStart.
				if (gameObject.name != "TileStart"){
					myTransform.Rotate(Vector3.up * Random.Range(0,4) * 90, Space.World);
				}
				break;
			case TileType.Fade:
				// Fade cycles alpha between -1 and 2 at 1 unit per second. A tile with dir 1
				// starts hidden and fades in; otherwise it starts visible and fades out. Over the
				// 6 second cycle the collider is on for 4 seconds (alpha 0 to 2 and back).
				if (dir == 1){
					alpha = -1f;
				}
				else {
					alpha = 2f;
				}
				UpdateAlpha();
				break;
			case TileType.Switch:
				// Inverted mask: the switch's upward ray sees every layer except 8.
				layerMask = 1 << 8;
				layerMask = ~layerMask;
				switchTransform = transform.Find("Switch");
				break;
			case TileType.Moving:
				layerMask = 1 << 8;
				canParent = true;
				break;
			case TileType.Bridge:
				if (dir == 1){
					myTransform.position = new Vector3(myTransform.position.x, 0, myTransform.position.z);
				}
				else {
					myTransform.position = new Vector3(myTransform.position.x, -5f, myTransform.position.z);
				}
				break;
			case TileType.Lever:
				switchTransform = transform.Find("Switch");
				// Puts the handle at -30 degrees for dir 1 and +30 for dir -1, the same resting
				// angles Update drives it to.
				switchTransform.Rotate(-Vector3.up * dir * 30);
				break;
			
		}
		
		if (tileType != TileType.Switch){
			ankhTile = false;	
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameLogic.hasStarted) return;
			
		switch (tileType){
			case TileType.Fall:
				if (falling){
					myTransform.Translate(-Vector3.up * Time.deltaTime * 5f, Space.World);
					if (myTransform.position.y <= -10){
						Destroy(gameObject);
					}
				}
				break;
			case TileType.Fade:
				if (dir == 1){
					if (alpha > -1f){
						alpha -= Time.deltaTime;
					}
					else{
						dir = 0;
					}
				}
				if (dir == 0){
					if (alpha < 2f){
						alpha += Time.deltaTime;
					}
					else {
						dir = 1;
					}
				}
					UpdateAlpha();
				
				break;
			
			case TileType.Post:
				if (falling){
					myTransform.Translate(-Vector3.up * Time.deltaTime * 1f, Space.World);
					myTransform.Rotate(new Vector3(5, 5, 5) * Time.deltaTime);
					if (myTransform.position.y <= -10){
						Destroy(gameObject);
					}
				}
				break;
			
			case TileType.Switch:
				// StepOn and StepOff each reset wait to 0, so the plate is re-polled every 0.2
				// seconds. Polling pauses while the player is jumping.
				if (wait < .2f){
					wait += Time.deltaTime;
				}
				else{
					if (Player.isJumping)
						return;
						
					if (Physics.Raycast(switchTransform.position, Vector3.up, 0.75f, layerMask)){
						StepOn();
					}
					else {
						StepOff();
					}
					
					if (stepped){
						// The plate slides between local z 0.28 (pressed) and 0.36 (raised).
						if (switchTransform.localPosition.z > 0.28f)
							switchTransform.Translate(-Vector3.up * Time.deltaTime, Space.World);
					}
					else if (switchTransform.localPosition.z < 0.36f){
						switchTransform.Translate(Vector3.up * Time.deltaTime, Space.World);
					}
					
				}
				break;
			case TileType.Moving:
				myTransform.Translate(Vector3.up * dir * Time.deltaTime * 0.5f);
				// Casts 0.5 units ahead in the travel direction from half a unit above the centre,
				// and reverses when it hits layer 8.
				if (Physics.Raycast(myTransform.position + Vector3.up * .5f, myTransform.up* dir, .5f, layerMask)){
					dir = -dir;	
				}
				break;
			case TileType.Bridge:
				// A raised bridge rises to just under 0 and a lowered one sinks to -5, both at 2
				// units per second.
				if (dir == 1){
					if (myTransform.position.y < -.01f){
						myTransform.Translate(Vector3.up * Time.deltaTime * 2f, Space.World);
					}
				}
				else {
					if (myTransform.position.y > -5f){
						myTransform.Translate(-Vector3.up * Time.deltaTime * 2f, Space.World);
					}
				}
				break;
			case TileType.Lever:
			
				if (!playerTransform){
					playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
					return;
				}
				if (wait > 0f){
					wait -= Time.deltaTime;
				}
				
				// Registers this lever with the player within 1.3 units, and clears it only if
				// this lever is the one registered, so another lever in range keeps it.
				if (Vector3.Distance(playerTransform.position, myTransform.position) <= 1.3f){
					Player.lever = this;
				}
				else if (Player.lever == this) {
					Player.lever = null;
				}
				
				if (dir == 1){
					// Rotating down from 30 degrees wraps through 0 to 360 and stops below 330,
					// which is -30. The else branch stops once the angle passes +30.
					if (switchTransform.localEulerAngles.y < 35f || switchTransform.localEulerAngles.y > 330)
						switchTransform.Rotate(-Vector3.up * Time.deltaTime * 50f);
				}
				else{
					if (switchTransform.localEulerAngles.y > 300 || switchTransform.localEulerAngles.y < 30)
						switchTransform.Rotate(Vector3.up * Time.deltaTime * 50f);
				}
			
				break;
		}
		
	}
	
	void UpdateAlpha(){
		if (alpha < 0f){
			// A tile below zero alpha is invisible and cannot be stood on.
			collider.enabled = false;
		}
		else{
			collider.enabled = true;
		}
		
		renderer.material.color = new Color(1f, 1f, 1f, Mathf.Clamp01(alpha));
	}
	
	public void Activate(){
		// wait is the 1 second cooldown, counted down in the Lever branch of Update.
		if (Player.dead || wait > 0) return;
		
		dir = -dir;
		wait = 1f;
		if (clickSound)
			audio.PlayOneShot(clickSound);
			
		foreach (Trap t in attachedTraps){
			t.Activate();
		}
		foreach (TileScript t in attachedTiles){
			t.dir = -t.dir;
		}
	}
	
	public void StepOn(){
		wait = 0f;
		// stepped makes repeated StepOn calls from the player's 0.1 second probes trigger only
		// once.
		if (stepped) return;
		if (tileType == TileType.Switch && !ankhTile){
			foreach (Trap t in attachedTraps){
				t.Activate();
			}
			foreach (TileScript t in attachedTiles){
				t.dir = -t.dir;
			}
		}
		
		if (stepOnSound)
			audio.PlayOneShot(stepOnSound);
		stepped = true;
		
	}
	
	public void StepOff(){
		wait = 0f;
		if (!stepped) return;
		switch (tileType){
			// Fall tiles then drop 5 units per second; posts drop 1 unit per second while
			// tumbling. Both are destroyed at y -10.
			case TileType.Fall:
			case TileType.Post:
				falling = true;
				break;
			
			case TileType.Switch:
				if (ankhTile){
					// Leaving an ankh switch also sets the level exit flag.
					GameLogic.exitActive = true;
					foreach (Trap t in attachedTraps){
						t.Activate();
					}
					foreach (TileScript t in attachedTiles){
						t.dir = -t.dir;
					}
				}
				break;
				
		}
		
		if (stepOffSound)
			audio.PlayOneShot(stepOffSound);
		
		stepped = false;
	}
}
