// The host's part that Unity's scenes play: builds the objects of FrontEnd and of a level, with
// blank art (a renderer with a material, no meshes), as the engine would load them.
using UnityEngine;

public static class Levels {
	static readonly string[] difficulties = { "Tutorial", "VeryEasy", "Easy", "Normal", "Hard", "VeryHard" };

	public static void Build(string name) {
		if (name == "FrontEnd")
			FrontEnd();
		else
			Level();
	}

	// An object with blank art, at a position under its parent.
	public static GameObject Make(string name, GameObject parent, Vector3 localPosition) {
		GameObject g = new GameObject(name);
		g.AddComponent<Renderer>();
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = localPosition;
		return g;
	}

	public static GameObject MainCamera(bool onTitle, Vector3 position) {
		GameObject g = Make("Main Camera", null, position);
		g.tag = "MainCamera";
		g.AddComponent<Camera>();
		g.AddComponent<AudioSource>();
		CameraControl control = g.AddComponent<CameraControl>();
		control.onTitle = onTitle;
		control.rumbleSound = new AudioClip();
		control.rumbleSound.length = 4;
		Make("Fade", g, Vector3.forward);
		return g;
	}

	static GameObject Button(string name, GameObject parent, float x, float y) {
		GameObject button = Make(name, parent, new Vector3(x, y, 0));
		button.AddComponent<Collider>();
		return button;
	}

	// The title with Play, Back, the difficulties and the levels 01 to 15, each with a lock; a
	// difficulty's lock stands in front of its button, a level's lock only shows.
	static void FrontEnd() {
		MainCamera(true, new Vector3(0, 0, -10)).AddComponent<TitleCamera>();
		Make("Ankh", null, new Vector3(0, 4, 0)).AddComponent<TitleSpin>();
		GameObject menu = Make("Title", null, Vector3.zero);
		menu.AddComponent<AudioSource>();
		Button("Back", menu, -6, -4);
		Title title = menu.AddComponent<Title>();
		title.clickSound = new AudioClip();
		title.titleObject = Make("TitleScreen", menu, Vector3.zero);
		Button("Play", title.titleObject, 0, 0);
		title.difficultySelect = Make("DifficultySelect", menu, Vector3.zero);
		title.difficultyLocks = new GameObject[difficulties.Length];
		for (int i = 0; i < difficulties.Length; i++) {
			title.difficultyLocks[i] = Button("Lock", Button(difficulties[i], title.difficultySelect, i * 2 - 5, 0), 0, 0);
			title.difficultyLocks[i].transform.localPosition = -Vector3.forward;
		}
		title.levelSelect = Make("LevelSelect", menu, Vector3.zero);
		title.levelLocks = new GameObject[15];
		title.levelCollider = new Collider[15];
		for (int i = 0; i < 15; i++) {
			GameObject button = Button((i + 1).ToString("00"), title.levelSelect, i % 5 * 2 - 4, 2 - i / 5 * 2);
			title.levelCollider[i] = button.GetComponent<Collider>();
			title.levelLocks[i] = Make("Lock", button, -Vector3.forward);
		}
	}

	// A tile on layer 8 at (x, 0, z), turned as imported models are, with its Switch child.
	public static TileScript Tile(string name, TileScript.TileType type, float x, float z) {
		GameObject g = Make(name, null, new Vector3(x, 0, z));
		g.layer = 8;
		g.AddComponent<Collider>();
		if (type == TileScript.TileType.Switch || type == TileScript.TileType.Lever)
			Make("Switch", g, new Vector3(0, 0, 0.36f));
		g.transform.eulerAngles = new Vector3(270, 0, 0);
		TileScript tile = g.AddComponent<TileScript>();
		tile.tileType = type;
		return tile;
	}

	public static GameObject PlayerPrefab() {
		GameObject player = Make("Player", null, Vector3.zero);
		player.SetActive(false);
		player.tag = "Player";
		player.AddComponent<AudioSource>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		player.AddComponent<Player>();
		Make("Mesh", player, Vector3.zero).AddComponent<Animation>();
		Make("Target", player, new Vector3(0, 1, -2));
		return player;
	}

	static void Pad(string name, GameObject buttons, Rect inset) {
		GameObject pad = Make(name, buttons, Vector3.zero);
		pad.AddComponent<GUITexture>().pixelInset = inset;
		pad.AddComponent<Joystick>();
	}

	// GameLogic with the player prefab, its pads and the intro's first line; the camera.
	public static GameLogic Game(string introText) {
		MainCamera(false, new Vector3(0, 2, -3));
		GameObject logic = new GameObject("GameLogic");
		Make("PlayBatSound", logic, Vector3.zero).AddComponent<AudioSource>();
		Make("Backdrop", logic, Vector3.zero);
		GameLogic game = logic.AddComponent<GameLogic>();
		game.introText1 = introText;
		game.playerPrefab = PlayerPrefab();
		game.buttons = Make("Buttons", null, Vector3.zero);
		Pad("JoystickControl", game.buttons, new Rect(0, 0, 240, 240));
		Pad("JoystickButton", game.buttons, new Rect(720, 0, 240, 240));
		Pad("JoystickButton2", game.buttons, new Rect(720, 0, 240, 240));
		return game;
	}

	// The short level: the start, a switch that raises the bridge ahead, the ankh on its switch,
	// and the lift.
	static void Level() {
		GameLogic game = Game("Tutorial");
		game.introText2 = "Step on the switch, take the ankh";
		game.introText3 = "and ride the lift down";
		Tile("TileStart", TileScript.TileType.Solid, 0, 0).gameObject.tag = "StartTile";
		TileScript bridge = Tile("Bridge", TileScript.TileType.Bridge, 0, 2);
		bridge.dir = -1;
		Tile("Switch", TileScript.TileType.Switch, 0, 1).attachedTiles = new TileScript[] { bridge };
		Tile("Tile", TileScript.TileType.Solid, 0, 3);
		Tile("AnkhSwitch", TileScript.TileType.Switch, 0, 4).ankhTile = true;
		Make("Ankh", null, new Vector3(0, 1, 4)).tag = "Goal";
		Tile("Tile", TileScript.TileType.Solid, 0, 5);
		Lift(6);
	}

	public static void Lift(float z) {
		GameObject lift = Make("Lift", null, new Vector3(0, 0, z));
		lift.layer = 8;
		lift.AddComponent<Collider>();
		lift.AddComponent<Lift>();
		Make("Sounds", lift, Vector3.zero).AddComponent<AudioSource>();
	}
}
