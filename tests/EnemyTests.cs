/*
 * Spawns each enemy type through Play.Enemy inside a level from Play.Level, which has already run
 * five 0.02-second frames when it returns. It then plays fixed stretches with Play.Run or
 * Play.Until and checks pose, direction and flags. Child names given to Play.Enemy become children
 * that carry an Animation, which is how Find("Mesh") reaches a mummy's body.
 */
using UnityEngine;
using Xunit;

public class EnemyTests {
	[Fact]
	public void ASpiderClimbsBetweenOneAndThree() {
		Enemy spider = null;
		Play.Level(_ => spider = Play.Enemy(Enemy.EnemyType.Spider, new Vector3(2, 0, 2), 0, "Spider"));
		Assert.Equal(1, spider.transform.position.y);
		// 3.3 seconds is 165 frames. By then the spider, spawned at height 0 and seen at 1, should
		// have climbed to 3 and turned down (dir -1).
		Play.Run(3.3f);
		Assert.Equal(-1, spider.dir);
		Assert.True(spider.transform.position.y >= 3);
		// Two more seconds of descent should leave it between 1.5 and 2.9.
		Play.Run(2);
		Assert.InRange(spider.transform.position.y, 1.5f, 2.9f);
	}

	[Fact]
	public void ABatCirclesAndSetsTheBatFlag() {
		Transform bat = null;
		Play.Level(_ => {
			Enemy enemy = Play.Enemy(Enemy.EnemyType.Bat, new Vector3(3, 0, 3), 0, "Bat");
			enemy.dir = 1;
			bat = enemy.transform;
		});
		Vector3 start = bat.position;
		Assert.True(GameLogic.bats);
		Play.Run(3.6f);
		// Each Run(3.6f) is 180 frames. Halfway the bat is 2 to 2.5 from its start, and after the
		// second run it is back within 0.3, so one lap is expected to take about 7.2 seconds.
		Assert.InRange(Vector3.Distance(start, bat.position), 2, 2.5f);
		Play.Run(3.6f);
		Assert.True(Vector3.Distance(start, bat.position) < 0.3f);
	}

	[Fact]
	public void AMummyWakesForTheOpenExitWhenItSeesThePlayerWalksAndFallsOffAnEdge() {
		Enemy mummy = null, away = null;
		Play.Level(_ => {
			Play.Tile(2);
			Play.Tile(3);
			// Facing 180 turns this mummy toward the player at the origin, along the tiles at z 2
			// and 3; the one at x 2 faces away.
			mummy = Play.Enemy(Enemy.EnemyType.Mummy, new Vector3(0, 1, 3), 180, "Tomb", "Mesh");
			away = Play.Enemy(Enemy.EnemyType.Mummy, new Vector3(2, 1, 3), 0, "Tomb", "Mesh");
		});
		Play.Run(1);
		Assert.False(mummy.transform.Find("Mesh").gameObject.activeSelf);
		GameLogic.exitActive = true;
		// One frame after exitActive is set, only the mummy facing the player shows its Mesh.
		Play.Run(Play.Step);
		Assert.True(mummy.transform.Find("Mesh").gameObject.activeSelf);
		Assert.False(away.transform.Find("Mesh").gameObject.activeSelf);
		Play.Run(4);
		Assert.Equal(3, mummy.transform.position.z, 1);
		Play.Run(2);
		Assert.Equal(2.6f, mummy.transform.position.z, 1);
		Play.Until(() => mummy.transform.position.y < 0, 10);
		Assert.InRange(mummy.transform.position.z, 1, 1.3f);
		// Until ends once the destroyed mummy compares false, within its default limit of 10
		// seconds.
		Play.Until(() => !mummy);
	}

	[Fact]
	public void AnAncientPatrolsToEdgesAndTurnsBackAndChargesWhenItSeesThePlayer() {
		Transform patrol = null, charger = null;
		Play.Level(_ => {
			Levels.Tile("Tile", TileScript.TileType.Solid, 3, 1);
			Levels.Tile("Tile", TileScript.TileType.Solid, 3, 2);
			patrol = Play.Enemy(Enemy.EnemyType.Ancient, new Vector3(3, 1, 1), 0, "Mesh").transform;
			Play.Tile(2);
			Play.Tile(3);
			charger = Play.Enemy(Enemy.EnemyType.Ancient, new Vector3(0, 1, 3), 180, "Mesh").transform;
		});
		GameLogic.exitActive = true;
		Play.Run(1.5f);
		Assert.Equal(3, charger.position.z);
		Assert.Equal(1, patrol.position.z);
		Play.Run(1.5f);
		// Another 1.5 seconds should carry the charger about 0.75 × 1.25 ≈ 0.94 toward the player,
		// to z ≈ 2.06.
		Assert.Equal(3 - 0.75f * 1.25f, charger.position.z, 1);
		Play.Run(3);
		Assert.InRange(patrol.position.z, 1.85f, 1.95f);
		Assert.True(charger.position.y < 0);
		Play.Run(5.5f);
		// Having turned at the end of its two-tile strip, the patrol faces -z and then walks back
		// below 1.8.
		Assert.True(patrol.forward.z < -0.9f);
		Play.Run(1);
		Assert.True(patrol.position.z < 1.8f);
		Assert.False(Player.dead);
	}

	[Fact]
	public void AGhostFollowsUntilThePlayerFalls() {
		Transform ghost = null;
		Play.Level(_ => ghost = Play.Enemy(Enemy.EnemyType.Ghost, new Vector3(2, 1, 3), 0, "Ghost").transform);
		float distance = Vector3.Distance(ghost.position, Play.Player.position);
		Play.Run(2);
		Assert.True(Vector3.Angle(ghost.forward, Play.Player.position - ghost.position) < 1);
		// Two seconds are expected to close the gap by about 0.2.
		Assert.Equal(distance - 0.2f, Vector3.Distance(ghost.position, Play.Player.position), 1);
		Play.Walk(() => Player.falling);
		Vector3 stop = ghost.position;
		Play.Run(1);
		Assert.Equal(stop, ghost.position);
	}
}
