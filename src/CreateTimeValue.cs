using UnityEngine;

/// <summary>
/// Shows a play time from the statistics as h:mm:ss when reset is set to 1.
/// </summary>
public class CreateTimeValue : MonoBehaviour
{
	public int reset;
	public string statisticsKey;

	public void Update ()
	{
		if (reset != 1) return;
		int seconds = PlayerPrefs.GetInt(statisticsKey);
		((TextMesh)GetComponent(typeof(TextMesh))).text = string.Format("{0}:{1:00}:{2:00}", seconds/3600, seconds/60%60, seconds%60);
		reset = 0;
	}
}
