/*
 * Holds game-wide state in static fields that scripts read and write directly, such as speed, the
 * pause and game-over flags, city colors and cached objects. Start resets the per-run values,
 * because statics outlive a scene reload. It also reloads options and control positions from
 * PlayerPrefs, where a missing key reads as 0. Fields that Start leaves untouched, such as
 * enabledReflections, trackAngle and the city colors, keep whatever other scripts wrote.
 */
using UnityEngine;

public class StaticVariables : MonoBehaviour
{
    /// <summary>
    /// The global forward speed; track bending, texture scrolling and the intro ramp all scale with
    /// it.
    /// </summary>
    public static float speed = 0;
    public static bool gameOver = false;
    public static bool paused = false;
    public static bool preGameOver = false;
    public static Vector3 Vector3DSBCam;
    public static bool startEff;
    public static int difficulty;
    public static float distance = 0;
    public static float playerScore = 0;
    
    public static Color32 cityBasicColor;
    public static Color32 cityColorFirst;
    public static Color32 cityColorSecond;
    public static Color32 cityCurrentColor;
    public static int flagChangeColors = 0;
    public static int bonusHammer = 0;

  
    public static GameObject FlyingCrashPivot;
    public static GameObject FlyingLaserCrashPivot;
    public static GameObject FlyingLaserContactPivot;
    public static GameObject track;
    
    public static bool SuperFlag = false;
    public static bool ABRCIsNow = false;
    
    public static int soundVolume;
    public static int musicVolume;
    public static int SensivityValue;
    public static int InvertAxisCBValue;
    public static int ControlTypeValue;
    public static int enabledReflections;
    
    public static bool portalActive = false;
    
    public static int trackAngle;
   	public static bool trackInRotation = false;
    
    public static Vector2 deltaTouchPosDebug;
    
    public static int uploadScoreFlag;
    
    public static Vector2 buttonJumpPos;
    public static Vector2 buttonDoubleJumpPos;
    public static Vector2 hammersPos;
    public static int hammersVector;
    
    public void Start()
    {
	   
		speed = 0;
		gameOver = false;
		paused = false;
		preGameOver = false;
		Vector3DSBCam = new Vector3(0,0,0);
		// Setting startEff to true lets StartEffect run its opening sequence, which clears the
		// flag after 9 s.
		startEff = true;
		difficulty = 1;
		distance = 0;
		playerScore = 0;
		flagChangeColors = 0;
		bonusHammer = 0;
		SuperFlag = false;
		ABRCIsNow = false;
		portalActive = false;

		track = GameObject.Find("Track");
	
		
		// Volumes are stored as integers, which PrepareGame divides by 8 when it applies them.
		soundVolume = PlayerPrefs.GetInt("Options_Audio_volumeSound");
		musicVolume = PlayerPrefs.GetInt("Options_Audio_volumeMusic");
		SensivityValue = PlayerPrefs.GetInt("Options_Controls_SensivityValue");
		InvertAxisCBValue = PlayerPrefs.GetInt("Options_Controls_InvertAxisValue");
		ControlTypeValue = PlayerPrefs.GetInt("Options_Controls_ControlTypeValue");
		
		uploadScoreFlag = PlayerPrefs.GetInt("Upload_Score_Flag");
		
		// Each button position is read from a separate integer X key and Y key.
		buttonJumpPos = new Vector2(PlayerPrefs.GetInt("Options_Controls_JumpBtnCoordX"), PlayerPrefs.GetInt("Options_Controls_JumpBtnCoordY"));
	    buttonDoubleJumpPos = new Vector2(PlayerPrefs.GetInt("Options_Controls_DoubleJumpBtnCoordX"), PlayerPrefs.GetInt("Options_Controls_DoubleJumpBtnCoordY"));
	    hammersPos = new Vector2(PlayerPrefs.GetInt("Options_Controls_BonusHammerCoordX"), PlayerPrefs.GetInt("Options_Controls_BonusHammerCoordY"));
	    hammersVector = PlayerPrefs.GetInt("Options_Controls_BonusHammerVector");
		
		trackInRotation = false;
    }
    
    public void Update()
    {
    }


}
