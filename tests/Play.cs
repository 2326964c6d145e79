using System;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the stand-in's frames as a player would, on levels made with the example's builders.
static class Play {
	public const float Step = 0.02f;

	// Loads build's level; FrontEnd, and any level without build, is the example's.
	public static void Load(Action build, string name = "Test") {
		Input.SetAxis("Vertical", 0);
		Input.SetAxis("Horizontal", 0);
		Input.touches = new Touch[0];
		Engine.buildLevel = level => {
			if (level == "FrontEnd" || build == null) Levels.Build(level); else build();
		};
		Engine.Load(name);
	}

	// A level with the start tile at the origin, the ankh far off, and what build adds to it; it runs
	// until the player is set up.
	public static TileScript Level(Action<TileScript> build, TileScript.TileType start = TileScript.TileType.Solid, string intro = "") {
		TileScript startTile = null;
		Load(() => {
			Levels.Game(intro);
			startTile = Levels.Tile("TileStart", start, 0, 0);
			startTile.gameObject.tag = "StartTile";
			Levels.Make("Ankh", null, new Vector3(0, 1, 50)).tag = "Goal";
			build(startTile);
		});
		Run(0.1f);
		return startTile;
	}

	public static void Run(float seconds) {
		for (int i = 0; i < Math.Round(seconds / Step); i++) Engine.Frame(Step);
	}

	public static void Until(Func<bool> done, float seconds = 10) {
		for (float t = 0; !done(); t += Step) {
			Assert.True(t < seconds, "timed out");
			Engine.Frame(Step);
		}
	}

	public static void Walk(Func<bool> done) {
		Input.SetAxis("Vertical", 1);
		Until(done);
		Input.SetAxis("Vertical", 0);
	}

	public static void Click(string name) {
		Input.Click(Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position));
		Run(2 * Step);
	}

	public static void Touch(float x, float y, int tapCount = 0) {
		Touch touch = new Touch();
		touch.position = new Vector2(x, y);
		touch.tapCount = tapCount;
		Input.touches = new Touch[] { touch };
	}

	public static Transform Player {
		get { return GameObject.FindGameObjectWithTag("Player").transform; }
	}

	public static TileScript Tile(float z, TileScript.TileType type = TileScript.TileType.Solid) {
		return Levels.Tile("Tile", type, 0, z);
	}

	// An object with T at position, facing yaw, with children that hold an Animation.
	public static T Make<T>(string name, Vector3 position, float yaw = 0, params string[] children) where T : Component, new() {
		GameObject g = Levels.Make(name, null, position);
		g.transform.eulerAngles = new Vector3(0, yaw, 0);
		foreach (string child in children) {
			Levels.Make(child, g, Vector3.zero).AddComponent<Animation>();
		}
		return g.AddComponent<T>();
	}

	// An inactive one, to instantiate.
	public static GameObject Prefab<T>(params string[] children) where T : Component, new() {
		GameObject g = Make<T>(typeof(T).Name, Vector3.zero, 0, children).gameObject;
		g.SetActive(false);
		return g;
	}

	public static Trap Trap(GameObject prefab, Vector3 position, float yaw) {
		Trap trap = Make<Trap>("Trap", position, yaw);
		trap.trapPrefab = prefab;
		return trap;
	}

	public static Enemy Enemy(Enemy.EnemyType type, Vector3 position, float yaw, params string[] children) {
		Enemy enemy = Make<Enemy>(type.ToString(), position, yaw, children);
		enemy.enemyType = type;
		return enemy;
	}
}
