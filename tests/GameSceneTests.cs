/*
 * Plays the main game scene in the imitation engine. Each test builds sceneMain through
 * Engine.LoadLevel, then runs command strings. It then checks the shared StaticVariables, the
 * saved PlayerPrefs statistics, the names of spawned clones and transform values. Frame counts map
 * to game time at a fixed 1/60 s per frame, so 60 frames are one second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : Scene
{
	/// <summary>
	/// LoadLevel first removes every root not kept on load, so each test starts from a freshly
	/// built scene; one frame runs by default.
	/// </summary>
	static void Load (int frames = 1)
	{
		Engine.LoadLevel("sceneMain");
		Do("frames " + frames);
	}

	/// <summary>
	/// Scripts are looked up by class name on MAIN_CONTROLLER; a removed script gives null, which
	/// several tests assert.
	/// </summary>
	static Component Controller (string script) { return Find("MAIN_CONTROLLER").GetComponent(script); }

	[Fact]
	public void SceneStartPreparesTheRun ()
	{
		PlayerPrefs.SetInt("Statistics_TotalGamesPlayed", 2);
		PlayerPrefs.SetInt("Options_Audio_volumeSound", 4);
		PlayerPrefs.SetInt("Options_Audio_volumeMusic", 8);
		Load();
		GameMaterials sounds = (GameMaterials)Controller("GameMaterials");
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(0.6f, Find("Track/MGround").renderer.material.color.a);
		Assert.Null(Find("Player/FlyingCrashPivot"));
		Assert.False(StaticVariables.FlyingLaserCrashPivot.active);
		Assert.Equal(144, StaticVariables.cityColorFirst.b);
		// Two games were stored before loading, so starting this run makes three.
		Assert.Equal(3, PlayerPrefs.GetInt("Statistics_TotalGamesPlayed"));
		Assert.Equal(0.5f, sounds.CoinSound.volume);
		Assert.Equal(1f, sounds.MainMusic.volume);
		Assert.True(StaticVariables.startEff);
	}

	[Fact]
	public void IntroFliesTheCameraInAndSpeedsUp ()
	{
		// 600 frames are ten seconds of game time, enough for the intro to finish.
		Load(600);
		Transform bone2 = Find("Bone2").transform;
		Transform[] holograms = Enumerable.Range(0, bone2.childCount).Select(bone2.GetChild).Where(t => t.GetComponent("UpdateHologram") != null).ToArray();
		Assert.Equal(8, holograms.Length);
		Assert.All(holograms, h => Assert.Equal(42, h.localPosition.x, 3));
		Assert.Null(Find("StartHolograms"));
		Assert.Equal(0, Find("GameMenuTextureBackground").guiTexture.color.a, 3);
		Assert.True(((Behaviour)Camera.main.GetComponent("FlareLayer")).enabled);
		Assert.Equal(60, StaticVariables.speed);
		Assert.False(StaticVariables.startEff);
		Assert.Equal(Find("Player/CameraPivot").transform.position.z, Camera.main.transform.position.z, 3);
	}

	[Fact]
	public void HammerSmashesABlock ()
	{
		Load();
		// Two hammers and a running speed mean the block is smashed rather than ending the run,
		// using up one hammer.
		StaticVariables.bonusHammer = 2;
		StaticVariables.speed = 60;
		Do("put block 0 1.5", "frames 2");
		Assert.Equal(1, StaticVariables.bonusHammer);
		Assert.Equal(1, PlayerPrefs.GetInt("Statistics_BlocksCrashed"));
		Assert.Null(Find("block(Clone)"));
		Transform cracked = Find("BlockCracked(Clone)").transform;
		// The cracked piece is expected behind the block's starting z of 1.5.
		Assert.True(cracked.position.z < 1.5f);
		// One more second, and the cracked piece is gone without the run ending.
		Do("frames 60");
		Assert.Null(Find("BlockCracked(Clone)"));
		Assert.False(StaticVariables.preGameOver);
	}

	[Fact]
	public void BlockWithoutHammerEndsTheRun ()
	{
		Load();
		StaticVariables.speed = 60;
		// The accelerate pickup is taken first, so the crash can be checked to remove
		// AB_Accelerate along with PlayerControl.
		Do("put bonus1 0 1", "frames 2", "put block 0 1.5", "frames 2");
		Assert.Equal(0, StaticVariables.speed);
		Assert.Null(Controller("PlayerControl"));
		Assert.Null(Controller("AB_Accelerate"));
		Assert.True(StaticVariables.preGameOver);
		Assert.False(StaticVariables.gameOver);
		Assert.NotNull(Find("block(Clone)/CrackDecal(Clone)"));
		// The player stops 1.773871 short of the block at 1.5, about -0.274.
		Assert.Equal(1.5f - 1.773871f, Find("Player").transform.position.z, 3);
		// After about 2.8 more seconds the pre-game-over stage becomes a full game over.
		Do("frames 170");
		Assert.True(StaticVariables.gameOver);
		Assert.Equal(0.62f, Find("Player").transform.position.y, 3);
		Assert.Equal(0, Find("Player/FlyingCrashPivot/FlyingCrash").animation["Take 001"].speed);
	}

	[Fact]
	public void BlackHoleSpinsOrEndsTheRun ()
	{
		Load();
		Do("put hole 5 1", "frames 3");
		Transform missed = Find("hole(Clone)").transform;
		Assert.NotNull(missed.GetComponent("UpdateBlackHole"));
		// 180 * 2 / 60f works out to 6 degrees.
		Assert.Equal(180 * 2 / 60f, missed.eulerAngles.z, 2);
		// One hammer smashes the first hole in line; the second hole, with no hammer left, ends
		// the run.
		StaticVariables.bonusHammer = 1;
		Do("put hole 0 1", "frames 2");
		Assert.Equal(0, StaticVariables.bonusHammer);
		Assert.NotNull(Find("CrackedBlockAnim(Clone)"));
		Assert.False(StaticVariables.preGameOver);
		Do("put hole 0 1", "frames 2");
		Assert.Equal(1, PlayerPrefs.GetInt("Statistics_BlackHoles"));
		Assert.True(StaticVariables.preGameOver);
		Assert.Null(Controller("PlayerControl"));
	}

	[Fact]
	public void PickupsGiveTheirEffects ()
	{
		Load();
		Do("put bonus5 0 30", "frames 1", "send bonus5(Clone) CreateHologramww 1");
		Transform dead = Find("Track/Bone1/Holo_yourdead(Clone)").transform;
		Assert.Equal(Vector3.zero, dead.localPosition);
		Assert.NotNull(dead.GetComponent("UpdateHologram"));
		Object.Destroy(Find("bonus5(Clone)"));
		StaticVariables.speed = 40;
		Do("put bonus1 0 1", "frames 2");
		Assert.Equal(60, StaticVariables.speed);
		// Five seconds later the boost wears off, speed falls back to 40 and its script is
		// removed.
		Do("frames 300");
		Assert.Equal(40, StaticVariables.speed);
		Assert.Null(Controller("AB_Accelerate"));

		Do("put bonus2 0 1", "frames 2");
		Assert.True(StaticVariables.ABRCIsNow);
		// The reverse-control effect lasts a little over five seconds.
		Do("frames 310");
		Assert.False(StaticVariables.ABRCIsNow);

		Do("put bonus4 0 1", "frames 2");
		Assert.Equal(1, PlayerPrefs.GetInt("Statistics_Portals"));
		Assert.True(StaticVariables.portalActive);
		// The portal closes about a second after it opens.
		Do("frames 62");
		Assert.False(StaticVariables.portalActive);
		Assert.Null(Find("bonus4(Clone)"));

		Do("put bonus5 0 1", "frames 2");
		GameObject bar = Find("ScorePlaneInfo");
		// The 200-point coin sets the score bar's texture row to 0.8.
		Assert.Equal(200, StaticVariables.playerScore);
		Assert.Equal(0.8f, bar.renderer.material.mainTextureOffset.y);
		Assert.Equal("emptyMat", Find("bonus5(Clone)").renderer.material.name);
		Assert.Equal("bonus5", Find("DecalCrackedAnim(Clone)/Shard1").renderer.material.name);
		Assert.NotNull(Find("DecalCrackedAnim(Clone)").GetComponent("MoveCrackedDecal"));
		// The bar stays fully visible for one second, then fades out by about a second later.
		Do("frames 60");
		Assert.Equal(1, bar.renderer.material.color.a);
		Do("frames 62");
		Assert.Equal(0, bar.renderer.material.color.a);
	}

	[Fact]
	public void CoinsScoreTheirValues ()
	{
		Load();
		// bonus5 to bonus8 pair with these scores and bar rows; for example, i = 2 puts bonus7 and
		// expects 1000 and 0.4. The score is reset each pass, so each check sees one coin alone.
		int[] values = { 200, 400, 1000, 2000 };
		float[] rows = { 0.8f, 0.6f, 0.4f, 0.2f };
		for (int i = 0; i < 4; i++)
		{
			StaticVariables.playerScore = 0;
			Do("put bonus" + (i + 5) + " 0 1", "frames 2");
			Assert.Equal(values[i], StaticVariables.playerScore);
			Assert.Equal(rows[i], Find("ScorePlaneInfo").renderer.material.mainTextureOffset.y);
		}
	}

	[Fact]
	public void HammersCapAtThree ()
	{
		Load();
		// Four hammer pickups leave only three.
		for (int i = 0; i < 4; i++) Do("put bonus3 0 1", "frames 2");
		Assert.Equal(3, StaticVariables.bonusHammer);
	}

	[Fact]
	public void AntiBonusIsIgnoredWhileAnotherRuns ()
	{
		Load();
		// With the boost still running, the reverse-control pickup adds no script and sets no
		// flag.
		Do("put bonus1 0 1", "frames 2", "put bonus2 0 1", "frames 2");
		Assert.Null(Controller("AB_ReverseControl"));
		Assert.False(StaticVariables.ABRCIsNow);
	}

	[Fact]
	public void HammerIconsFollowTheVector ()
	{
		Load();
		StaticVariables.bonusHammer = 2;
		StaticVariables.hammersVector = 1;
		Do("frames 1");
		// Icons are 96 apart: hammersVector 1 stacks them down (y 0 and 96), 0 lines them up to
		// the right (x 0 and 96), and pausing hides them.
		Rect[] down = GUI.Last.Where(d => d.name == "screenHammer").Select(d => d.rect).ToArray();
		Assert.Equal(new[] { 0f, 96f }, down.Select(r => r.y));
		StaticVariables.hammersVector = 0;
		Do("frames 1");
		Rect[] right = GUI.Last.Where(d => d.name == "screenHammer").Select(d => d.rect).ToArray();
		Assert.Equal(new[] { 0f, 96f }, right.Select(r => r.x));
		StaticVariables.paused = true;
		Do("frames 1");
		Assert.False(Drawn("screenHammer"));
	}

	[Fact]
	public void CollisionCrashesTheRunner ()
	{
		Load();
		StaticVariables.speed = 60;
		Do("put block 0 5", "frames 1", "collide block(Clone)");
		Assert.True(StaticVariables.gameOver);
		Assert.Equal(0, StaticVariables.speed);
		Assert.Null(Find("Player/Flying"));
		Assert.Equal(5 - 1.773871f, Find("Player").transform.position.z, 3);
		// The decal sits 0.51 in front of the block at 5, at 4.49, while the player stops the same
		// 1.773871 short as in the block test.
		Assert.Equal(5 - 0.51f, Find("Decal").transform.position.z, 3);
		Assert.True(Find("Player/FlyingCrashPivot/FlyingCrash").animation.isPlaying);
	}

	[Fact]
	public void GameOverHologramTurnsToTheEnd ()
	{
		Load();
		// The script is added directly, so the hologram sequence runs without a crash.
		Find("Player/GameOverCenter").AddComponent("RotateGameOverHologram");
		Do("frames 100");
		Assert.False(StaticVariables.gameOver);
		Assert.NotNull(Find("Player/GameOverCenter/GameOverHologram"));
		Do("frames 70");
		// Game over arrives between 100 and 170 frames, with the hologram turned nearly back to 0.
		Assert.True(StaticVariables.gameOver);
		Assert.True(Find("Player/GameOverCenter").transform.localEulerAngles.y < 15);
	}

	[Fact]
	public void TrackTurnBendsTheBonesAndTurnsTheSky ()
	{
		Load();
		Transform bone15 = Find("Bone15").transform;
		// The far end of the straight track starts at z 140.
		Assert.Equal(140, bone15.position.z, 3);
		StaticVariables.speed = 60;
		((CreateBuildings)Controller("CreateBuildings")).distBeforeRT = 60;
		Do("frames 1");
		Assert.True(StaticVariables.trackInRotation);
		Assert.InRange(StaticVariables.trackAngle, -45, 45);
		Assert.NotNull(Controller("RotateTrackFirst"));
		// Fixing the angle at 30 makes the bend predictable; the loop allows up to 2000 frames for
		// the second stage to start.
		StaticVariables.trackAngle = 30;
		for (int i = 0; i < 2000 && Controller("RotateTrackSecond") == null; i++) Do("frames 1");
		// Each bone keeps its share of the angle: 4 degrees for 15 to 11, 2 for 10 to 6, 1 for 5 to 2.
		Assert.Equal(new float[] { 4, 4, 2, 1, 1 }, new[] { 15, 11, 10, 5, 2 }.Select(b => (float)System.Math.Round(Find("Bone" + b).transform.localEulerAngles.z)));
		// The bent chain swings the end of the track sideways.
		Assert.Equal(25.8f, bone15.position.x, 1);
		for (int i = 0; i < 2000 && StaticVariables.trackInRotation; i++) Do("frames 1");
		// 330 is 360 minus the 30-degree turn, as eulerAngles reads back in 0..360.
		Assert.Equal(330, Find("3DSBCamPivot").transform.eulerAngles.y, 2);
		Assert.Equal(0, bone15.localEulerAngles.z, 2);
		Assert.Equal(0, bone15.position.x, 3);
		CreateBuildings buildings = (CreateBuildings)Controller("CreateBuildings");
		Assert.Equal(0, buildings.flag);
		// Once the turn ends, the distance to the next turn is drawn afresh in this range.
		Assert.InRange(buildings.distBeforeRT, 30000, 149999);
	}

	[Fact]
	public void SceneryMoves ()
	{
		Load();
		StaticVariables.speed = 60;
		Do("put ring 0 231.462", "put bonus4 0 50", "frames 60");
		Transform ring = Find("ring(Clone)").transform, portal = Find("bonus4(Clone)").transform;
		Assert.Equal(0.0915f, ring.localScale.x, 3);
		Assert.Equal(120, portal.eulerAngles.z, 1);
		// The child reads 264, 360 minus 96, so it has turned 96 degrees the other way.
		Assert.Equal(360 - 96, portal.GetChild(0).eulerAngles.z, 1);
		Assert.Equal(2, portal.localScale.x);
		Do("frames 1");
		// After 61 frames both scrolling textures show the same 0.7 fractional offset.
		Assert.Equal(0.7f, Find("Grid").renderer.material.mainTextureOffset.y % 1, 3);
		Assert.Equal(0.7f, Find("Border").renderer.material.mainTextureOffset.x % 1, 3);
	}

	[Fact]
	public void SteeringFollowsTheSettings ()
	{
		PlayerPrefs.SetInt("Options_Controls_SensivityValue", 4);
		Load();
		Do("drag 100");
		Assert.Equal(1, Find("Player").transform.position.x, 3);
		StaticVariables.ABRCIsNow = true;
		// With ABRCIsNow set, the same "drag 100" brings x from 1 back to 0.
		Do("drag 100");
		Assert.Equal(0, Find("Player").transform.position.x, 3);
		StaticVariables.InvertAxisCBValue = 1;
		// Inverting the axis too turns the sign again, so "drag 50" ends at 0.5.
		Do("drag 50");
		Assert.Equal(0.5f, Find("Player").transform.position.x, 3);
	}
}
