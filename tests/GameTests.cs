/*
 * Drives the front-end menus and whole levels through Play, reading stored progress from
 * PlayerPrefs and the static flags of Title, GameLogic and CameraControl. Each case sets those
 * prefs and statics before Play.Load or Play.Level starts the scene. Menu looks up the Title
 * component again on every call, since a reload replaces the scene's objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	static Title Menu() {
		return GameObject.Find("Title").GetComponent<Title>();
	}

	/// <summary>
	/// true marks a lock whose object is inactive, that is, an open difficulty or level.
	/// </summary>
	static bool[] Open(GameObject[] locks) {
		return locks.Select(l => !l.activeSelf).ToArray();
	}

	[Fact]
	public void FirstRunOpensTheTutorialsFirstLevelAndItsClickLoadsIt() {
		// Returning 0 marks a first run: one frame after FrontEnd loads, a stored Tutorial of 5 is
		// expected back at 1 and VeryHard at 0.
		PlayerPrefs.SetInt("Returning", 0);
		PlayerPrefs.SetInt("Tutorial", 5);
		Title.skipTitle = Title.skipSelect = false;
		Play.Load(null, "FrontEnd");
		Play.Run(Play.Step);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.Equal(0, PlayerPrefs.GetInt("VeryHard"));
		Assert.True(Menu().titleObject.activeSelf);
		Play.Click("Play");
		Assert.True(Menu().difficultySelect.activeSelf);
		Assert.Equal(new[] { true, false, false, false, false, false }, Open(Menu().difficultyLocks));
		// VeryEasy is still locked here, so clicking it leaves the difficulty screen up.
		Play.Click("VeryEasy");
		Assert.True(Menu().difficultySelect.activeSelf);
		Play.Click("Tutorial");
		Assert.True(Menu().levelSelect.activeSelf);
		Assert.Equal(new[] { true, false, false }, Open(Menu().levelLocks).Take(3));
		Assert.Equal(new[] { true, false, false }, Menu().levelCollider.Take(3).Select(c => c.enabled));
		// With Tutorial at 1, the single progress label reads 2%.
		Assert.Equal("2%", GUI.labels.Single().Value);
		Play.Click("01");
		Play.Until(() => Application.loadedLevelName == "Tutorial01");
		Assert.Equal(1, Title.levelIntSelected);
	}

	[Fact]
	public void FinishedDifficultiesOpenTheirSuccessorsAndCountInThePercentage() {
		PlayerPrefs.SetInt("Returning", 1);
		PlayerPrefs.SetInt("Tutorial", 16);
		PlayerPrefs.SetInt("VeryEasy", 16);
		PlayerPrefs.SetInt("Easy", 3);
		PlayerPrefs.SetInt("Normal", 0);
		Title.skipTitle = Title.skipSelect = false;
		Play.Load(null, "FrontEnd");
		Play.Run(Play.Step);
		Play.Click("Play");
		Assert.Equal(new[] { true, true, true, false, false, false }, Open(Menu().difficultyLocks));
		// From Tutorial 16, VeryEasy 16, Easy 3 and Normal 0, the first three difficulties open
		// and the label reads 37%.
		Assert.Equal("37%", GUI.labels.Single().Value);
		Play.Click("Easy");
		Assert.Equal(new[] { true, true, true, false }, Open(Menu().levelLocks).Take(4));
		Play.Click("Back");
		Play.Click("Tutorial");
		// A finished tutorial opens every level lock and collider, while Easy at 3 opens three
		// levels and keeps the fourth's collider off.
		Assert.All(Open(Menu().levelLocks), Assert.True);
		Assert.All(Menu().levelCollider, c => Assert.True(c.enabled));
		Play.Click("Back");
		Play.Click("Easy");
		Assert.Equal(new[] { true, true, true, false }, Open(Menu().levelLocks).Take(4));
		Assert.False(Menu().levelCollider[3].enabled);
	}

	[Fact]
	public void TheIntroHoldsPlayUntilAKeyAfterTwoSeconds() {
		Play.Level(_ => { }, intro: "Tomb");
		Assert.Equal(new Vector3(0, 1, 0).ToString(), Play.Player.position.ToString());
		Assert.Null(GameObject.Find("JoystickControl"));
		// The vertical axis is held through the intro; the player's z staying 0 shows the input is
		// ignored until play starts.
		Input.SetAxis("Vertical", 1);
		Play.Run(1.5f);
		// Space pressed 1.6 seconds in (0.1 from Level plus 1.5) is ignored; the press near 2.3
		// seconds starts play.
		Input.PressKey("space");
		Play.Run(Play.Step);
		Assert.False(GameLogic.hasStarted);
		Play.Run(0.7f);
		Input.PressKey("space");
		Play.Run(Play.Step);
		Assert.True(GameLogic.hasStarted);
		Assert.Null(GameObject.Find("Backdrop"));
		Assert.NotNull(GameObject.Find("JoystickControl"));
		Assert.Equal(0, Play.Player.position.z);
		Assert.Null(GameObject.Find("PlayBatSound"));
	}

	[Fact]
	public void WithoutAnIntroPlayStartsAtOnceAndABatTurnsTheBatSoundOnAfterTheDelay() {
		Play.Level(_ => Play.Enemy(Enemy.EnemyType.Bat, new Vector3(3, 0, 3), 0, "Bat").dir = 1);
		Assert.True(GameLogic.hasStarted);
		Assert.Null(GameObject.Find("Backdrop"));
		Assert.Null(GameObject.Find("PlayBatSound"));
		// The bat sound object appears only after 0.16 seconds (8 frames) more.
		Play.Run(0.16f);
		Assert.NotNull(GameObject.Find("PlayBatSound"));
	}

	[Theory]
	[InlineData(1, 1, 2, "LevelSelect")]
	[InlineData(2, 5, 5, "LevelSelect")]
	[InlineData(15, 15, 16, "DifficultySelect")]
	public void TheLiftComesDownForTheExitAndEndsTheLevel(int level, int stored, int saved, string menu) {
		Title.difficultySelected = "Easy";
		Title.levelIntSelected = level;
		PlayerPrefs.SetInt("Easy", stored);
		Play.Level(start => {
			// The start tile is an ankh switch, so walking off it to z 1 opens the exit and brings
			// the lift down from height 5.
			start.ankhTile = true;
			Play.Tile(1);
			Levels.Lift(2);
		}, TileScript.TileType.Switch);
		Transform lift = GameObject.Find("Lift").transform;
		Play.Run(1);
		Assert.Equal(5, lift.position.y);
		Play.Walk(() => Play.Player.position.z >= 1);
		Play.Until(() => GameLogic.exitActive);
		Play.Until(() => lift.position.y <= 0);
		Play.Walk(() => GameLogic.onLift);
		// Riding the lift reparents the player to it before FrontEnd loads.
		Assert.Equal(lift, Play.Player.parent);
		Play.Until(() => Application.loadedLevelName == "FrontEnd");
		Assert.Equal(saved, PlayerPrefs.GetInt("Easy"));
		Play.Run(Play.Step);
		Assert.Equal(menu, new[] { Menu().levelSelect, Menu().difficultySelect }.Single(g => g.activeSelf).name);
	}

	[Fact]
	public void ThreeSecondsAfterADeathTheLevelLoadsAgainAndFireHidesMeanwhile() {
		Play.Level(_ => {
			// A spider placed on the player's start kills at once, so the death is already set
			// when Level returns.
			Play.Enemy(Enemy.EnemyType.Spider, Vector3.zero, 0, "Spider");
			Play.Make<Fire>("Fire", new Vector3(2, 1, 2));
		});
		GameObject logic = GameObject.Find("GameLogic");
		Assert.True(Player.dead);
		Assert.Equal("Death", Play.Player.Find("Mesh").animation.playing);
		Assert.False(GameObject.Find("Fire").renderer.enabled);
		Play.Run(2.8f);
		// The old GameLogic still exists 2.9 seconds after setup and is destroyed by 3.2, when
		// Test loads again with a new one.
		Assert.True(logic);
		Play.Run(0.3f);
		Assert.False(logic);
		Assert.Equal("Test", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("GameLogic"));
	}

	[Fact]
	public void TheCameraFadesInFollowsShakesAndFadesOutOnDeath() {
		Play.Level(_ => { });
		CameraControl camera = Camera.main.gameObject.GetComponent<CameraControl>();
		Play.Run(0.4f);
		// Alpha holds at 1 for the first half second, is about 0.5 at 1.5 seconds along with the
		// listener volume, and reaches 0 by 4.5.
		Assert.Equal(1, CameraControl.currentAlpha);
		Play.Run(1.1f);
		Assert.Equal(0.5f, CameraControl.currentAlpha, 1);
		Assert.Equal(0.5f, AudioListener.volume, 1);
		Play.Run(3);
		Assert.True(CameraControl.currentAlpha <= 0);
		Vector3 target = Play.Player.Find("Target").position + Vector3.up;
		Assert.True(Vector3.Distance(camera.transform.position, target) < 0.01f);
		// Setting shake lasts one frame: the flag is cleared and the camera moves off its target.
		CameraControl.shakeTime = 0.5f;
		CameraControl.shakeDistance = 0.05f;
		CameraControl.shake = true;
		Play.Run(Play.Step);
		Assert.False(CameraControl.shake);
		Assert.True(Vector3.Distance(camera.transform.position, target) > 0.001f);
		// Until is given 121 seconds to see the rumble sound played.
		Play.Until(() => camera.audio.lastPlayed == camera.rumbleSound, 121);
		Play.Walk(() => Player.dead);
		Play.Run(2);
		// Two seconds after the death, the fade is back at about 1.
		Assert.Equal(1, CameraControl.currentAlpha, 1);
	}
}
