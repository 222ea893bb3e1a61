using UnityEngine;

/// <summary>
/// Anti-bonus: steering is reversed for 5 s.
/// </summary>
public class AB_ReverseControl : MonoBehaviour
{
	private float startTime;

	public void Start () {
		startTime = Time.time;
		StaticVariables.ABRCIsNow = true;
	}
	
	public void Update ()
	{
		if (Time.time - startTime >= 5)
		{
			StaticVariables.ABRCIsNow = false;
			Destroy(this);
		}
	}
}
