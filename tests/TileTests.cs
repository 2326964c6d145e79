using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TileTests {
	[Fact]
	public void FallTileDropsAfterStepOffAndIsGoneBelowMinusTen() {
		Engine.buildLevel = null;
		Engine.Load("Test");
		GameLogic.hasStarted = true;
		GameObject g = new GameObject("Tile");
		TileScript tile = g.AddComponent<TileScript>();
		tile.tileType = TileScript.TileType.Fall;
		Engine.Frame(0.1f);
		tile.StepOn();
		Engine.Frame(0.1f);
		Assert.Equal(0, g.transform.position.y);
		tile.StepOff();
		Engine.Frame(0.1f);
		Assert.Equal(-0.5f, g.transform.position.y, 3);
		for (int i = 0; i < 20; i++) Engine.Frame(0.1f);
		Assert.False(g);
	}
}
