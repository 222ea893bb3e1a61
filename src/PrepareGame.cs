/*
 * Runs one-time scene setup in Awake. It caps the frame rate, turns reflections on and sets the
 * track ground transparency to match, then caches three player pivot objects in StaticVariables
 * and hides them. It also seeds the city block colors, counts the run in PlayerPrefs and applies
 * the saved sound and music volumes. Awake runs before any Start, so the values written into
 * StaticVariables here are already in place when other scripts read them.
 */
using UnityEngine;

public class PrepareGame : MonoBehaviour
{
    public void Awake()
	{
		Application.targetFrameRate = 60;
		StaticVariables.enabledReflections = 1;

		//Actions for hiden Reflection camera
		if (StaticVariables.enabledReflections == 0)
		{
			GameObject.Find("ReflectionCamera").SetActiveRecursively(false);
			Vector3 cntrZ = GameObject.Find("StartBuildings").transform.localScale;
	   		cntrZ.y = -1;
	   		GameObject.Find("StartBuildings").transform.localScale = cntrZ;
	
			Vector3 vec = GameObject.Find("3DSBCamPivot").transform.localScale;
	   		vec.y = -1;
	   		GameObject.Find("3DSBCamPivot").transform.localScale = vec;
	
			float cTrack = 0.8f;
			Color colTrack = GameObject.Find("Track/MGround").transform.renderer.material.color;
			colTrack.a = cTrack;
			GameObject.Find("Track/MGround").transform.renderer.material.color = colTrack;
		    
		    float cTrackP = 0.8f;
		    Color colTrackP = GameObject.Find("TrackPart/MGround").transform.renderer.material.color;
		    colTrackP.a = cTrackP;
		    GameObject.Find("TrackPart/MGround").transform.renderer.material.color = colTrackP;
	
			Camera.main.cullingMask = -1;
			
		}
		
	
		//Actions for show Reflection camera
		if (StaticVariables.enabledReflections == 1)
		{
			// With reflections on, both ground materials (track and track part) get alpha 0.6;
			// only the alpha is replaced, and the RGB color is kept.
			float cTrack2 = 0.6f;
			Color colTrack2 = GameObject.Find("Track/MGround").transform.renderer.material.color;
			colTrack2.a = cTrack2;
			GameObject.Find("Track/MGround").transform.renderer.material.color = colTrack2;
		    
		    float cTrackP2 = 0.6f;
		    Color colTrackP2 = GameObject.Find("TrackPart/MGround").transform.renderer.material.color;
		    colTrackP2.a = cTrackP2;
		    GameObject.Find("TrackPart/MGround").transform.renderer.material.color = colTrackP2;
		}
		
	
		//For constantly scan pivot point
		StaticVariables.FlyingCrashPivot = GameObject.Find("Player/FlyingCrashPivot");
		// Each pivot is stored before it is deactivated, because GameObject.Find does not locate
		// inactive objects; later code can reach them only through these static references.
		StaticVariables.FlyingCrashPivot.SetActiveRecursively(false);
	
		StaticVariables.FlyingLaserCrashPivot = GameObject.Find("Player/FlyingLaserCrashPivot");
		StaticVariables.FlyingLaserCrashPivot.SetActiveRecursively(false);
	
		StaticVariables.FlyingLaserContactPivot = GameObject.Find("Player/FlyingLaserContactPivot");
		StaticVariables.FlyingLaserContactPivot.SetActiveRecursively(false);
	
		//Set colors for random blocks
		StaticVariables.cityColorFirst = new Color32(92, 72, 144, 255);
		
		StaticVariables.cityBasicColor = new Color32(35, 87, 114, 255);
		StaticVariables.cityColorSecond = new Color32(169, 20, 0, 255);
		// The current city color starts out equal to the basic color.
		StaticVariables.cityCurrentColor = new Color32(35, 87, 114, 255);
		
		//Count of games
		int totalGamePlayed = PlayerPrefs.GetInt("Statistics_TotalGamesPlayed");
		// GetInt yields 0 for a missing key, so the first run stores 1.
		totalGamePlayed++;
		PlayerPrefs.SetInt ("Statistics_TotalGamesPlayed", totalGamePlayed);
	
		// Volumes are saved as integers; a missing key reads as 0, which gives volume 0 for that
		// group.
		SetupSoundVolume(PlayerPrefs.GetInt("Options_Audio_volumeSound"));
		SetupMusicVolume(PlayerPrefs.GetInt("Options_Audio_volumeMusic"));
	}



	public void Update ()
	{

	}
	
	
	/// <summary>
	/// Applies one volume to each effect source on MAIN_CONTROLLER's GameMaterials component.
	/// Dividing by 8f keeps the math in floating point, so 8 gives 1.0 and 4 gives 0.5, where
	/// integer 4/8 would be 0.
	/// </summary>
	public void SetupSoundVolume(int val)
	{
		GameMaterials componentSound = (GameMaterials)GameObject.Find("MAIN_CONTROLLER").GetComponent("GameMaterials");
		componentSound.AntibonusSound.volume = val/8f;
		componentSound.BlockCrashSound.volume = val/8f;
		componentSound.BonusSound.volume = val/8f;
		componentSound.CrashSound.volume = val/8f;
		componentSound.LaserSound.volume = val/8f;
		componentSound.SwooshSound.volume = val/8f;
		componentSound.WarpSound.volume = val/8f;
		componentSound.ShieldSound.volume = val/8f;
		componentSound.CoinSound.volume = val/8f;
	}
	
	/// <summary>
	/// Uses the same divide-by-8 scaling as SetupSoundVolume, applied to the four music sources.
	/// </summary>
	public void SetupMusicVolume(int val)
	{
		GameMaterials componentSound = (GameMaterials)GameObject.Find("MAIN_CONTROLLER").GetComponent("GameMaterials");
		componentSound.MainMusic.volume = val/8f;
		componentSound.AntibonusMusic.volume = val/8f;
		componentSound.PortalMusic.volume = val/8f;
		componentSound.GameOverMusic.volume = val/8f;
	}

}
