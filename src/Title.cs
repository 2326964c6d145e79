/*
 * Runs the title menu: it shows one of three panels (title, difficulty, level) at a time. Clicks
 * are raycast from the main camera and dispatched by the name of the hit object one frame later.
 * Progress counters stored in PlayerPrefs per difficulty unlock the next difficulty at 16 and the
 * levels below the stored count, and they feed a completion percentage drawn in OnGUI. Picking a
 * level stores it in the static fields and sets CameraControl.loadLevel.
 */
using UnityEngine;

public class Title : MonoBehaviour {
	
	public static bool skipTitle;
	public static bool skipSelect;
	public static string difficultySelected;
	public static string levelSelected;
	public static int levelIntSelected;
	
	public GameObject[] difficultyLocks;
	public GameObject[] levelLocks;
	public Collider[] levelCollider;

	public GameObject titleObject;
	public GameObject difficultySelect;
	public GameObject levelSelect;
	public AudioClip clickSound;
	public GUIStyle customGUI;
	
	private int i;
	private float percent;
	private string lastClick;
	private RaycastHit hit;
	private Ray ray;

	// Use this for initialization
	void Start () {
		useGUILayout = false;
		
		// The first run seeds the counters, giving Tutorial 1 so its first level is open.
		if (PlayerPrefs.GetInt("Returning") != 1){	
			PlayerPrefs.SetInt("Tutorial", 1);
			PlayerPrefs.SetInt("VeryEasy", 0);
			PlayerPrefs.SetInt("Easy", 0);
			PlayerPrefs.SetInt("Normal", 0);
			PlayerPrefs.SetInt("Hard", 0);
			PlayerPrefs.SetInt("VeryHard", 0);
			PlayerPrefs.SetInt("Returning", 1);
			
		}
		
		transform.Find("Back").renderer.material.SetColor("_Color", new Color(0, 0, 0, .15f));
		percent = PlayerPrefs.GetInt("Tutorial") + PlayerPrefs.GetInt("VeryEasy") + PlayerPrefs.GetInt("Easy") + PlayerPrefs.GetInt("Normal") + PlayerPrefs.GetInt("Hard") + PlayerPrefs.GetInt("VeryHard");
		// Example: counters summing to 17 give 17 / 96 * 100 = 17.7, rounded up to 18 percent.
		percent = percent / 96 * 100f;
		percent = Mathf.Ceil(percent);
		
		if (skipTitle){
			ShowDifficultySelect();
		}
		else{
			ShowTitle();
		}
	}
	
	void Update () {
				
		if (Input.GetMouseButtonDown(0)){
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// A click only records the hit object's name; it is handled on the next frame.
			if (Physics.Raycast(ray, out hit)){
				lastClick = hit.collider.gameObject.name;
				return;
			}
		}
		
		if (lastClick == string.Empty) return;
		
		
		switch (lastClick){
			// Play and Back both clear the skip flags so the difficulty panel is actually shown.
			case "Play":
			case "Back":
				skipTitle = false;
				skipSelect = false;
				ShowDifficultySelect();
				audio.PlayOneShot(clickSound);
				break;
				
			case "Tutorial":
			case "VeryEasy":
			case "Easy":
			case "Normal":
			case "Hard":
			case "VeryHard":
				difficultySelected = lastClick;
				lastClick = string.Empty;
				ShowLevelSelect();
				audio.PlayOneShot(clickSound);
				break;
				
			case "01":
			case "02":
			case "03":
			case "04":
			case "05":
			case "06":
			case "07":
			case "08":
			case "09":
			case "10":
			case "11":
			case "12":
			case "13":
			case "14":
			case "15":
				levelSelected = lastClick;
				// Names 01 to 15 parse to 1 to 15.
				levelIntSelected = int.Parse(levelSelected);
				lastClick = string.Empty;
			
				CameraControl.loadLevel = true;
				audio.PlayOneShot(clickSound);
				break;
				
				
		
		}
		lastClick = string.Empty;
	}
	
	void HideAll(){
		titleObject.SetActive(false);
		difficultySelect.SetActive(false);
		levelSelect.SetActive(false);
	}
	
	void ShowTitle(){
		HideAll();
		titleObject.SetActive(true);
	}
	
	void ShowDifficultySelect(){
		// With skipSelect set, the difficulty panel is bypassed and the last chosen difficulty's
		// levels are shown.
		if (skipSelect){
			ShowLevelSelect();
			return;
		}
		
		HideAll();
		difficultySelect.SetActive(true);
		difficultyLocks[0].SetActive(false);
		
		// A difficulty reaching a count of 16 unlocks the next one; the first difficulty is always
		// unlocked.
		if (PlayerPrefs.GetInt("Tutorial") == 16){
			difficultyLocks[1].SetActive(false);
		}
		if (PlayerPrefs.GetInt("VeryEasy") == 16){
			difficultyLocks[2].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Easy") == 16){
			difficultyLocks[3].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Normal") == 16){
			difficultyLocks[4].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Hard") == 16){
			difficultyLocks[5].SetActive(false);
		}
	}
	
	void ShowLevelSelect(){
		HideAll();
		levelSelect.SetActive(true);
		levelLocks[0].SetActive(false);
		
		for (i = 1; i < levelLocks.Length; i++){
			// Level index i is open when it is below the stored count. The first run stores 1,
			// which leaves only index 0 open; a count of 3 opens indices 0 to 2.
			if (i < PlayerPrefs.GetInt(difficultySelected)){
				levelLocks[i].SetActive(false);
				levelCollider[i].enabled = true;
			}
			else {
				levelLocks[i].SetActive(true);
				levelCollider[i].enabled = false;
			}
		}
	
	
	}
	
	void OnGUI () {
		
		// Scales a 960 by 640 layout to the current screen size.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 960f, Screen.height / 640f, 1));
		if (titleObject.activeSelf)
			return;
		
		// The label fades opposite to the camera fade alpha.
		GUI.color = new Color(1f, 1f, 1f, 1 - CameraControl.currentAlpha);
		GUI.Label(new Rect(840, 20, 100, 40), percent.ToString() + "%", customGUI);
	}
}
