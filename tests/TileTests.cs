/*
 * Builds tiles with Levels.Tile or Play.Tile and drives them by stepping on and off, walking the
 * player or activating traps. It then measures the tile, trap or player after fixed runs of
 * 0.02-second frames. Tile direction, attached tiles and attached traps are set in the builder,
 * before the first frame runs.
 */
using UnityEngine;
using Xunit;

public class TileTests {
	[Theory]
	[InlineData(TileScript.TileType.Fall, 5)]
	[InlineData(TileScript.TileType.Post, 1)]
	public void FallAndPostTilesDropAfterStepOffAndAreGoneBelowMinusTen(TileScript.TileType type, float speed) {
		TileScript tile = null;
		Play.Level(_ => tile = Levels.Tile("Tile", type, 3, 3));
		tile.StepOn();
		Play.Run(0.1f);
		Assert.Equal(0, tile.transform.position.y);
		tile.StepOff();
		Play.Run(0.1f);
		Assert.Equal(-speed * 0.1f, tile.transform.position.y, 2);
		Play.Run(10 / speed);
		Assert.False(tile);
	}

	[Fact]
	public void AFadeTileComesAndGoesWithoutItsColliderBelowZero() {
		TileScript fade = null;
		Play.Level(_ => {
			fade = Play.Tile(1, TileScript.TileType.Fade);
			fade.dir = 1;
		});
		Assert.False(fade.collider.enabled);
		// Starting at dir 1, the Fade tile's collider comes on by 1.4 seconds, with alpha near
		// 0.5, and is off again four seconds later.
		Play.Run(1.4f);
		Assert.True(fade.collider.enabled);
		Assert.Equal(0.5f, fade.renderer.material.color.a, 1);
		Play.Run(4);
		Assert.False(fade.collider.enabled);
	}

	[Fact]
	public void ASwitchFiresWhenSteppedOnAndAnAnkhSwitchWhenSteppedOffOpeningTheExit() {
		TileScript bridge = null;
		Play.Level(_ => {
			bridge = Levels.Tile("Bridge", TileScript.TileType.Bridge, 2, 2);
			bridge.dir = -1;
			TileScript trigger = Play.Tile(1, TileScript.TileType.Switch);
			trigger.attachedTiles = new[] { bridge };
			trigger.attachedTraps = new[] { Play.Trap(Play.Prefab<Dart>(), new Vector3(-3, 1, 3), 90) };
			TileScript ankh = Play.Tile(2, TileScript.TileType.Switch);
			ankh.ankhTile = true;
			ankh.attachedTiles = new[] { bridge };
			Play.Tile(3);
		});
		// The bridge starts sunk at -5. Stepping on the plain switch at z 1 sets it rising (dir 1)
		// and fires the dart, and within 2.6 seconds the bridge reaches 0.
		Assert.Equal(-5, bridge.transform.position.y);
		Play.Walk(() => Play.Player.position.z >= 1);
		Assert.Equal(1, bridge.dir);
		Assert.NotNull(GameObject.Find("Dart"));
		Play.Run(2.6f);
		Assert.True(bridge.transform.position.y >= -0.01f);
		Play.Walk(() => Play.Player.position.z >= 2);
		// Standing on the ankh switch leaves the exit shut; only stepping off it, toward z 3,
		// opens the exit and lowers the bridge again.
		Play.Run(0.3f);
		Assert.False(GameLogic.exitActive);
		Play.Walk(() => Play.Player.position.z >= 3);
		Play.Run(0.3f);
		Assert.True(GameLogic.exitActive);
		Assert.Equal(-1, bridge.dir);
	}

	[Fact]
	public void AMovingTileTurnsBackAtATileAndCarriesThePlayer() {
		TileScript moving = Play.Level(start => {
			start.dir = -1;
			Play.Tile(4);
		}, TileScript.TileType.Moving);
		Play.Walk(() => Play.Player.parent);
		// Once the player is parented to the moving tile, its offset from the tile is expected to
		// stay fixed.
		float offset = Play.Player.position.z - moving.transform.position.z;
		Play.Run(3);
		Assert.InRange(moving.transform.position.z, 1.5f, 1.6f);
		Assert.Equal(moving.transform.position.z + offset, Play.Player.position.z, 2);
		Play.Run(4);
		// After seven seconds the tile has turned to dir 1 and stands near z 2.5.
		Assert.Equal(1, moving.dir);
		Assert.Equal(2.5f, moving.transform.position.z, 1);
	}

	[Fact]
	public void ADartFliesLevelKillsWithinFourTenthsAndIsGonePastSixAndAHalf() {
		Trap away = null, at = null;
		Play.Level(_ => {
			away = Play.Trap(Play.Prefab<Dart>(), new Vector3(3, 1, 0), 90);
			at = Play.Trap(Play.Prefab<Dart>(), new Vector3(0, 1.3f, 3), 180);
			at.transform.eulerAngles = new Vector3(30, 180, 0);
		});
		// The dart fired along +x is still present at 0.6 seconds and gone by 0.8.
		away.Activate();
		Play.Run(0.6f);
		Assert.NotNull(GameObject.Find("Dart"));
		Play.Run(0.2f);
		Assert.Null(GameObject.Find("Dart"));
		at.Activate();
		Play.Run(0.22f);
		// Despite the 30-degree pitch, the dart from z 3 is expected to fly level, reaching (0,
		// 1.3, 2) after 0.22 seconds; it then kills the player and is gone.
		Assert.True(Vector3.Distance(new Vector3(0, 1.3f, 2), GameObject.Find("Dart").transform.position) < 0.01f);
		Assert.False(Player.dead);
		Play.Run(0.4f);
		Assert.True(Player.dead);
		Assert.Null(GameObject.Find("Dart"));
	}

	[Fact]
	public void ABoulderBouncesThreeTimesThenRollsAndKills() {
		Trap trap = null;
		Play.Level(_ => {
			for (int z = 1; z <= 4; z++) Play.Tile(z);
			GameObject prefab = Play.Prefab<Boulder>("Mesh", "RollingSound");
			prefab.GetComponent<Boulder>().rayDistance = 0.5f;
			trap = Play.Trap(prefab, new Vector3(0, 3, 4), 0);
		});
		trap.Activate();
		Play.Run(Play.Step);
		Transform boulder = GameObject.Find("Boulder").transform;
		int bounces = 0;
		float height = boulder.position.y, climb = 0;
		// A bounce turns it within the ray's reach of the ground.
		Play.Until(() => {
			float rise = boulder.position.y - height;
			// The rise changes sign between frames when the boulder reverses vertically. Only
			// reversals at height 1 or below count, so the turn at the top of each hop is not
			// counted.
			if (rise * climb < 0 && height <= 1) bounces++;
			climb = rise;
			height = boulder.position.y;
			// Counting stops once the boulder rolls below z 4.
			return boulder.position.z < 4;
		});
		Assert.Equal(3, bounces);
		Play.Until(() => Player.dead);
		Assert.True(boulder.position.z < 0.5f);
	}
}
