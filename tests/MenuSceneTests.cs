/*
 * Drives the menu scene through the command runner Do, then checks object positions, texts,
 * PlayerPrefs and the last drawn GUI items. Each test seeds PlayerPrefs before it loads the scene
 * through Load or OpenStats. Menu changes are followed by "frames 120" before positions are read.
 * One test starts a ScoreServer on a free loopback port and points Scenes.scoreServer at it.
 */
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class MenuSceneTests : Scene
{
	static void Load ()
	{
		Engine.LoadLevel("sceneMenu");
		Do("frames 2");
	}

	/// <summary>
	/// Panels are checked by local x. In these tests, 0 and 20 are the two positions a menu item
	/// swaps between as its menu opens or closes.
	/// </summary>
	static float X (string path) { return Find(path).transform.localPosition.x; }
	static string Text (string path) { return ((TextMesh)Find(path).GetComponent(typeof(TextMesh))).text; }
	/// <summary>
	/// The component is looked up by its type name on each call, so it comes from the scene that is
	/// loaded at that time.
	/// </summary>
	static Update3DButtons Menu () { return (Update3DButtons)Find("MAIN CONTROLLER").GetComponent("Update3DButtons"); }

	/// <summary>
	/// Loads the menu, taps the statistics item and runs 120 frames before callers assert.
	/// </summary>
	static void OpenStats ()
	{
		Load();
		Do("tap MenuItemStats", "frames 120");
	}

	[Fact]
	public void TapsAndEscapeMoveBetweenMenus ()
	{
		PlayerPrefs.SetInt("Statistics_BestScore", 246913);
		OpenStats();
		Assert.Equal(20, X("MenuItemStats"));
		Assert.Equal(20, X("MenuItemPlay"));
		Assert.Equal(0, X("STATISTICValues/BestScore"));
		Assert.Equal(0, X("STATSmenuBackBTN/MenuItemBack"));
		// A stored 246913 must be shown as "1 234 565", with a space between each digit group.
		Assert.Equal("1 234 565", Text("STATISTICValues/BestScore"));
		Do("key escape", "frames 120");
		Assert.Equal(0, X("MenuItemStats"));
		Assert.Equal(20, X("STATISTICValues/BestScore"));
		Do("tap MenuItemOptions", "frames 120", "tap MenuItemControls", "frames 120");
		Assert.Equal(0, X("CONTROLSmenuBody/InvertAxisCB"));
		Do("key escape", "frames 120", "key escape", "frames 120");
		Assert.Equal(0, X("MenuItemOptions"));
		Do("tap MenuItemExit", "frames 120", "tap MenuItemNo", "frames 120");
		Assert.Equal(0, X("MenuItemExit"));
		// Answering No leaves Engine.quit false. Only Yes, after escape reopens the exit menu,
		// sets it.
		Assert.False(Engine.quit);
		Do("key escape", "frames 120", "tap MenuItemYes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void StatisticsAreShown ()
	{
		PlayerPrefs.SetInt("Statistics_LastDistance", 20);
		PlayerPrefs.SetInt("Statistics_Portals", 7);
		PlayerPrefs.SetInt("Statistics_TotalPlayTime", 3725);
		PlayerPrefs.SetInt("Statistics_LongestPlayTime", 59);
		OpenStats();
		Assert.Equal("100", Text("STATISTICValues/LastScore"));
		Assert.Equal("7", Text("STATISTICValues/Portals"));
		Assert.Equal("1:02:05", Text("STATISTICValues/TotalPlayTime"));
		Assert.Equal("0:00:59", Text("STATISTICValues/LongestPlayTime"));
	}

	[Fact]
	public void ResetAsksFirst ()
	{
		PlayerPrefs.SetInt("Statistics_BlocksCrashed", 5);
		OpenStats();
		Do("tap ResetAllStats", "frames 1");
		Assert.True(Drawn("resetScoreConfirmTexture"));
		Do("press noBTN", "frames 1");
		Assert.False(Drawn("resetScoreConfirmTexture"));
		Assert.Equal(5, PlayerPrefs.GetInt("Statistics_BlocksCrashed"));
		Do("tap ResetAllStats", "frames 1", "press yesBTN", "frames 1");
		Assert.Equal(0, PlayerPrefs.GetInt("Statistics_BlocksCrashed"));
		Assert.Equal("0", Text("STATISTICValues/BlocksCrashed"));
	}

	[Fact]
	public void BestScoreUploadsAndTheListShowsIt ()
	{
		// Binding to port 0 lets the OS pick a free port. The listener stops right away so
		// ScoreServer can bind that same port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		ScoreServer server = new ScoreServer(port, "SECRET_KEY_PLACEHOLDER");
		Scenes.scoreServer = "http://127.0.0.1:" + port;
		PlayerPrefs.SetInt("Statistics_BestScore", 100);
		OpenStats();
		// The name is typed as "Ann", and the record list later shows it lower-case as "ann".
		Do("tap MenuItemOnlineScores", "frames 120", "tap UploadScore", "frames 1", "type Ann", "press sendBTN", "frames 1");
		Assert.True(Drawn("uploadingCompleteTex"));
		Do("press okBlueBTN", "frames 1");
		Assert.Equal(1, PlayerPrefs.GetInt("Upload_Score_Flag"));
		Assert.Null(Find("UploadScorePivot"));
		Assert.Equal("ann 500", Text("STATSOnline/SMenuPivot/Records"));

		// With the server stopped, this pass takes the failure path: the list shows
		// ConnectionFiled instead of Records, and sending shows uploadingFailedTex.
		server.Stop();
		// The flag set by the first upload is cleared before the stats are reloaded.
		PlayerPrefs.SetInt("Upload_Score_Flag", 0);
		Engine.Reset();
		OpenStats();
		Do("tap MenuItemOnlineScores", "frames 120");
		Assert.True(Find("ConnectionFiled").renderer.enabled);
		Assert.False(Find("Records").renderer.enabled);
		Do("tap UploadScore", "frames 1", "press sendBTN", "frames 1");
		Assert.True(Drawn("uploadingFailedTex"));
		// Sets a fixed address so the port chosen here does not stay in Scenes.scoreServer.
		Scenes.scoreServer = "http://127.0.0.1:8080";
	}

	[Fact]
	public void NameEntryShowsOnlyKnownLetters ()
	{
		Load();
		// checkString keeps only known letters and cuts to eight: "ab#" loses '#' and "abcdefghi"
		// loses 'i'.
		Assert.Equal("ab", Menu().checkString("ab#"));
		Assert.Equal("abcdefgh", Menu().checkString("abcdefghi"));
	}

	[Fact]
	public void SettingsAreSavedOnLeaving ()
	{
		Load();
		// Dragging the music bar by 100 is expected to give level 5, read from PlayerPrefs after
		// leaving the audio menu.
		Do("tap MenuItemOptions", "frames 120", "tap MenuItemAudio", "frames 120", "tap MusicBar", "drag 100");
		Do("tap AUDIOmenuBackBTN/MenuItemBack", "frames 120");
		Assert.Equal(5, PlayerPrefs.GetInt("Options_Audio_volumeMusic"));
		// Music volume is expected to be the saved level over 8, here 5/8 = 0.625.
		Assert.Equal(5 / 8f, Find("Main Camera/Music").audio.volume);
		Do("tap MenuItemControls", "frames 120", "tap SensivityBar", "tap InvertAxisCB", "key escape");
		Assert.Equal(4, PlayerPrefs.GetInt("Options_Controls_SensivityValue"));
		Assert.Equal(1, PlayerPrefs.GetInt("Options_Controls_InvertAxisValue"));
	}

	[Fact]
	public void PlayLoadsTheGame ()
	{
		Load();
		Do("tap MenuItemPlay");
		// Right after the tap, the controller and the load indicator exist. One frame later the
		// menu objects are gone.
		Assert.NotNull(Find("MAIN_CONTROLLER"));
		Assert.NotNull(Find("LoadIndicator"));
		Do("frames 1");
		Assert.Null(Find("MAIN CONTROLLER"));
		Assert.Null(Find("LoadIndicator"));
		Assert.Null(Find("INDEXmenu"));
	}

	[Fact]
	public void ReflectionsSwitch ()
	{
		Load();
		// Each send names an object, a method and an argument. Turning reflections off removes
		// ReflectionCamera, sets SkyPivot's y scale to -1 and sets the ground alpha to 0.8.
		Do("send MAIN CONTROLLER TurnOffReflections 0");
		Assert.Null(Find("ReflectionCamera"));
		Assert.Equal(-1, Find("SkyPivot").transform.localScale.y);
		Assert.Equal(0.8f, Find("Ground").renderer.material.color.a);
		Do("send MAIN CONTROLLER TurnOnReflections 1");
		Assert.NotNull(Find("ReflectionCamera"));
		Assert.Equal(1, Camera.main.cullingMask);
		Assert.Equal(1, StaticVariablesMenu.enabledMenuReflections);
	}
}
