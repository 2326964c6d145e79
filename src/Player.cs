/*
 * Drives the player character: it waits for the game to start, finds its on-screen joystick
 * controls and the goal one per frame, then moves and turns the character from joystick or
 * keyboard input. Jumps run on a fixed timeline and end in a landing probe. UpdateStep casts down
 * to find the tile underfoot, calls its StepOn and StepOff, and either parents the player to it or
 * starts a fall. The static flags dead, falling, isJumping and lever are shared with the tiles,
 * which read isJumping and set lever. Death by falling below y -1 or by the dead flag reloads the
 * scene after 3 seconds.
 */
using UnityEngine;

public class Player : MonoBehaviour {
		
	public static bool dead;
	public static bool falling;
	public static bool isJumping;
	/// <summary>
	/// Set by a Lever tile while the player is within its reach; when non-null, the lever button
	/// replaces the jump button.
	/// </summary>
	public static TileScript lever;
	
	public AudioClip goalSound;
	public AudioClip fallSound;
	public AudioClip dieSound;
	public AudioClip jumpSound;
	public AudioClip landSound;
	public GameObject dustParticle;
	
	private bool ankhCollected;
	private bool deathSequence;
	private bool soundPlayed;
	private float deathCounter;
	private float jumpCount;
	private float wait;
	private GameObject jumpObject;
	private GameObject buttonObject;
	private Quaternion rotation;
	private RaycastHit rayHit;
	private LayerMask layerMask;
	private Rigidbody body;
	private Transform myTransform;
	private Transform goal;
	private Transform mesh;
	private Joystick control;
	private Joystick button;
	private Joystick leverButton;
	private TileScript oldTileScript;
	private TileScript newTileScript;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
		body = rigidbody;
		mesh = transform.Find("Mesh");
		// Bit mask for layer 8 only, so the downward raycast in UpdateStep sees only colliders on
		// that layer.
		layerMask = 1 << 8;

		dead = false;
		falling = false;
		isJumping = false;
		lever = null;
		
		myTransform.eulerAngles = new Vector3(0, myTransform.eulerAngles.y, 0);
		
		mesh.animation["Idle"].speed = 0.2f;
		mesh.animation["Jump"].speed = 0.4f;
		mesh.animation["Death"].speed = 0.4f;
		mesh.animation["Jump"].wrapMode = WrapMode.Once;
		mesh.animation["Death"].wrapMode = WrapMode.ClampForever;
		
