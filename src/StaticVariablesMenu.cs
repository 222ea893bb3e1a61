/*
 * Static settings for the menu scene; Start only caches the ReflectionCamera object, and the other
 * fields are not set here.
 */
using UnityEngine;

public class StaticVariablesMenu : MonoBehaviour
{
	public static int enabledMenuReflections;
	public static GameObject menuRefCam;
	
	public static int soundVolume;
    public static int musicVolume;
    public static int uploadScoreFlag;
    public static int siteLogoFlag;


	public void Start () {
		menuRefCam = GameObject.Find("ReflectionCamera");
	}
}
