/*
 * Drives a touch-based 3D main menu: each frame Update restores every button's idle material,
 * raycasts the first touch into the scene, swaps in the pressed material while the finger rests on
 * a tagged button, and on release changes menuState and slides menu groups out and in through
 * HideMenu and ShowMenu. OnGUI draws full-screen overlays for the name-entry, upload-progress,
 * upload-result and reset-confirmation states. While one is shown it clears enabledRayCastFlagGUI
 * so Update ignores touches on the 3D buttons. Statistics are read from PlayerPrefs into TextMesh
 * objects. Online scores are sent and fetched in coroutines that move menuState to the matching
 * overlay when a request finishes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class Update3DButtons : MonoBehaviour
{
	/// <summary>
	/// Hidden in Start and kept across the scene load. LoadNewLevel shows it and treats its child
	/// at index 1 as the progress bar, so the prefab needs at least two children.
	/// </summary>
	public GameObject loadIndicator;
	/// <summary>
	/// Idle materials. Update assigns them to the buttons every frame, so a button shows its
	/// pressed look only in frames where its touch branch sets the pressed material again.
	/// </summary>
	public Material mat_btn_startgame;
	public Material mat_btn_stats;
	public Material mat_btn_onlineScores;
	public Material mat_btn_information;
	public Material mat_btn_options;
	public Material mat_btn_exit;
	public Material mat_btn_audio;
	public Material mat_btn_controls;
	public Material mat_btn_back;
	public Material mat_btn_yes;
	public Material mat_btn_no;
	public Material mat_btn_run;
	public Material mat_btn_stages;
	public Material mat_btn_uploadScore;
	public Material mat_btn_resetStats;
	/// <summary>
	/// Pressed materials, set while the touch phase is Began or Stationary. A moving finger falls
	/// back to the idle material on the next frame.
	/// </summary>
	public Material mat_btn_startgame2;
	public Material mat_btn_stats2;
	public Material mat_btn_onlineScores2;
	public Material mat_btn_information2;
	public Material mat_btn_options2;
	public Material mat_btn_exit2;
	public Material mat_btn_audio2;
	public Material mat_btn_controls2;
	public Material mat_btn_back2;
	public Material mat_btn_yes2;
	public Material mat_btn_no2;
	public Material mat_btn_run2;
	public Material mat_btn_stages2;
	public Material mat_btn_uploadScore2;
	public Material mat_btn_resetStats2;
	/// <summary>
	/// Each of these objects must carry a TextMesh, which ReadAndSetStats overwrites.
	/// bestScoreUpload is optional because the code checks it before use.
	/// </summary>
	public GameObject bestScore;
	public GameObject bestScoreUpload;
	public GameObject lastScore;
	public GameObject totalGamesPlayed;
	public GameObject portals;
	public GameObject blocksCrashed;
	public GameObject blackHoles;
	public GameObject deathByLaser;
	/// <summary>
	/// The three play-time objects must each carry a CreateTimeValue component. ReadAndSetStats
	/// only sets its reset field.
	/// </summary>
	public GameObject lastPlayTimeCont;
	public GameObject longestPlayTimeCont;
	public GameObject totalPlayTimeCont;
	public Texture menuBackgroundTexture;
	public Texture texEnterYourName;
	/// <summary>
	/// Glyph sheet for PrintNums. GetSymbolOffset picks the UV rectangle for each digit and
	/// GetSymbolWidth gives its advance.
	/// </summary>
	public Texture fontNumsTex;
	/// <summary>
	/// Signed pixel extent of the last number drawn by PrintNums. OnGUI reads it on the next pass
	/// to centre the score, and it stays 0 until the first draw.
	/// </summary>
	int stringLength;
	public Texture texCaret;
	public Texture uploadingTex;
	public Texture uploadingCompleteTex;
	public Texture uploadingFailedTex;
	public Texture uploadingIndicatorTex;
	/// <summary>
	/// Glyph sheet for Text. It is read as an 8 by 8 grid of cells chosen by GetRect.
	/// </summary>
	public Texture texImageFont;
	public Texture resetScoreConfirmTexture;
	public GUIStyle okBlueBTN;
	public GUIStyle okRedBTN;
	public GUIStyle sendBTN;
	public GUIStyle inputWindowBTN;
	public GUIStyle backBTN;
	public GUIStyle yesBTN;
	public GUIStyle noBTN;
	/// <summary>
	/// Spinner angle in degrees for the uploading overlay. It grows by 100 per second and is never
	/// reduced, so it keeps counting while the overlay is shown.
	/// </summary>
	float rotAngle = 0;
	/// <summary>
	/// Static, so other scripts can read or set it. Update sets it to true every frame and clears
	/// it only in a frame where Escape is pressed, so touches are ignored in that frame.
	/// </summary>
	[System.NonSerialized]
	public static bool enabledRayCastFlag = false;
	/// <summary>
	/// Written by OnGUI: true by default and false while any overlay state (211, 212, 213, 214, 22)
	/// is drawn. Update needs both raycast flags before it handles a touch.
	/// </summary>
	[System.NonSerialized]
	public static bool enabledRayCastFlagGUI = false;
	/// <summary>
	/// One-shot guard for Escape. The first matching branch clears it, so later checks in the same
	/// frame cannot chain transitions. Escape is ignored until something sets it true again.
	/// </summary>
	[System.NonSerialized]
	public static bool enabledEscapeFlag = false;
	/// <summary>
	/// Menu states used here: 0 index, 1 start-game submenu, 2 stats, 21 online scores, 211 name
	/// entry, 212 uploading, 213 upload succeeded, 214 upload failed, 22 reset confirmation, 3
	/// information, 4 options, 41 audio, 43 controls, 5 exit confirmation.
	/// </summary>
	int menuState;
	int hidemenuflag;
	int showmenuflag;
	float timer;
	bool animMenu = false;
	GameObject statsCollection;
	GameObject btn_startgame;
	GameObject btn_stats;
	GameObject btn_information;
	GameObject btn_options;
	GameObject btn_exit;
	GameObject btn_audio;
	GameObject btn_controls;
	GameObject btn_yes;
	GameObject btn_no;
	GameObject btn_back_audio;
	GameObject btn_back_controls;
	GameObject btn_back_startgame;
	GameObject btn_back_stages;
	GameObject btn_onlineScores;
	GameObject btn_back_onlineScores;
	GameObject btn_uploadScore;
	GameObject btn_back_stats;
	GameObject btn_back_information;
	GameObject btn_back_options;
	GameObject btn_resetStats;
	GameObject informationPivot;
	GameObject statsPivot;
	string stringPlayerName;
	TouchScreenKeyboard keyboard;
	/// <summary>
	/// Appended to the name and score before hashing in postScore. It is not itself written into
	/// the request URL.
	/// </summary>
	string secretKey = "SECRET_KEY_PLACEHOLDER";
	/// <summary>
	/// postScore adds name, score and hash query parameters. getScores adds show=game to
	/// highscoreUrl.
	/// </summary>
	public string addScoreUrl = "http://scores.example/addscore.php";
	public string highscoreUrl = "http://scores.example/display.php";
	AudioSource musicComp;
	/// <summary>
	/// Every GameObject.Find here only finds active objects. A path that is missing or inactive
	/// leaves its field null, and the first Update then throws when it assigns a material to that
	/// button.
	/// </summary>
	public void Start()
	{
		enabledRayCastFlag = true;
		enabledEscapeFlag = true;
		menuState = 0;
		hidemenuflag = 0;
		showmenuflag = 0;
		timer = Time.time;
		// The indicator stays hidden until a game start. Together with the next two calls it keeps
		// this menu object and the indicator alive through LoadNewLevel, which destroys both when
		// loading ends.
		loadIndicator.SetActiveRecursively( false );
		DontDestroyOnLoad( loadIndicator );
		DontDestroyOnLoad( gameObject );
		statsCollection = GameObject.Find( "STATISTICValues" );
		//btn_startgame
		btn_startgame = GameObject.Find( "MenuItemPlay" );
		//btn_stats
		btn_stats = GameObject.Find( "MenuItemStats" );
		//btn_information
		btn_information = GameObject.Find( "MenuItemInformation" );
		//btn_options
		btn_options = GameObject.Find( "MenuItemOptions" );
		//btn_exit
		btn_exit = GameObject.Find( "MenuItemExit" );
		//btn_audio
		btn_audio = GameObject.Find( "MenuItemAudio" );
		//btn_controls
		btn_controls = GameObject.Find( "MenuItemControls" );
		//btn_yes
		btn_yes = GameObject.Find( "EXITmenu/ExitConfirm/MenuItemYes" );
		//btn_no
		btn_no = GameObject.Find( "EXITmenu/ExitConfirm/MenuItemNo" );
		//btn_back
		btn_back_audio = GameObject.Find( "AUDIOmenuBackBTN/MenuItemBack" );
		btn_back_controls = GameObject.Find( "CONTROLSmenuBackBTN/MenuItemBack" );
		//btn_backStartgame
		btn_back_startgame = GameObject.Find( "STARTGAMEmenuBackBTN/MenuItemBack" );
		//btn_onlineScores
		btn_onlineScores = GameObject.Find( "STATSOnlineScoresBTN/MenuItemOnlineScores" );
		//btn_backOnlineScores
		btn_back_onlineScores = GameObject.Find( "STATSOnlineScoresBackBTN/MenuItemBack" );
		//btn_backStats
		btn_back_stats = GameObject.Find( "STATSmenuBackBTN/MenuItemBack" );
		//btn_backInformation
		btn_back_information = GameObject.Find( "INFORMATIONmenuBackBTN/MenuItemBack" );
		//btn_backOptions
		btn_back_options = GameObject.Find( "OPTIONSmenu/MenuItemBack" );
		//btn_uploadScore
		btn_uploadScore = GameObject.Find( "STATSOnlineScoresBackBTN/UploadScorePivot/UploadScore" );
		//btn_resetStats
		btn_resetStats = GameObject.Find( "STATSmenu/SMenuPivot/ResetAllStatsP/ResetAllStats" );
		//informationPivot
		informationPivot = GameObject.Find( "INFORMATIONmenu/InfoPanelPivot" );
		//statsPivot
		statsPivot = GameObject.Find( "STATISTICValues/SValuesPivot" );
		// Hides the extra text field that the touch keyboard can show above itself. The typed name
		// is drawn by Text in OnGUI instead.
		TouchScreenKeyboard.hideInput = true;
		stringPlayerName = PlayerPrefs.GetString( "Player_Name" );
		// The upload button is hidden if a score was already uploaded or no best score exists.
		// resetScores and the 213 handler in OnGUI keep the same rule later.
		if( PlayerPrefs.GetInt( "Upload_Score_Flag" ) == 1 || PlayerPrefs.GetInt( "Statistics_BestScore" ) == 0 )
			GameObject.Find( "STATSOnlineScoresBackBTN/UploadScorePivot" ).SetActiveRecursively( false );
		// Cached for stopping the music on game start. SetupMusicVolume looks the same object up
		// again on its own.
		musicComp = ( AudioSource )GameObject.Find( "Main Camera/Music" ).GetComponent(typeof(AudioSource));
	}
	
	/// <summary>
	/// Runs only while animMenu is false. It handles Escape as a back action for each state, then
	/// at most one touch, acting on TouchPhase.Ended as the release of the button under the finger.
	/// </summary>
	public void Update()
	{
		if( !animMenu )
		{
			// This reset comes before the raycast, so the touch branches below can override a
			// single button with its pressed material in the same frame.
			btn_startgame.renderer.material = mat_btn_startgame;
			btn_stats.renderer.material = mat_btn_stats;
			btn_information.renderer.material = mat_btn_information;
			btn_options.renderer.material = mat_btn_options;
			btn_exit.renderer.material = mat_btn_exit;
			btn_audio.renderer.material = mat_btn_audio;
			btn_controls.renderer.material = mat_btn_controls;
			btn_yes.renderer.material = mat_btn_yes;
			btn_no.renderer.material = mat_btn_no;
			btn_back_audio.renderer.material = mat_btn_back;
			btn_back_controls.renderer.material = mat_btn_back;
			btn_onlineScores.renderer.material = mat_btn_onlineScores;
			btn_back_onlineScores.renderer.material = mat_btn_back;
			btn_back_stats.renderer.material = mat_btn_back;
			btn_back_information.renderer.material = mat_btn_back;
			btn_back_options.renderer.material = mat_btn_back;
			btn_uploadScore.renderer.material = mat_btn_uploadScore;
			btn_resetStats.renderer.material = mat_btn_resetStats;
			// Looked up every frame. The audio and controls back actions copy its slider values
			// into PlayerPrefs.
			UpdateTrackBar TOS_trackbar = ( UpdateTrackBar )GameObject.Find( "MAIN CONTROLLER" ).GetComponent( "UpdateTrackBar" );
			// Set true every frame and cleared below when Escape is pressed, so a touch and an
			// Escape in the same frame do not both act.
			enabledRayCastFlag = true;
			// The branches are separate ifs in a fixed order. Only the cleared enabledEscapeFlag
			// stops, for example, state 0 going to 5 and then straight back to 0 in one press.
			if( Input.GetKeyDown( KeyCode.Escape ) )
			{
				enabledRayCastFlag = false;
				// The tapped button is passed to HideMenu so it animates as pressed. Here the exit
				// button is found by tag, because no touch supplied it.
				if( menuState == 0 && enabledEscapeFlag )
				{
					enabledEscapeFlag = false;
					menuState = 5;
					HideMenu( "INDEXmenu", GameObject.FindGameObjectWithTag( "btn_exit" ) );
					ShowMenu( "EXITmenu" );
				}
				// The ExitConfirm object is passed as the pressed object. HideMenu therefore moves
				// it at the pressed speed instead of the group speed.
				if( menuState == 5 && enabledEscapeFlag )
				{
					enabledEscapeFlag = false;
					menuState = 0;
					HideMenu( "EXITmenu", GameObject.Find( "EXITmenu/ExitConfirm" ) );
					ShowMenu( "INDEXmenu" );
				}
				if( menuState == 1 && enabledEscapeFlag )
				{
					enabledEscapeFlag = false;
					menuState = 0;
					HideMenu( "STARTGAMEmenuBackBTN", GameObject.FindGameObjectWithTag( "btn_backStartgame" ) );
					HideMenu( "STARTGAMEmenu", GameObject.FindGameObjectWithTag( "btn_start_game" ) );
					ShowMenu( "INDEXmenu" );
				}
				
				// Stats groups are hidden with no pressed object, so every child slides out at the
				// same speed. Both pivot colliders are turned off because the index menu has no
				// panel.
				if( menuState == 2 && enabledEscapeFlag )
				{
					enabledEscapeFlag = false;
					menuState = 0;
					HideMenu( "STATSmenu", null );
					HideMenu( "STATISTICValues", null );
					HideMenu( "STATSmenuBackBTN", null );
					HideMenu( "STATSOnlineScoresBTN", null );
					ShowMenu( "INDEXmenu" );
					informationPivot.collider.enabled = false;
					statsPivot.collider.enabled = false;
				}
				
				// Going back from online scores re-reads statistics before the panels return. It
				// also hides both the records text and the connection-failed message so neither
				// stays visible over the stats.
				if( menuState == 21 && enabledEscapeFlag )
				{
					enabledEscapeFlag = false;
					menuState = 2;
					ReadAndSetStats();
					HideMenu( "STATSOnline", null );
					HideMenu( "STATSOnlineScoresBackBTN", null );
					ShowMenu( "STATSmenu" );
					ShowMenu( "STATISTICValues" );
					ShowMenu( "STATSOnlineScoresBTN" );
					ShowMenu( "STATSmenuBackBTN" );
					GameObject.Find( "STATSOnline/SMenuPivot/Records" ).renderer.enabled = false;
					GameObject.Find( "STATSOnline/SMenuPivot/ConnectionFiled" ).renderer.enabled = false;
					informationPivot.collider.enabled = false;
					statsPivot.collider.enabled = true;
				}
				if( menuState == 3 && enabledEscapeFlag )
				{
					enabledEscapeFlag = false;
					menuState = 0;
					HideMenu( "INFORMATIONmenu", GameObject.FindGameObjectWithTag( "btn_backInfo" ) );
					HideMenu( "INFORMATIONmenuBackBTN", GameObject.FindGameObjectWithTag( "btn_backInfo" ) );
					ShowMenu( "INDEXmenu" );
					informationPivot.collider.enabled = false;
					statsPivot.collider.enabled = false;
				}
				if( menuState == 4 && enabledEscapeFlag )
				{
					enabledEscapeFlag = false;
					menuState = 0;
					HideMenu( "OPTIONSmenu", GameObject.FindGameObjectWithTag( "btn_backOpt" ) );
					ShowMenu( "INDEXmenu" );
				}
				// Leaving audio saves the slider values and applies the music volume right away.
				// The touch back button at btn_backAud does the same, so the two paths must be
				// kept in step.
				if( menuState == 41 && enabledEscapeFlag )
				{
					enabledEscapeFlag = false;
					menuState = 4;
					HideMenu( "AUDIOmenu", GameObject.FindGameObjectWithTag( "btn_backAud" ) );
					HideMenu( "AUDIOmenuBackBTN", GameObject.FindGameObjectWithTag( "btn_backAud" ) );
					ShowMenu( "OPTIONSmenu" );
					HideMenu( "AUDIOmenuTrackbars", GameObject.FindGameObjectWithTag( "btn_backAud" ) );
					// The volume integers are stored unchanged. SetupMusicVolume divides by 8 to
					// get the AudioSource volume.
					PlayerPrefs.SetInt( "Options_Audio_volumeSound", TOS_trackbar.volumeSound );
					PlayerPrefs.SetInt( "Options_Audio_volumeMusic", TOS_trackbar.volumeMusic );
					SetupMusicVolume( TOS_trackbar.volumeMusic );
				}
				if( menuState == 43 && enabledEscapeFlag )
				{
					enabledEscapeFlag = false;
					menuState = 4;
					HideMenu( "CONTROLSmenuBackBTN", GameObject.FindGameObjectWithTag( "btn_backCont" ) );
					HideMenu( "CONTROLSmenuBody", GameObject.FindGameObjectWithTag( "btn_backCont" ) );
					HideMenu( "CONTROLSmenuTrackbars", GameObject.FindGameObjectWithTag( "btn_backCont" ) );
					ShowMenu( "OPTIONSmenu" );
					PlayerPrefs.SetInt( "Options_Controls_SensivityValue", TOS_trackbar.SensivityValue );
					PlayerPrefs.SetInt( "Options_Controls_InvertAxisValue", TOS_trackbar.InvertAxisCBValue );
					PlayerPrefs.SetInt( "Options_Controls_ControlTypeValue", TOS_trackbar.ControlTypeValue );
				}
			}
			// Only the first touch is used. Physics.Raycast runs before the flag checks, so a ray
			// is cast even when touches are blocked, but no branch runs unless both flags are
			// true.
			if( Input.touchCount > 0 )
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit();
				// Checks run against a limit of 100 world units. Every tag test below is a
				// separate if, but one collider has one tag, so at most one branch acts per frame.
				if( Physics.Raycast( ray, out hit, 100.0f ) && enabledRayCastFlag && enabledRayCastFlagGUI )
				{
					//touch start_game
					if( hit.collider.gameObject.CompareTag( "btn_start_game" ) )
					{
						// Began or Stationary shows the pressed material. Moved does not, so
						// dragging over a button shows it idle.
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_startgame2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							musicComp.Stop();
							StaticVariablesMenu.siteLogoFlag = 1;
							// The menu music is stopped first. StaticVariablesMenu.siteLogoFlag is
							// set for other code before the async load starts.
							StartCoroutine( LoadNewLevel() );
						}
					}
					//touch stats
					if( hit.collider.gameObject.CompareTag( "btn_stats" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_stats2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 2;
							ReadAndSetStats();
							HideMenu( "INDEXmenu", hit.collider.gameObject );
							ShowMenu( "STATSOnlineScoresBTN" );
							ShowMenu( "STATISTICValues" );
							ShowMenu( "STATSmenuBackBTN" );
							ShowMenu( "STATSmenu" );
							informationPivot.collider.enabled = false;
							statsPivot.collider.enabled = true;
						}
					}
					// This only moves to state 22. OnGUI then draws the confirmation overlay and
					// blocks further raycasts through enabledRayCastFlagGUI.
					if( hit.collider.gameObject.CompareTag( "btn_resetStats" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_resetStats2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 22;
						}
					}
					//touch backStats
					if( hit.collider.gameObject.CompareTag( "btn_backStats" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_back2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 0;
							HideMenu( "STATSmenu", null );
							HideMenu( "STATISTICValues", null );
							HideMenu( "STATSmenuBackBTN", null );
							HideMenu( "STATSOnlineScoresBTN", null );
							ShowMenu( "INDEXmenu" );
							informationPivot.collider.enabled = false;
							statsPivot.collider.enabled = false;
						}
					}
				//touch onlineScores
					
					if( hit.collider.gameObject.CompareTag( "btn_onlineScores" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_onlineScores2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							// Online scores replace the local stats panels. getScores fills the
							// Records TextMesh when its request finishes, and the text reads as
							// loading until then.
							menuState = 21;
							HideMenu( "STATSmenu", null );
							HideMenu( "STATISTICValues", null );
							HideMenu( "STATSmenuBackBTN", null );
							HideMenu( "STATSOnlineScoresBTN", null );
							ShowMenu( "STATSOnline" );
							ShowMenu( "STATSOnlineScoresBackBTN" );
							GameObject.Find( "STATSOnline/SMenuPivot/Records" ).renderer.enabled = true;
							// The coroutine runs on this component, so it stops if the object is
							// destroyed. On failure it swaps Records for the ConnectionFiled
							// message.
							StartCoroutine( getScores( GameObject.Find( "STATSOnline/SMenuPivot/Records" ) ) );
							informationPivot.collider.enabled = false;
							statsPivot.collider.enabled = false;
						}
					}
				//touch backOnlineScore
					
					if( hit.collider.gameObject.CompareTag( "btn_backOnlineScores" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_back2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 2;
							ReadAndSetStats();
							HideMenu( "STATSOnline", null );
							HideMenu( "STATSOnlineScoresBackBTN", null );
							ShowMenu( "STATSmenu" );
							ShowMenu( "STATISTICValues" );
							ShowMenu( "STATSOnlineScoresBTN" );
							ShowMenu( "STATSmenuBackBTN" );
							GameObject.Find( "STATSOnline/SMenuPivot/Records" ).renderer.enabled = false;
							GameObject.Find( "STATSOnline/SMenuPivot/ConnectionFiled" ).renderer.enabled = false;
							informationPivot.collider.enabled = false;
							statsPivot.collider.enabled = true;
						}
					}
				//btn_uploadScore
					if( hit.collider.gameObject.CompareTag( "btn_uploadScore" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_uploadScore2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 211;
							// Opens the keyboard preloaded with the saved name. State 211 makes
							// OnGUI take over input and copy keyboard.text into stringPlayerName
							// each pass.
							keyboard = TouchScreenKeyboard.Open( stringPlayerName );
						}
					}
					//touch information
					if( hit.collider.gameObject.CompareTag( "btn_information" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_information2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 3;
							HideMenu( "INDEXmenu", hit.collider.gameObject );
							ShowMenu( "INFORMATIONmenu" );
							ShowMenu( "INFORMATIONmenuBackBTN" );
							informationPivot.collider.enabled = true;
							statsPivot.collider.enabled = false;
						}
					}
					//touch backInfo
					if( hit.collider.gameObject.CompareTag( "btn_backInfo" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_back2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 0;
							HideMenu( "INFORMATIONmenu", hit.collider.gameObject );
							ShowMenu( "INDEXmenu" );
							informationPivot.collider.enabled = false;
							statsPivot.collider.enabled = false;
						}
					}
					//touch options
					if( hit.collider.gameObject.CompareTag( "btn_options" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_options2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 4;
							HideMenu( "INDEXmenu", hit.collider.gameObject );
							ShowMenu( "OPTIONSmenu" );
						}
					}
					//backOpt
					if( hit.collider.gameObject.CompareTag( "btn_backOpt" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_back2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 0;
							HideMenu( "OPTIONSmenu", hit.collider.gameObject );
							ShowMenu( "INDEXmenu" );
						}
					}
					//touch exit
					if( hit.collider.gameObject.CompareTag( "btn_exit" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_exit2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 5;
							HideMenu( "INDEXmenu", hit.collider.gameObject );
							ShowMenu( "EXITmenu" );
						}
					}
					//touch yes
					if( hit.collider.gameObject.CompareTag( "btn_exitconfirm_yes" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_yes2;
						// Application.Quit has no effect in the editor, so this branch is only
						// observable in a built player.
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
							Application.Quit();
					}
					//touch no
					if( hit.collider.gameObject.CompareTag( "btn_exitconfirm_no" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_no2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 0;
							// ExitConfirm is passed as the pressed object, but HideMenu skips
							// pressed handling for the No button tag itself.
							HideMenu( "EXITmenu", GameObject.Find( "EXITmenu/ExitConfirm" ) );
							ShowMenu( "INDEXmenu" );
						}
					}
					//touch audio
					if( hit.collider.gameObject.CompareTag( "btn_audio" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_audio2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 41;
							// The audio panels appear only after OPTIONSmenu starts sliding out.
							// The sliders live in AUDIOmenuTrackbars, which UpdateTrackBar reads
							// from.
							HideMenu( "OPTIONSmenu", hit.collider.gameObject );
							ShowMenu( "AUDIOmenu" );
							ShowMenu( "AUDIOmenuBackBTN" );
							ShowMenu( "AUDIOmenuTrackbars" );
						}
					}

					if( hit.collider.gameObject.CompareTag( "btn_backAud" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_back2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 4;
							HideMenu( "AUDIOmenu", null );
							HideMenu( "AUDIOmenuBackBTN", null );
							HideMenu( "AUDIOmenuTrackbars", null );
							ShowMenu( "OPTIONSmenu" );
							// These writes match the Escape path for state 41: sound and music
							// volume are saved, then the music volume is applied.
							PlayerPrefs.SetInt( "Options_Audio_volumeSound", TOS_trackbar.volumeSound );
							PlayerPrefs.SetInt( "Options_Audio_volumeMusic", TOS_trackbar.volumeMusic );
							SetupMusicVolume( TOS_trackbar.volumeMusic );
						}
					}
					//touch controls
					if( hit.collider.gameObject.CompareTag( "btn_controls" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_controls2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 43;
							HideMenu( "OPTIONSmenu", hit.collider.gameObject );
							ShowMenu( "CONTROLSmenuBackBTN" );
							ShowMenu( "CONTROLSmenuBody" );
							ShowMenu( "CONTROLSmenuTrackbars" );
						}
					}
					//touch back_conrols
					if( hit.collider.gameObject.CompareTag( "btn_backCont" ) )
					{
						if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary )
							hit.collider.gameObject.renderer.material = mat_btn_back2;
						if( Input.GetTouch(0).phase == TouchPhase.Ended )
						{
							menuState = 4;
							HideMenu( "CONTROLSmenuBackBTN", null );
							HideMenu( "CONTROLSmenuBody", null );
							HideMenu( "CONTROLSmenuTrackbars", null );
							ShowMenu( "OPTIONSmenu" );
							PlayerPrefs.SetInt( "Options_Controls_SensivityValue", TOS_trackbar.SensivityValue );
							PlayerPrefs.SetInt( "Options_Controls_InvertAxisValue", TOS_trackbar.InvertAxisCBValue );
							PlayerPrefs.SetInt( "Options_Controls_ControlTypeValue", TOS_trackbar.ControlTypeValue );
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Unity may call this several times per frame. The flag is recomputed on each call, so its
	/// last value reflects whether an overlay state is active. The state blocks are separate ifs,
	/// so a transition made in one pass is drawn from the next pass on.
	/// </summary>
	public void OnGUI()
	{
		enabledRayCastFlagGUI = true;
		// Name entry for uploading a score. The score shown and sent is the stored best score
		// times 5, the same scale ReadAndSetStats uses.
		if( menuState == 211 )
		{
			enabledRayCastFlagGUI = false;
			// The background is drawn over the whole screen so the 3D menu does not show through
			// the overlay.
			GUI.DrawTexture( new Rect( 0 * Screen.width / 1280, 0 * Screen.height / 720, Screen.width, Screen.height ), menuBackgroundTexture, ScaleMode.StretchToFill, true, 0 );
			GUI.DrawTexture( new Rect( Screen.width / 2 - 256 * ( Screen.width / 1280f ), Screen.height / Screen.height, 512 * ( Screen.width / 1280f ), 128 * ( Screen.height / 720f ) ), texEnterYourName, ScaleMode.ScaleToFit, true, 0 );
			int xCellSize = 96;
			int yCellSize = 54;
			// The invisible input-field button reopens the keyboard after the user closes it.
			// keyboard is set when entering 211 from Update, so it is not null here on that path.
			if( GUI.Button( new Rect( Screen.width / 2 - 192 * ( Screen.width / 1280f ), 128 * ( Screen.height / 720f ), 384 * ( Screen.width / 1280f ), 96 * ( Screen.height / 720f ) ), string.Empty, inputWindowBTN ) )
				if( !keyboard.active )
					keyboard = TouchScreenKeyboard.Open( stringPlayerName );
			// The name is lower-cased and filtered through checkString before drawing, so only
			// glyphs that GetRect maps are passed to Text.
			Text( ( int )( Screen.width / 2 - 192 * ( Screen.width / 1280f ) ), ( int )( 150 * ( Screen.height / 720f ) ), texImageFont, checkString( stringPlayerName.ToLower() ), yCellSize );
			// The x position uses stringLength from the previous PrintNums call. That value is
			// negative, so subtracting half of it moves the right-to-left number right by half its
			// width and centres it.
			PrintNums( new Rect( Screen.width / 2 - stringLength / 2, 230 * ( Screen.height / 720f ), xCellSize * ( Screen.width / 1280f ), xCellSize * ( Screen.height / 720f ) ), ( PlayerPrefs.GetInt( "Statistics_BestScore" ) * 5 ).ToString() );
			if( keyboard != null )
			{
				stringPlayerName = keyboard.text;
				// Names are capped at 8 characters in both the keyboard and the copy. For example,
				// typing 10 characters leaves the first 8 in both.
				if( stringPlayerName.Length > 8 )
				{
					keyboard.text = stringPlayerName.Substring( 0, 8 );
					stringPlayerName = stringPlayerName.Substring( 0, 8 );
				}
			}
			if( GUI.Button( new Rect( Screen.width / 2 - 256 * ( Screen.width / 1280f ), Screen.height / 2 + 64 * ( Screen.height / 720f ), 512 * ( Screen.width / 1280f ), 128 * ( Screen.height / 720f ) ), string.Empty, sendBTN ) )
			{
				// The upload uses the lower-cased name but not the checkString filter. The same
				// lower-cased name is saved as the default for next time.
				StartCoroutine( postScore( stringPlayerName.ToLower(), PlayerPrefs.GetInt( "Statistics_BestScore" ) * 5 ) );
				PlayerPrefs.SetString( "Player_Name", stringPlayerName.ToLower() );
				menuState = 212;
			}
			// Back and Escape return to online scores without uploading. Escape read in OnGUI can
			// be seen by several OnGUI passes in the same frame.
			if( GUI.Button( new Rect( Screen.width / 2 - 256 * ( Screen.width / 1280f ), Screen.height / 2 + 160 * ( Screen.height / 720f ), 512 * ( Screen.width / 1280f ), 128 * ( Screen.height / 720f ) ), string.Empty, backBTN )
				|| Input.GetKeyDown( KeyCode.Escape ) )
				menuState = 21;
		}
		// Shown while postScore waits. postScore alone moves the state on to 213 or 214.
		if( menuState == 212 )
		{
			enabledRayCastFlagGUI = false;
			GUI.DrawTexture( new Rect( Screen.width / 2 - 256 * ( Screen.width / 1280f ), Screen.height / 2 - 256 * ( Screen.height / 720f ), 512 * ( Screen.width / 1280f ), 512 * ( Screen.height / 720f ) ), uploadingTex, ScaleMode.StretchToFill, true, 0 );
			Vector2 pivotPoint = new Vector2( Screen.width / 2, Screen.height / 2 + 100 * ( Screen.height / 720f ) );
			// At 60 frames per second the spinner turns about 1.7 degrees per frame, or 100
			// degrees per second.
			rotAngle += 100 * Time.deltaTime;
			// RotateAroundPivot changes GUI.matrix for the rest of this OnGUI pass. Only the
			// indicator is drawn after it, so nothing else is rotated.
			GUIUtility.RotateAroundPivot( rotAngle, pivotPoint );
			GUI.DrawTexture( new Rect( pivotPoint.x - 48 * ( Screen.width / 1280f ), pivotPoint.y - 48 * ( Screen.height / 720f ), 96 * ( Screen.width / 1280f ), 96 * ( Screen.height / 720f ) ), uploadingIndicatorTex, ScaleMode.StretchToFill, true, 0 );
		}
		if( menuState == 213 )
		{
			enabledRayCastFlagGUI = false;
			GUI.DrawTexture( new Rect( Screen.width / 2 - 256 * ( Screen.width / 1280f ), Screen.height / 2 - 256 * ( Screen.height / 720f ), 512 * ( Screen.width / 1280f ), 512 * ( Screen.height / 720f ) ), uploadingCompleteTex, ScaleMode.StretchToFill, true, 0 );
			// Confirming success records the upload in PlayerPrefs and in the static flag,
			// refreshes the score list and hides the upload button. Start uses the same
			// PlayerPrefs flag to keep the button hidden later.
			if( GUI.Button( new Rect( Screen.width / 2 - 64 * ( Screen.width / 1280f ), Screen.height / 2 + 64 * ( Screen.height / 720f ), 128 * ( Screen.width / 1280f ), 128 * ( Screen.height / 720f ) ), string.Empty, okBlueBTN ) )
			{
				menuState = 21;
				PlayerPrefs.SetInt( "Upload_Score_Flag", 1 );
				StaticVariablesMenu.uploadScoreFlag = 1;
				StartCoroutine( getScores( GameObject.Find( "STATSOnline/SMenuPivot/Records" ) ) );
				GameObject.Find( "STATSOnlineScoresBackBTN/UploadScorePivot" ).SetActiveRecursively( false );
			}
		}
		if( menuState == 214 )
		{
			enabledRayCastFlagGUI = false;
			GUI.DrawTexture( new Rect( Screen.width / 2 - 256 * ( Screen.width / 1280f ), Screen.height / 2 - 256 * ( Screen.height / 720f ), 512 * ( Screen.width / 1280f ), 512 * ( Screen.height / 720f ) ), uploadingFailedTex, ScaleMode.StretchToFill, true, 0 );
			if( GUI.Button( new Rect( Screen.width / 2 - 64 * ( Screen.width / 1280f ), Screen.height / 2 + 64 * ( Screen.height / 720f ), 128 * ( Screen.width / 1280f ), 128 * ( Screen.height / 720f ) ), string.Empty, okRedBTN ) )
				menuState = 21;
		}
		// Reset confirmation, opened from the stats reset button. Both answers return to state 2.
		if( menuState == 22 )
		{
			enabledRayCastFlagGUI = false;
			GUI.DrawTexture( new Rect( 0 * Screen.width / 1280, 0 * Screen.height / 720, Screen.width, Screen.height ), menuBackgroundTexture, ScaleMode.StretchToFill, true, 0 );
			// NewRect takes coordinates on a 1280x720 layout. The yes button at x -64 starts
			// slightly off the left edge by design of those numbers.
			GUI.DrawTexture( NewRect(	256,	70,	768,	288	), resetScoreConfirmTexture, ScaleMode.ScaleToFit, true, 0 );
			if( GUI.Button( NewRect(	-64,	400,	768,	192	), string.Empty, yesBTN ) )
			{
				resetScores();
				ReadAndSetStats();
				// Zeroing the best score means no score can be uploaded, so the upload button is
				// hidden. GameObject.Find returns null if the button is already inactive, hence
				// the check.
				GameObject go = GameObject.Find( "STATSOnlineScoresBackBTN/UploadScorePivot" );
				if( go )
					go.SetActiveRecursively( false );
				menuState = 2;
			}
			if( GUI.Button( NewRect(	576,	400,	768,	192	), string.Empty, noBTN )
			|| Input.GetKeyDown( KeyCode.Escape ) )
				menuState = 2;
		}
	}
	
	/// <summary>
	/// Disables menu reflections. The sky pivot's y scale goes to -1, the main camera renders every
	/// layer (a mask of -1 sets all bits), and the ground becomes more opaque at alpha 0.8.
	/// TurnOnReflections undoes each step.
	/// </summary>
	public void TurnOffReflections( int CBValue )
	{
			StaticVariablesMenu.enabledMenuReflections = CBValue;
			StaticVariablesMenu.menuRefCam.SetActiveRecursively( false );
			Vector3 tempScale = GameObject.Find( "SkyPivot" ).transform.localScale;
			tempScale.y = -1;
			GameObject.Find( "SkyPivot" ).transform.localScale = tempScale;
			// A culling mask of -1 has all 32 layer bits set.
			Camera.main.cullingMask = ( -1 );
			Color tempColor = GameObject.Find( "Ground" ).transform.renderer.material.color;
			tempColor.a = 0.8f;
			GameObject.Find( "Ground" ).transform.renderer.material.color = tempColor;
	}

	/// <summary>
	/// Turns reflections back on: it activates the reflection camera, sets the sky y scale to 1,
	/// lets the main camera render only layer 0, and sets ground alpha to 0.6 so more of the
	/// reflection shows through.
	/// </summary>
	public void TurnOnReflections( int CBValue )
	{
		StaticVariablesMenu.enabledMenuReflections = CBValue;
		StaticVariablesMenu.menuRefCam.SetActiveRecursively( true );
		Vector3 tempScale = GameObject.Find( "SkyPivot" ).transform.localScale;
		tempScale.y = 1;
		GameObject.Find( "SkyPivot" ).transform.localScale = tempScale;
		// A mask of 1 has only bit 0 set, so the main camera renders only layer 0.
		Camera.main.cullingMask = ( 1 );
		Color tempColor = GameObject.Find( "Ground" ).transform.renderer.material.color;
		tempColor.a = 0.6f;
		GameObject.Find( "Ground" ).transform.renderer.material.color = tempColor;
	}

	/// <summary>
	/// Copies stored statistics into the TextMesh fields. Distances are multiplied by 5 before
	/// display, matching the score used for upload, and large numbers get a space every three
	/// digits from the right.
	/// </summary>
	public void ReadAndSetStats()
	{
		int tempBestScore = PlayerPrefs.GetInt( "Statistics_BestScore" ) * 5;
		string tempBestScoreString = tempBestScore.ToString();
		// Spaces are inserted from the right using the original length, so earlier insert
		// positions are unaffected. For example, 1234567 (length 7, ceil(7/3) = 3) gives an insert
		// at 4, then at 1: "1 234 567". Values of 999 or less get no spaces.
		for( int i = 1; i < Mathf.Ceil( tempBestScore.ToString().Length / 3f ); i++)
			tempBestScoreString = tempBestScoreString.Insert( tempBestScore.ToString().Length - i*3, " " );
		( ( TextMesh )bestScore.GetComponent( typeof( TextMesh ) ) ).text = tempBestScoreString;
		// Optional field. Unity's null check on the object lets this skip when no upload label is
		// assigned.
		if( bestScoreUpload )
			( ( TextMesh )bestScoreUpload.GetComponent( typeof( TextMesh ) ) ).text = tempBestScoreString;

		int tempLastScore = PlayerPrefs.GetInt( "Statistics_LastDistance" ) * 5;
		string tempLastScoreString = tempLastScore.ToString();
		for( int i = 1; i < Mathf.Ceil( tempLastScore.ToString().Length / 3f ); i++ )
			tempLastScoreString = tempLastScoreString.Insert( tempLastScore.ToString().Length - i*3, " " );
		( ( TextMesh )lastScore.GetComponent( typeof( TextMesh ) ) ).text = tempLastScoreString;
		
		int tempTotalScore = PlayerPrefs.GetInt( "Statistics_TotalGamesPlayed" );
		( ( TextMesh )totalGamesPlayed.GetComponent( typeof( TextMesh ) ) ).text = tempTotalScore.ToString();
		
		int tempPortals = PlayerPrefs.GetInt( "Statistics_Portals" );
		( ( TextMesh )portals.GetComponent( typeof( TextMesh ) ) ).text = tempPortals.ToString();
		
		int tempBlocksCrashed = PlayerPrefs.GetInt( "Statistics_BlocksCrashed" );
		( ( TextMesh )blocksCrashed.GetComponent( typeof( TextMesh ) ) ).text = tempBlocksCrashed.ToString();
		
		int tempBlackHoles = PlayerPrefs.GetInt( "Statistics_BlackHoles" );
		( ( TextMesh )blackHoles.GetComponent( typeof( TextMesh ) ) ).text = tempBlackHoles.ToString();
		
		int tempDeathByLaser = PlayerPrefs.GetInt( "Statistics_DeathByLaser" );
		( ( TextMesh )deathByLaser.GetComponent( typeof( TextMesh ) ) ).text = tempDeathByLaser.ToString();
		
		CreateTimeValue createTimeValue;
		
		// The three play-time displays are only told to refresh through their reset field. The
		// time values themselves come from CreateTimeValue.
		createTimeValue = ( CreateTimeValue )lastPlayTimeCont.GetComponent( "CreateTimeValue" );
		createTimeValue.reset = 1;

		createTimeValue = ( CreateTimeValue )longestPlayTimeCont.GetComponent( "CreateTimeValue" );
		createTimeValue.reset = 1;
		
		createTimeValue = ( CreateTimeValue )totalPlayTimeCont.GetComponent( "CreateTimeValue" );
		createTimeValue.reset = 1;
	}
	
	/// <summary>
	/// Animates a menu group out. A MoveMenuItem is added to each active child of the named object
	/// except go, with speedV3.x of 14. The pressed button go, unless it is the exit-confirm No
	/// button, gets pressed set and a speed of 12. The named object must be active or Find returns
	/// null and the loop throws.
	/// </summary>
	public void HideMenu( string name, GameObject go )
	{
		GameObject menu = GameObject.Find( name );
		for( int i = 0; i < menu.transform.childCount; i++ )
			if( menu.transform.GetChild( i ).gameObject != go && menu.transform.GetChild( i ).gameObject.active )
			{
				menu.transform.GetChild( i ).gameObject.AddComponent( "MoveMenuItem" );
				MoveMenuItem tempMM = ( MoveMenuItem )menu.transform.GetChild( i ).gameObject.GetComponent( "MoveMenuItem" );
				tempMM.speedV3.x = 14;
				tempMM.show = false;
				// The current material is stored so MoveMenuItem can refer to it. For the pressed
				// button this is the pressed material set earlier in the same frame.
				tempMM.defaultMaterial = menu.transform.GetChild( i ).gameObject.renderer.material;
			}
		// Callers pass null when every child should leave at the group speed.
		if( go != null )
			if( !go.CompareTag( "btn_exitconfirm_no" ) )
			{
				go.AddComponent("MoveMenuItem");
				MoveMenuItem tempMM = ( MoveMenuItem )go.GetComponent( "MoveMenuItem" );
				tempMM.pressed = true;
				tempMM.speedV3.x = 12;
				tempMM.show = false;
				tempMM.defaultMaterial = go.renderer.material;
			}
	}
	
	/// <summary>
	/// Animates a group in with speedV3.x of -12, the opposite direction to HideMenu. Only active
	/// children get a mover, and the named object must be findable (active).
	/// </summary>
	public void ShowMenu( string name )
	{
		GameObject menu = GameObject.Find( name );
		for( int i = 0; i < menu.transform.childCount; i ++ )
			if( menu.transform.GetChild( i ).gameObject.active )
			{
				menu.transform.GetChild( i ).gameObject.AddComponent("MoveMenuItem");
				MoveMenuItem tempMM = ( MoveMenuItem )menu.transform.GetChild( i ).gameObject.GetComponent( "MoveMenuItem" );
				tempMM.speedV3.x = -12;
				tempMM.show = true;
				tempMM.defaultMaterial = menu.transform.GetChild( i ).gameObject.renderer.material;
			}
	}
	
	/// <summary>
	/// Scales a rectangle from a 1280x720 design layout to the current screen. At 1920x1080 the
	/// factor is 1.5, so (256, 70, 768, 288) becomes (384, 105, 1152, 432).
	/// </summary>
	public Rect NewRect( int x, int y, int width, int height )
	{
		return new Rect( x * ( Screen.width / 1280f ), y * ( Screen.height / 720f ), width * ( Screen.width / 1280f ), height * ( Screen.height / 720f ) );
	}
	
	/// <summary>
	/// Draws the digits of str right to left, starting one glyph width left of tempRect.x. An extra
	/// gap of half the glyph width is inserted before every fourth digit, grouping the number in
	/// threes. The advance per digit is its GetSymbolWidth minus 40, scaled by width/128.
	/// </summary>
	public void PrintNums( Rect tempRect, string str )
	{
		int lenght = str.Length;
		// Starts one width to the left so the first (rightmost) digit ends at tempRect.x. The
		// whole number therefore extends left of x.
		int offset = ( int )-tempRect.width;
		int counter = 0;
		for( int i = lenght - 1; i > -1; i -- )
		{
			counter ++;
			// The counter reaches 4 before the 4th, 7th, 10th digit from the right. For "1234567"
			// gaps fall before 4 and before 1, giving 1 234 567.
			if( counter == 4 )
			{
				offset = ( int )( offset - 64 * ( tempRect.width / 128f ) );
				counter = 1;	
			}
			GUI.DrawTextureWithTexCoords(
				new Rect( tempRect.x + offset, tempRect.y, tempRect.width, tempRect.height ), fontNumsTex, GetSymbolOffset( str[ i ] ), true );
			// Offsets are cast to int on every step, so fractional advances are truncated and
			// small errors can build up along a long number.
			offset = ( int )( offset - ( GetSymbolWidth( str[ i ] ) * ( tempRect.width / 128f ) - 40 * ( tempRect.width / 128f ) ) );
		}
		// Stored for the centring calculation in the next OnGUI pass. It is negative, because
		// offsets grow leftwards.
		stringLength = ( int )( offset + 64 * ( tempRect.width / 128f ) );
	}
	
	/// <summary>
	/// Returns the width in glyph units (before scaling) using the same advance rule as PrintNums.
	/// Here the extra 64 is added after the 4th, 7th, 10th character counting from the left.
	/// </summary>
	public int GetStringWidth( string str )
	{
		int lenght = str.Length;
		int tempRes = 0;
		int counter = 0;
		for( int i = 0; i < lenght; i ++ )
		{
			counter ++;
			tempRes += ( GetSymbolWidth( str[ i ] ) - 40 );
			if( counter == 4 )
			{
				tempRes += 64;
				counter = 1;	
			}
		}
		return tempRes;
	}

	/// <summary>
	/// Lower-cases a copy for comparison and removes every character not in the allowed set. It
	/// keeps the original case of the characters it keeps, and returns empty input unchanged.
	/// </summary>
	public string checkString( string message )
	{
		if( message.Length > 0 )
		{
			char[] allowedChars = "abcdefghijklmnopqrstuvwxyz_1234567890. ".ToCharArray();
			char[] arrChar = message.ToLower().ToCharArray();
			if( message.Length > 0 )
			{
				// Removes only one trailing character, so a 10-character input leaves 9 before
				// filtering.
				if( message.Length > 8 )
					message = message.Substring( 0, message.Length - 1 );
				for( int i = 0; i < message.Length; i++ )
				{
					bool isAllowed = false;
					for( int j = 0; j < allowedChars.Length; j++ )
						if( arrChar[ i ] == allowedChars[ j ] )
							isAllowed = true;
					if( !isAllowed )
					{
						message = message.Remove( i, 1 );
						// The lower-cased copy is rebuilt and i is stepped back so the character
						// that moved into the removed slot is checked. One message is printed per
						// removed character.
						arrChar = message.ToLower().ToCharArray();
						i--;
						print( "Error! The line has invalid characters. Use only Latin characters and digits." );
					}
				}
			}
		}
		return message;
	}
	

	/// <summary>
	/// Blinks the caret: sin(t*8) is positive half the time, a cycle of about 0.79 seconds.
	/// </summary>
	public void DrawCaret( Rect rect, Texture tex )//Draw cursor
	{
		if( ( Mathf.Sin( Time.time * 8 ) > 0 ) )
			GUI.DrawTexture( rect, tex );
	}


	/// <summary>
	/// Draws txt from the texImageFont grid at fontSize, scaled from the 1280x720 layout, then a
	/// blinking caret after the last glyph. Each glyph advances by width/1.2. At 1280 wide with
	/// fontSize 54 the advance is 45 pixels, so neighbouring cells overlap by 9.
	/// </summary>
	public void Text( int xpos, int ypos, Texture imageFont, string txt, int fontSize )
	{
		int lenght = txt.Length;
		float symbolWidth = fontSize * ( Screen.width / 1280f );
		float symbolHeight = fontSize * ( Screen.height / 720f );
		int i = 0;
		for( ; i < lenght; i++ )
		{
			GUI.DrawTextureWithTexCoords(
				new Rect( i * ( symbolWidth / 1.2f ) + xpos, ypos, symbolWidth, symbolHeight ),
				imageFont, GetRect( txt[ i ] ) );
		}
		// Uses the same blink test as DrawCaret. i equals the text length here, so the caret sits
		// one advance past the last glyph, pulled 10 scaled pixels left.
		if( ( Mathf.Sin( Time.time * 8 ) > 0 ) )
			GUI.DrawTexture( new Rect( i * ( symbolWidth / 1.2f ) + xpos - 10 * ( Screen.width / 1280f ), ypos, symbolWidth, symbolHeight ), texCaret );
	}

	/// <summary>
	/// Maps a character code to a cell of an 8 by 8 grid, each 0.125 of the texture on a side. The
	/// x position is the column times 0.125 and the y position is the row times -0.125. Unmapped
	/// codes fall back to the cell at (0, 0).
	/// </summary>
	public Rect GetRect( int symbolNum )
	{
		// Default cell, also used by the final else. A character outside the table draws whatever
		// the sheet holds at (0, 0).
		Rect tempRect = new Rect( 0, 0, 0.125f, 0.125f );
		int tempNum = symbolNum;
		if( tempNum == 97 )//"a"
			tempRect = new Rect( 0, -0.125f, 0.125f, 0.125f );
		else if( tempNum == 98 )//"b"
			tempRect = new Rect( 0.125f, -0.125f, 0.125f, 0.125f );
		else if( tempNum == 99 )//"c"
			tempRect = new Rect( 2 * 0.125f, -0.125f, 0.125f, 0.125f );
		else if( tempNum == 100 )//"d"
			tempRect = new Rect( 3 * 0.125f, -0.125f, 0.125f, 0.125f );
		else if( tempNum == 101 )//"e"
			tempRect = new Rect( 4 * 0.125f, -0.125f, 0.125f, 0.125f );
		else if( tempNum == 102 )//"f"
			tempRect = new Rect( 5 * 0.125f, -0.125f, 0.125f, 0.125f );
		else if( tempNum == 103 )//"g"
			tempRect = new Rect( 6 * 0.125f, -0.125f, 0.125f, 0.125f );
		else if( tempNum == 104 )//"h"
			tempRect = new Rect( 7 * 0.125f, -0.125f, 0.125f, 0.125f );
		else if( tempNum == 105 )//"i"
			tempRect = new Rect( 0, 2 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 106 )//"j"
			tempRect = new Rect( 0.125f, 2 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 107 )//"k"
			tempRect = new Rect( 2 * 0.125f, 2 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 108 )//"l"
			tempRect = new Rect( 3 * 0.125f, 2 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 109 )//"m"
			tempRect = new Rect( 4 * 0.125f, 2 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 110 )//"n"
			tempRect = new Rect( 5 * 0.125f, 2 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 111 )//"o"
			tempRect = new Rect( 6 * 0.125f, 2 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 112 )//"p"
			tempRect = new Rect( 7 * 0.125f, 2 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 113 )//"q"
			tempRect = new Rect( 0, 3 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 114 )//"r"
			tempRect = new Rect( 0.125f, 3 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 115 )//"s"
			tempRect = new Rect( 2 * 0.125f, 3 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 116 )//"t"
			tempRect = new Rect( 3 * 0.125f, 3 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 117 )//"u"
			tempRect = new Rect( 4 * 0.125f, 3 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 118 )//"v"
			tempRect = new Rect( 5 * 0.125f, 3 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 119 )//"w"
			tempRect = new Rect( 6 * 0.125f, 3 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 120 )// "x"
			tempRect = new Rect( 7 * 0.125f, 3 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 121 )// "y"
			tempRect = new Rect( 0, 4 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 122 )// "z"
			tempRect = new Rect( 0.125f, 4 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 49 )// 1
			tempRect = new Rect( 2 * 0.125f, 4 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 50 )// 2
			tempRect = new Rect( 3 * 0.125f, 4 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 51 )// 3
			tempRect = new Rect( 4 * 0.125f, 4 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 52 )// 4
			tempRect = new Rect( 5 * 0.125f, 4 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 53 )// 5
			tempRect = new Rect( 6 * 0.125f, 4 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 54 )// 6
			tempRect = new Rect( 7 * 0.125f, 4 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 55 )// 7
			tempRect = new Rect( 0, 5 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 56 )// 8
			tempRect = new Rect( 0.125f, 5 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 57 )// 9
			tempRect = new Rect( 2 * 0.125f, 5 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 48 )// 0
			tempRect = new Rect( 3 * 0.125f, 5 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 43 )// +
			tempRect = new Rect( 4 * 0.125f, 5 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 45 )// -
			tempRect = new Rect( 5 * 0.125f, 5 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 46 )// .
			tempRect = new Rect( 6 * 0.125f, 5 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 33 )// !
			tempRect = new Rect( 7 * 0.125f, 5 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 63 )// ?
			tempRect = new Rect( 0, 6 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 47 )// /
			tempRect = new Rect( 1 * 0.125f, 6 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 92 )// backslash
			tempRect = new Rect( 2 * 0.125f, 6 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 40 )// (
			tempRect = new Rect( 3 * 0.125f, 6 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 41 )// )
			tempRect = new Rect( 4 * 0.125f, 6 * -0.125f, 0.125f, 0.125f );
		else if( tempNum == 32 )// ' '
			tempRect = new Rect( 5 * 0.125f, 6 * -0.125f, 0.125f, 0.125f );
		else
			tempRect = new Rect( 0, 0, 0.125f, 0.125f );
		return tempRect;
	}
	
	/// <summary>
	/// Starts loading sceneMain asynchronously and shows the loading indicator. Until the load
	/// finishes it scales and moves child 1 to match progress, then destroys this menu object and
	/// the indicator, which were kept alive by DontDestroyOnLoad.
	/// </summary>
	public IEnumerator LoadNewLevel()
	{
		AsyncOperation async = Application.LoadLevelAsync( "sceneMain" );
		loadIndicator.SetActiveRecursively( true );
		// Unparents every child of the indicator's parent, leaving the indicator at the scene
		// root. RotateCamera is removed so the menu camera stops turning during loading.
		loadIndicator.transform.parent.DetachChildren();
		Destroy( Camera.main.GetComponent( "RotateCamera" ) );
		// The loop yields once per frame. It ends when the operation reports isDone, after the new
		// scene is active.
		while( !async.isDone )
		{
			float aspr = async.progress;
			Vector3 tempScale = loadIndicator.transform.GetChild( 1 ).localScale;
			tempScale.x = aspr;
			loadIndicator.transform.GetChild( 1 ).localScale = tempScale;
			Vector2 tempTextureScale = loadIndicator.transform.GetChild( 1 ).renderer.material.mainTextureScale;
			tempTextureScale.x = aspr;
			loadIndicator.transform.GetChild( 1 ).renderer.material.mainTextureScale = tempTextureScale;
			Vector3 tempPosition = loadIndicator.transform.GetChild( 1 ).transform.localPosition;
			// The bar grows from the right. At progress 0.5 its x scale and texture scale are 0.5
			// and its local x is 2.5. At 1.0 its x is 0.
			tempPosition.x = 5 - aspr * 5;
			loadIndicator.transform.GetChild( 1 ).transform.localPosition = tempPosition;
			yield return null;
		}
		// This runs after the new scene has loaded. Destroying this object also ends this
		// coroutine.
		Destroy( gameObject );
		Destroy( loadIndicator );
	}

	// remember to use StartCoroutine when calling this function!
	public IEnumerator postScore( string name, int score )
	{
		// create hash from key, name, and score
		string hash = Md5.Md5Sum( "" + name + score + secretKey );
		// create url, using encoded name, score, and hash
		string highscore_url = addScoreUrl + "?name=" + WWW.EscapeURL( name ) + "&score=" + score + "&hash=" + hash;
		// Post the URL to the site and create a download object to get the result.
		WWW hs_post = new WWW( highscore_url );
		yield return hs_post; // Wait until the download is done
		// Any transport error shows the failure overlay (214). Otherwise the reply decides the
		// state, and OnGUI draws the overlay for whichever state is set.
		if( !string.IsNullOrEmpty( hs_post.error ) )
			menuState = 214;
		else
		{
			string result = hs_post.text;
			// Only a reply beginning with the exact prefix true01 counts as success (213). An
			// empty or different body also leads to 214.
			if( result != null && result.StartsWith( "true01", System.StringComparison.Ordinal ) )
				menuState = 213;
			else
				menuState = 214;
		}
	}

	// remember to use StartCoroutine when calling this function!
	public IEnumerator getScores( GameObject go )
	{
		// go must carry a TextMesh. It shows the loading text until the request finishes, then
		// either the list or nothing.
		TextMesh tempTM = ( TextMesh )go.GetComponent( typeof( TextMesh ) );
		tempTM.text = "Loading Scores";
		WWW hs_get = new WWW( highscoreUrl + "?show=game" );
		yield return hs_get;
		if( !string.IsNullOrEmpty( hs_get.error ) )
		{
			GameObject.Find( "STATSOnline/SMenuPivot/Records" ).renderer.enabled = false;
			GameObject.Find( "STATSOnline/SMenuPivot/ConnectionFiled" ).renderer.enabled = true;
		}
		else
		{
			string result = hs_get.text;
			// The six-character true01 prefix is stripped and the rest of the body is shown as-is.
			// Any other reply or an error hides Records and shows the connection-failed object.
			if( result != null && result.StartsWith( "true01", System.StringComparison.Ordinal ) )
			{
				result = result.Substring( 6 );
				tempTM.text = result;
			}
			else
			{
				GameObject.Find( "STATSOnline/SMenuPivot/Records" ).renderer.enabled = false;
				GameObject.Find( "STATSOnline/SMenuPivot/ConnectionFiled" ).renderer.enabled = true;
			}
		}
	}

	/// <summary>
	/// Zeroes every stored statistic and the upload flag. Start's rule for hiding the upload button
	/// then holds again, because the best score is 0.
	/// </summary>
	public void resetScores()
	{
		PlayerPrefs.SetInt( "Statistics_BestScore", 0 );
		PlayerPrefs.SetInt( "Statistics_LastDistance", 0 );
		PlayerPrefs.SetInt( "Statistics_TotalGamesPlayed", 0 );
		PlayerPrefs.SetInt( "Statistics_TotalPlayTime", 0 );
		PlayerPrefs.SetInt( "Statistics_LastPlayTime", 0 );
		PlayerPrefs.SetInt( "Statistics_LongestPlayTime", 0 );
		PlayerPrefs.SetInt( "Statistics_Portals", 0 );
		PlayerPrefs.SetInt( "Statistics_BlocksCrashed", 0 );
		PlayerPrefs.SetInt( "Statistics_BlackHoles", 0 );
		PlayerPrefs.SetInt( "Statistics_DeathByLaser", 0 );
		PlayerPrefs.SetInt( "Upload_Score_Flag", 0 );
	}
	/// <summary>
	/// Maps the integer slider value to AudioSource volume by dividing by 8. For example, 4 gives
	/// 0.5 and 8 gives full volume 1.0.
	/// </summary>
	public void SetupMusicVolume(int val)
	{
		( ( AudioSource )GameObject.Find("Main Camera/Music").GetComponent( typeof( AudioSource ) ) ).volume = val / 8f;
	}
}
