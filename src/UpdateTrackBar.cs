using UnityEngine;

/// <summary>
/// The audio and controls settings: a touch on a bar sets its value 0..8 from where it hits, a tap on a
/// check box switches it between 0 and 1. Update3DButtons saves them on leaving the menu.
/// </summary>
public class UpdateTrackBar : MonoBehaviour
{
	public int volumeSound;
	public int volumeMusic;
	public int SensivityValue;
	public int InvertAxisCBValue;
	public int ControlTypeValue;

	public void Start () {
		volumeSound = PlayerPrefs.GetInt("Options_Audio_volumeSound");
		volumeMusic = PlayerPrefs.GetInt("Options_Audio_volumeMusic");
		SensivityValue = PlayerPrefs.GetInt("Options_Controls_SensivityValue");
		InvertAxisCBValue = PlayerPrefs.GetInt("Options_Controls_InvertAxisValue");
		ControlTypeValue = PlayerPrefs.GetInt("Options_Controls_ControlTypeValue");
	}
	
	public void Update ()
	{
		if (Input.touchCount == 0) return;
		RaycastHit hit = new RaycastHit();
		if (!Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(0).position), out hit, 100.0f)) return;
		GameObject go = hit.collider.gameObject;
		if (go == GameObject.Find("AUDIOmenuTrackbars/SoundBar")) volumeSound = BarValue(hit);
		if (go == GameObject.Find("AUDIOmenuTrackbars/MusicBar")) volumeMusic = BarValue(hit);
		if (go == GameObject.Find("CONTROLSmenuTrackbars/SensivityBar")) SensivityValue = BarValue(hit);
		if (Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			if (go == GameObject.Find("CONTROLSmenuBody/InvertAxisCB")) InvertAxisCBValue = 1 - InvertAxisCBValue;
			if (go == GameObject.Find("CONTROLSmenuBody/ControlTypeCB")) ControlTypeValue = 1 - ControlTypeValue;
		}
	}

	// 0 at the bar's left end, 8 at its right end.
	int BarValue (RaycastHit hit)
	{
		Transform bar = hit.collider.transform;
		float along = (hit.point.x - bar.position.x)/bar.lossyScale.x + 0.5f;
		int value = (int)(along*8 + 0.5f);
		return value < 0 ? 0 : value > 8 ? 8 : value;
	}
}
