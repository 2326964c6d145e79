/*
 * Owns the static level flags that the other scripts read and write. Start resets them, spawns the
 * player one unit above the StartTile, and either starts play at once or shows an intro until a
 * touch or key. Update waits 0.2 s, then enables the bat sound if any bat has set bats. It saves
 * progress and loads nextLevel when levelComplete is set, and hides the buttons once the player is
 * on the lift or dead.
 */
using UnityEngine;

public class GameLogic : MonoBehaviour {
	public static bool exitActive;
	
	public static bool onLift;
	
	public static bool bats;
	
	public static bool levelComplete;
	
	public static bool hasStarted;
	
	public GameObject playerPrefab;
	public GameObject buttons;
	
	public string introText1;
	public string introText2;
	public string introText3;
	
	public string nextLevel;
	
	public GUIStyle customGUI;
	public GUIStyle customGUI2;
	
	private Transform startingTile;
	private bool startedSounds;
	private bool turnedOff;
	
	private float startSoundDelay;
	
	private float introWait;
	
	private GameObject batSource;
	
	private GameObject backdrop;
	
	void Start() {
		useGUILayout = false;
		
		onLift = false;
		exitActive = false;
		bats = false;
		
		levelComplete = false;
		
		hasStarted = false;
		
		batSource = transform.Find("PlayBatSound").gameObject;
		
		backdrop = transform.Find("Backdrop").gameObject;
		
		batSource.SetActive(false);
		
		startSoundDelay = 0.2f;
		
		startingTile = GameObject.FindGameObjectWithTag("StartTile").transform;
		Instantiate(playerPrefab, startingTile.position+Vector3.up, startingTile.rotation);
		
		// An empty introText1 means there is no intro; clearing it later is also how Update and
		// OnGUI learn that the intro is over.
		if(introText1 == string.Empty) {
			backdrop.SetActive(false);
			buttons.SetActive(true);
			hasStarted = true;
		} else {
			buttons.SetActive(false);
		}
		
		nextLevel = "FrontEnd";
	}
	
	void Update() {
		if(startSoundDelay > 0) {
			startSoundDelay-=Time.deltaTime;
			return;
		}
		
		if(!startedSounds) {
			if(bats)
				batSource.SetActive(true);
		
			startedSounds = true;
		}
		
		if(levelComplete) {
			if(nextLevel=="FrontEnd")
				Title.skipTitle = true;
			
			if(Title.levelIntSelected != 15) {
				Title.skipSelect = true;
			} else {
				Title.skipSelect = false;
			}
			
			// Unlock progress only rises: finishing level 4 with 3 stored writes 5, keyed by the
			// difficulty string.
			if(PlayerPrefs.GetInt(Title.difficultySelected) < Title.levelIntSelected+1)
				PlayerPrefs.SetInt(Title.difficultySelected, Title.levelIntSelected+1);
			
			Application.LoadLevel(nextLevel);
		}
		
		if(onLift||Player.dead) {
			if(!turnedOff) {
				turnedOff = true;
				buttons.SetActive(false);
			}
		}
		
		if(introText1 != string.Empty) {
			if(introWait<2) {
				introWait+=Time.deltaTime;
			} else {
				// Input is ignored for the first 2 s of the intro.
				if(Input.touchCount > 0 || Input.anyKeyDown) {
					backdrop.SetActive(false);
					introText1 = string.Empty;
					hasStarted = true;
					buttons.SetActive(true);
				}
			}
		}
	}
	
	void OnGUI() {
		// The layout is written for a 960 by 640 screen and stretched to the real screen size.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/960f, Screen.height/640f, 1));
		
		if(introText1 == string.Empty)
			return;
		
		GUI.color = new Color(1, 1, 1, 1-CameraControl.currentAlpha);
		
		GUI.Label(new Rect(220, 115, 520, 40), introText1, customGUI2);
		GUI.Label(new Rect(220, 305, 520, 40), introText2, customGUI);
		GUI.Label(new Rect(220, 495, 520, 40), introText3, customGUI);
	}
}