		mesh.animation.Play("Idle");
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameLogic.hasStarted) return;
		
		if (GameLogic.onLift){
			mesh.animation.Play("Idle");
			return;
		}
		
		// Each missing reference is looked up on its own frame and the frame ends there, so
		// movement starts only once every reference has been found.
		if (!control){
			control = GameObject.Find("JoystickControl").GetComponent<Joystick>();
			return;
		}
		if (!button){
			button = GameObject.Find("JoystickButton").GetComponent<Joystick>();
			jumpObject = button.gameObject;
			return;
		}
		if (!buttonObject){
			buttonObject = GameObject.Find("JoystickButton2");
			leverButton = buttonObject.GetComponent<Joystick>();
			return;
		}
		// After the goal is collected and destroyed, ankhCollected stops this from searching for
		// it again.
		if (!ankhCollected && !goal){
			goal = GameObject.FindGameObjectWithTag("Goal").transform;
			return;
		}
			
		// Damps physics velocity by 10% per frame; body becomes null once a fall destroys it.
		if (body)
			body.velocity *= 0.9f;
		
		if (dead){
			// Runs once per death: it plays the death animation unless the player is falling, then
			// counts 3 seconds down before reloading the current scene. The code below still runs
			// this frame, so a falling player keeps sinking.
			if (!deathSequence){
				if (!falling){
					mesh.animation.Play("Death");
					if (dieSound)
						audio.PlayOneShot(dieSound);
				}
				deathSequence = true;
				deathCounter = 3f;
			}
			if (deathCounter > 0){
				deathCounter -= Time.deltaTime;
			}
			else{
				Application.LoadLevel(Application.loadedLevelName);
			}
		}
			
		// A falling player sinks 5 units per second down to y -15; otherwise height is pinned at
		// 1, which keeps the y <= -1 death check below from firing.
		if (falling){
			if (myTransform.position.y > -15){
				myTransform.Translate(-Vector3.up * Time.deltaTime * 5f, Space.World);
			}
		}
		else {
			myTransform.position = new Vector3(myTransform.position.x, 1f, myTransform.position.z);
		}
		
		if (GameLogic.onLift || dead) return;
		
		if (lever){
			buttonObject.SetActive(true);
			jumpObject.SetActive(false);
		}
		else{
			buttonObject.SetActive(false);
			jumpObject.SetActive(true);
		}
		
		
		// control.position holds the joystick deflection, and the keyboard axes are added to it so
		// either input moves the player.
		if (!isJumping){
			control.position.y += Input.GetAxis("Vertical");
			control.position.x += Input.GetAxis("Horizontal");
			
			if (control.position.y != 0){
				mesh.animation["Walk"].speed = control.position.y * 1.5f;
				mesh.animation.Play("Walk");
				// While walking, the ground underfoot is probed every 0.1 seconds rather than
				// every frame.
				if (wait > 0f){
					wait -= Time.deltaTime;
				}
				else{
					wait = 0.1f;
					UpdateStep(false);
				}
			}
			else {
				wait = 0f;
				mesh.animation.Play("Idle");
			}
			
			// Caps backward input, so backing up tops out at 0.75 units per second against 1.5
			// forward at full deflection.
			if (control.position.y < -0.5f){
				control.position.y = -0.5f;
			}
			
			myTransform.Translate(Vector3.forward * control.position.y * Time.deltaTime * 1.5f);
			myTransform.Rotate(Vector3.up * control.position.x * Time.deltaTime * 150f);
			
			
			if (lever){
				if (leverButton.tapCount > 0 || Input.GetKeyDown("l")){
					lever.Activate();
					// Cleared after one use; the Lever tile sets it again next frame if the player
					// is still in range, and the tile's 1 second cooldown blocks repeats.
					lever = null;
				}
			}
			else if (button.tapCount > 0 || Input.GetKeyDown("l")){
				isJumping = true;
				jumpCount = 0;
				// Unparented so that a moving tile stops carrying the player during the jump.
				myTransform.parent = null;
				mesh.animation.Play("Jump");
				
			}
		}
		else if (jumpCount < 2){
			jumpCount += Time.deltaTime;
			if (jumpCount > .5f){
				myTransform.Translate(Vector3.forward * Time.deltaTime);
				
				if (!soundPlayed){
					if (jumpSound)
						audio.PlayOneShot(jumpSound);
					soundPlayed = true;
				}
			}
		}
		else {
			isJumping = false;
			soundPlayed = false;
			wait = 0f;
			// Landing probes the ground at once with dust and sound, and starts a fall if no tile
			// is below.
			UpdateStep(true);
		}
		
		
		if (goal){
			if (Vector3.Distance(myTransform.position, goal.position) < .9f){
				ankhCollected = true;
				if (goalSound)
					audio.PlayOneShot(goalSound);
				Destroy(goal.gameObject);
			}
		}
			
		
		if (myTransform.position.y <= -1f && !dead){
			dead = true;
			if (fallSound)
				audio.PlayOneShot(fallSound);
		}
	}
	
	void UpdateStep(bool landing){
		// Casts 2 units straight down to find the tile underfoot.
		if (Physics.Raycast(myTransform.position, -Vector3.up, out rayHit, 2f, layerMask)){
			
			falling = false;
			if (landing){
				if (dustParticle){
					Instantiate(dustParticle, myTransform.position - Vector3.up*.5f + myTransform.right * .1f, myTransform.rotation);
					Instantiate(dustParticle, myTransform.position - Vector3.up*.5f - myTransform.right * .1f, myTransform.rotation);
				}
				if (landSound)
				{
					// Pitch is randomized only for this clip and is reset right after.
					audio.pitch = Random.Range(.7f, 1.2f);
					audio.PlayOneShot(landSound);
					audio.pitch = 1f;
				}
			}
			
			// StepOff lags one probe behind. Moving from tile A to tile B calls B.StepOn at once.
			// A.StepOff comes on the next probe that still finds B, because A then sits in
			// oldTileScript and differs from newTileScript.
			if (oldTileScript){
				if (oldTileScript != newTileScript){
					oldTileScript.StepOff();
				}
				oldTileScript = null;
			}
			if (newTileScript) oldTileScript = newTileScript;
				
			newTileScript = rayHit.transform.gameObject.GetComponent<TileScript>();
			if (newTileScript){
				newTileScript.StepOn();
				// A tile that allows parenting carries the player along with its movement.
				if (newTileScript.canParent){
					myTransform.parent = newTileScript.gameObject.transform;
				}
				else {
					myTransform.parent = null;
				}
			}
			else {
				myTransform.parent = null;
				
			}
						
		}
		else{
			falling = true;
			myTransform.parent = null;
			// Removing the rigidbody leaves the sinking translation in Update as the only motion.
			Destroy(body);
		}
		
	}
}
