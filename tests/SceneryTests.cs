/*
 * Adds one scenery component at a time with Play.Make and checks what it does to its own
 * Transform, camera or GUITexture after a stretch of frames. Play.Make sets only position and yaw,
 * so any other starting value comes from the component itself.
 */
using UnityEngine;
using Xunit;

public class SceneryTests {
	[Fact]
	public void CageSwaysFireFlickersSpinsTurnAndTitleCameraSetsTheCamera() {
		Transform cage = null, fire = null, spin = null, titleSpin = null;
		Camera camera = null;
		Play.Level(_ => {
			cage = Play.Make<Cage>("Cage", new Vector3(2, 3, 2)).transform;
			fire = Play.Make<Fire>("Fire", new Vector3(-2, 1, 2)).transform;
			spin = Play.Make<Spin>("Spin", new Vector3(-2, 1, 3)).transform;
			titleSpin = Play.Make<TitleSpin>("TitleSpin", new Vector3(-2, 1, 4)).transform;
			camera = Play.Make<TitleCamera>("TitleCamera", Vector3.zero).gameObject.AddComponent<Camera>();
		});
		Assert.InRange(cage.position.y, 2, 5);
		// Time.time is moved to 1 before the sway is sampled; a second later the cage's facing has
		// turned by more than half a degree.
		Time.time = 1;
		Vector3 facing = cage.forward;
		Play.Run(1);
		Assert.True(Vector3.Angle(facing, cage.forward) > 0.5f);
		// These ranges hold after 1.1 seconds of play: the fire's x and z scale flicker within
		// bounds, and it is pitched to 270 degrees.
		Assert.InRange(fire.localScale.x, 0.8f, 1.5f);
		Assert.InRange(fire.localScale.z, 2, 2.5f);
		Assert.Equal(270, fire.eulerAngles.x, 1);
		Assert.InRange(spin.localEulerAngles.z, 27, 28);
		Assert.InRange(titleSpin.eulerAngles.y, 332, 333);
		Assert.Equal(100, camera.farClipPlane);
		Assert.Equal(0.4f, camera.nearClipPlane);
		Assert.Equal(0.04f, camera.backgroundColor.r);
	}

	[Fact]
	public void ACorpseRidesTheTileBelowIt() {
		TileScript moving = null;
		Transform corpse = null;
		Play.Level(_ => {
			moving = Levels.Tile("Tile", TileScript.TileType.Moving, 3, 0);
			moving.dir = -1;
			corpse = Play.Make<Corpse>("Corpse", new Vector3(3, 1, 0)).transform;
		});
		// The corpse is parented to the Moving tile under it at setup, so after a second it shares
		// the tile's z, between 0.5 and 0.6.
		Assert.Equal(moving.transform, corpse.parent);
		Play.Run(1);
		Assert.Equal(moving.transform.position.z, corpse.position.z, 3);
		Assert.InRange(corpse.position.z, 0.5f, 0.6f);
	}

	[Fact]
	public void AScarabWalksTurnsAtEdgesAndFallsAndIsGoneOffThem() {
		Transform walker = null;
		Scarab faller = null;
		Play.Level(_ => {
			// A 3 × 3 block from x 2 to 4 and z -1 to 1 keeps the walker in range. The faller at x
			// -3 has no tile under it and is destroyed within ten seconds.
			for (int x = 2; x <= 4; x++) {
				for (int z = -1; z <= 1; z++) Levels.Tile("Tile", TileScript.TileType.Solid, x, z);
			}
			walker = Play.Make<Scarab>("Scarab", new Vector3(3, 1, 0)).transform;
			faller = Play.Make<Scarab>("Scarab", new Vector3(-3, 1, 0));
		});
		Vector3 start = walker.position;
		Play.Run(10);
		Assert.NotEqual(start, walker.position);
		Assert.Equal(1, walker.position.y);
		Assert.InRange(walker.position.x, 1.5f, 4.5f);
		Assert.InRange(walker.position.z, -1.5f, 1.5f);
		Assert.False(faller);
	}

	[Fact]
	public void ExampleCentresItsInsetAtTheTopOfTheScreen() {
		Example example = null;
		// Load without Level, so there is no player or start tile, only this object.
		Play.Load(() => {
			example = Play.Make<Example>("Example", new Vector3(1, 2, 3));
			example.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 50);
		});
		Play.Run(0.1f);
		Rect inset = example.guiTexture.pixelInset;
		// A 100 × 50 inset is expected to become 800 × 246 at (80, 394), and the object moves to
		// the origin.
		Assert.Equal("80 394 800 246", string.Format("{0:F0} {1:F0} {2:F0} {3:F0}", inset.x, inset.y, inset.width, inset.height));
		Assert.Equal(Vector3.zero, example.transform.position);
	}
}
