/*
 * Moves the player with screen touches, the axes and the L key on small tile layouts from
 * Play.Level, and checks position, heading and the static Player flags. A touch stays set until
 * Input.touches is cleared, so each case clears it to let go.
 */
using UnityEngine;
using Xunit;

public class PlayerTests {
	[Fact]
	public void ThePadOrTheAxesWalkAndTurnStepOnTilesAndOffTheGroundIsAFall() {
		TileScript fall = null;
		Play.Level(_ => {
			fall = Play.Tile(1, TileScript.TileType.Fall);
			Play.Tile(2);
		});
		// A touch at (120, 240) is held for 1.4 seconds and should walk the player to z ≈ 2.1,
		// across the Fall tile at z 1.
		Play.Touch(120, 240);
		Play.Run(1.4f);
		Assert.Equal(2.1f, Play.Player.position.z, 1);
		Input.touches = new Touch[0];
		Play.Run(0.5f);
		Assert.True(fall.transform.position.y < 0);
		// 0.4 seconds backward brings the player from 2.1 to about 1.8, and 0.6 seconds on
		// Horizontal turns it to 90 degrees.
		Input.SetAxis("Vertical", -1);
		Play.Run(0.4f);
		Assert.Equal(1.8f, Play.Player.position.z, 1);
		Input.SetAxis("Vertical", 0);
		Input.SetAxis("Horizontal", 1);
		Play.Run(0.6f);
		Assert.Equal(90, Play.Player.eulerAngles.y, 0);
		Input.SetAxis("Horizontal", 0);
		Play.Walk(() => Player.falling);
		Play.Until(() => Player.dead);
		Assert.True(Play.Player.position.y <= -1);
	}

	[Fact]
	public void TheJumpPadJumpsForwardAfterHalfASecondAndLandsOnTheTileBelowAtTwo() {
		Play.Level(_ => Levels.Tile("Tile", TileScript.TileType.Solid, 0, 1.5f));
		// A single tap at (840, 120) for one frame starts the jump. 0.4 seconds later the player
		// is airborne but has not moved, and after that it lands on the tile at z 1.5.
		Play.Touch(840, 120, 1);
		Play.Run(Play.Step);
		Input.touches = new Touch[0];
		Play.Run(0.4f);
		Assert.True(Player.isJumping);
		Assert.Equal(0, Play.Player.position.z);
		Play.Run(1.7f);
		Assert.False(Player.isJumping);
		Assert.Equal(1.5f, Play.Player.position.z, 1);
		Assert.False(Player.falling);
	}

	[Fact]
	public void TheLKeyJumpsTooAndLandingOverNothingIsAFall() {
		Play.Level(_ => { });
		Input.PressKey("l");
		Play.Run(2.2f);
		Assert.True(Player.falling);
	}

	[Fact]
	public void ALeverInReachTakesTheJumpButtonAndTheLKeyFlipsItOncePerSecond() {
		TileScript bridge = null;
		TileScript lever = Play.Level(start => {
			bridge = Play.Tile(2, TileScript.TileType.Bridge);
			bridge.dir = 1;
			start.dir = 1;
			start.attachedTiles = new[] { bridge };
			start.attachedTraps = new[] { Play.Trap(Play.Prefab<Dart>(), new Vector3(3, 1, 3), 90) };
		}, TileScript.TileType.Lever);
		Assert.Equal(lever, Player.lever);
		Assert.NotNull(GameObject.Find("JoystickButton2"));
		Assert.Null(GameObject.Find("JoystickButton"));
		Input.PressKey("l");
		// One press flips the lever and its bridge to -1 and fires the trap's dart. A second press
		// half a second later neither flips the lever back nor starts a jump.
		Play.Run(Play.Step);
		Assert.Equal(-1, lever.dir);
		Assert.Equal(-1, bridge.dir);
		Assert.NotNull(GameObject.Find("Dart"));
		Play.Run(0.5f);
		Input.PressKey("l");
		Play.Run(Play.Step);
		Assert.Equal(-1, lever.dir);
		Assert.False(Player.isJumping);
		Play.Run(2);
		Assert.InRange(lever.transform.Find("Switch").localEulerAngles.y, 30, 32);
		Assert.True(bridge.transform.position.y < -4);
		Input.PressKey("l");
		Play.Run(Play.Step);
		Assert.Equal(1, lever.dir);
	}

	[Fact]
	public void TheAnkhIsTakenWithinNineTenthsAndGone() {
		Play.Level(_ => Play.Tile(1));
		GameObject.FindGameObjectWithTag("Goal").transform.position = new Vector3(0, 1, 2);
		// With the ankh at z 2, it remains when the player is 0.95 away and is taken at 0.85,
		// inside the nine-tenths reach; it disappears one frame later.
		Play.Walk(() => Play.Player.position.z >= 1.05f);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Goal"));
		Play.Walk(() => Play.Player.position.z >= 1.15f);
		Play.Run(Play.Step);
		Assert.Null(GameObject.FindGameObjectWithTag("Goal"));
	}
}
