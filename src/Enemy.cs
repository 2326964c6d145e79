/*
 * Runs five enemy behaviours chosen by enemyType, reusing the same timer and flag fields as each
 * kind's state. Start places the enemy and sets its animation speeds. Update does nothing until
 * GameLogic.hasStarted, spends one frame finding the player, then kills the player within 0.5
 * units and runs the branch for the enemy's kind. Mummy and Ancient act only after
 * GameLogic.exitActive; both walk while a layer-8 raycast below finds something, and otherwise tip
 * over and fall until they are destroyed below y -20.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public enum EnemyType {Spider = 1, Bat, Mummy, Ancient, Ghost};
	
	[HideInInspector] public bool activated;
	
	public int dir;
	
	public EnemyType enemyType = EnemyType.Spider;
	
	public AudioClip soundA;
	public AudioClip soundB;
	
	private LayerMask layerMask;
	
	private Transform myTransform;
	private Transform playerTransform;
	private Transform tomb;
	private Transform mesh;
	
	private float wait;
	private float turnWait;
	
	private Quaternion rotation;
	
	private bool walking;
	private bool turned;
	private bool died;
	private bool waited;
	
	private Vector3 startPos;
	
	void Start() {
		myTransform = transform;
		switch (enemyType) {
			case EnemyType.Spider:
				wait = 1;
				mesh = transform.Find("Spider");
				
				myTransform.Rotate(Vector3.forward*Random.Range(0, 360));
				
				// A spider with dir 1 starts at the top, y 3, so its first Update turns it
				// downward; any other dir starts it at the bottom, y 1.
				if(dir==1) {
					myTransform.position = new Vector3(myTransform.position.x, 3, myTransform.position.z);
				} else {
					myTransform.position = new Vector3(myTransform.position.x, 1, myTransform.position.z);
				}
				break;
			case EnemyType.Bat:
				myTransform.position = new Vector3(myTransform.position.x, 1, myTransform.position.z);
				
				mesh = transform.Find("Bat");
				
				mesh.animation["Default Take"].speed = 2;
				break;
			case EnemyType.Mummy:
				layerMask = 1 << 8;
				
				tomb = transform.Find("Tomb");
				mesh = transform.Find("Mesh");
				
				mesh.animation["WakeUp"].speed = 0.25f;
				mesh.animation["Walk"].speed = 0.25f;
				
				mesh.gameObject.SetActive(false);
				// Unparenting the tomb leaves it in place when the mummy walks off.
				tomb.parent = null;
				break;
			case EnemyType.Ancient:
				wait = 2;
				layerMask = 1 << 8;
				
				// Point half a unit ahead of the start; after reaching an edge, the patrol turns
				// back to face it.
				startPos = myTransform.position+(myTransform.forward*0.5f);
				
				mesh = transform.Find("Mesh");
				
				mesh.animation["Idle"].speed = 0.25f;
				mesh.animation["Walk"].speed = 0.25f;
				mesh.animation["Charge"].speed = 0.75f;
				mesh.animation["Prepare"].speed = 0.4f;
				break;
			case EnemyType.Ghost:
				transform.Find("Ghost").animation["Idle"].speed = 0.1f;
				break;
		}
	}
	
	void Update() {
		if(!GameLogic.hasStarted)
			return;
		
		if(!playerTransform) {
			playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
			return;
		} else {
			if(Vector3.Distance(playerTransform.position, myTransform.position) < 0.5f) {
				Player.dead = true;
			}
		}
		
		switch (enemyType) {
			case EnemyType.Spider:
				// dir 1 climbs to y 3 and any other value descends to y 1, each leg at 1 unit per
				// second after a 1 s pause; Default Take plays forward on the way down and
				// backward from its end on the way up.
				if(dir==1) {
					if(myTransform.position.y<3) {
						if(wait > 0) {
							wait-=Time.deltaTime;
						} else {
							myTransform.Translate(Vector3.up*Time.deltaTime, Space.World);
						}
					} else {
						dir = -1;
						wait = 1;
						
						mesh.animation["Default Take"].speed = 0.25f;
						mesh.animation["Default Take"].time = 0;
						mesh.animation.Play();
					}
				} else {
					if(myTransform.position.y>1) {
						if(wait > 0) {
							wait-=Time.deltaTime;
						} else {
							myTransform.Translate(-Vector3.up*Time.deltaTime, Space.World);
						}
					} else {
						dir = 1;
						wait = 1;
						
						mesh.animation["Default Take"].speed = -0.25f;
						mesh.animation["Default Take"].time = mesh.animation["Default Take"].length;
						mesh.animation.Play();
					}
				}
				break;
			case EnemyType.Bat:
				// Setting this flag is how GameLogic learns the level has bats and turns on their
				// sound.
				GameLogic.bats = true;
				// Turns dir times 50 degrees per second while moving forward 1 unit per second
				// with a 0.2 sine bob, so the bat flies in circles.
				myTransform.Rotate(Vector3.up*Time.deltaTime*dir*50);
				myTransform.Translate(new Vector3(0, Mathf.Sin(Time.time)*0.2f, 1)*Time.deltaTime);
				break;
			case EnemyType.Mummy:
				if(!GameLogic.exitActive)
					return;
				
				// CanSeePlayer checks only the angle, so the mummy wakes once it faces within 10
				// degrees of the player, whatever lies between them.
				if(CanSeePlayer()&&!activated) {
					mesh.gameObject.SetActive(true);
					activated = true;
					wait = 2;
					
					if(soundA)
						audio.PlayOneShot(soundA);
					
					tomb.animation["Default Take"].speed = 0.25f;
					tomb.animation.Play();
					mesh.animation.Play("WakeUp");
				}
				
				// After waking there is a 2 s wait, then walking is set and 2 s more pass; then it
				// walks, and after one more second the tomb animation plays once in reverse.
				if(activated) {
					if(wait > 0) {
						wait -= Time.deltaTime;
					} else {
						if(!walking) {
							walking = true;
							wait = 2;
						} else {
							if(!turned) {
								if(turnWait<1) {
									turnWait+=Time.deltaTime;
								} else {
									turned = true;
									
									if(soundA)
										audio.PlayOneShot(soundA);
									
									tomb.animation["Default Take"].speed = -0.25f;
									tomb.animation["Default Take"].time = tomb.animation["Default Take"].length;
									tomb.animation.Play();
								}
							}
							
							mesh.animation.Play("Walk");
							
							// The probe sits 0.3 behind centre, so the mummy keeps walking until
							// its back has passed the edge, then falls, playing soundB once.
							if(Physics.Raycast(myTransform.position-(myTransform.forward*0.3f), -Vector3.up, 2, layerMask)) {
								myTransform.Translate(Vector3.forward*Time.deltaTime*0.2f);
							} else {
								myTransform.Rotate(-Vector3.left*Time.deltaTime*50);
								myTransform.Translate(-Vector3.up*Time.deltaTime*5, Space.World);
								if(!died) {
									died = true;
									if(soundB)
										audio.PlayOneShot(soundB);
								}
							}
						}
					}
				}
				break;
			case EnemyType.Ancient:
				if(!GameLogic.exitActive)
					return;
				
				if(activated) {
					if(wait > 0) {
						wait -= Time.deltaTime;
					} else {
						// On activation it plays Prepare for 1.5 s, then soundA and 0.25 s more,
						// then charges at 0.75 units per second.
						if(!walking) {
							walking = true;
							wait = 0.25f;
							
							if(soundA)
								audio.PlayOneShot(soundA);
						} else {
							mesh.animation.Play("Charge");
							
							if(Physics.Raycast(myTransform.position-(myTransform.forward*0.3f), -Vector3.up, 2, layerMask)) {
								myTransform.Translate(Vector3.forward*Time.deltaTime*0.75f);
							} else {
								myTransform.Rotate(-Vector3.left*Time.deltaTime*50);
								myTransform.Translate(-Vector3.up*Time.deltaTime*5, Space.World);
								if(!died) {
									died = true;
									if(soundB)
										audio.PlayOneShot(soundB);
								}
							}
						}
					}
				} else {
					// In the patrol, turnWait counts down a 2.5 s turn that slerps to face
					// startPos.
					if(turnWait>0) {
						turnWait-=Time.deltaTime;
						
						rotation = Quaternion.LookRotation(startPos-myTransform.position);
						
						myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rotation, Time.deltaTime*2.0f);
						
						mesh.animation.Play("Idle");
					} else {
						// This probe is 0.6 ahead, so the patrol notices an edge before reaching
						// it, while the charge uses a rear probe and runs off.
						if(Physics.Raycast(myTransform.position+(myTransform.forward*0.6f), -Vector3.up, 2, layerMask)) {
							if(CanSeePlayer()&&!activated) {
								activated = true;
								
								wait = 1.5f;
								
								turned = true;
								turnWait = 0;
								
								mesh.animation.Play("Prepare");
							}
							
							if(wait > 0) {
								wait-=Time.deltaTime;
							} else {
								if(!activated) {
									mesh.animation.Play("Walk");
									myTransform.Translate(Vector3.forward*0.25f*Time.deltaTime);
									
									turned = false;
								}
							}
						} else {
							// At an edge, waited makes the 3 s idle start only once; when the idle
							// ends, turned starts a single turn, and walking again clears turned
							// for the next edge.
							if(!waited) {
								wait = 3;
								waited = true;
								mesh.animation.Play("Idle");
							}
							
							if(wait > 0) {
								wait-=Time.deltaTime;
							} else {
								if(!turned) {
									turnWait = 2.5f;
									turned = true;
									waited = false;
								}
							}
						}
					}
				}
				break;
			case EnemyType.Ghost:
				if(Player.dead || Player.falling)
					return;
				
				// The ghost eases toward facing the player at slerp rate 5 and drifts at 0.1 units
				// per second, pausing while the player is dead or falling.
				rotation = Quaternion.LookRotation(playerTransform.position-myTransform.position);
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rotation, Time.deltaTime*5.0f);
				
				myTransform.Translate(Vector3.forward*Time.deltaTime*0.1f);
				break;
		}
		
		if(myTransform.position.y <= -20) {
			Destroy(gameObject);
		}
	}
	
	private bool CanSeePlayer() {
		if(Vector3.Angle(playerTransform.position-myTransform.position, myTransform.forward) <= 10) {
			return(true);
		} else {
			return(false);
		}
	}
}
