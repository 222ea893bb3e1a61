using UnityEngine;

/// <summary>
/// Counts the distance down to the next track turn, then starts it with a random angle.
/// </summary>
public class CreateBuildings : MonoBehaviour
{
	public int flag;
	public float distBeforeRT;

	public void Start () {
		flag = 0;
		distBeforeRT = Random.Range(30000, 150000);
	}
	
	public void Update ()
	{
		if (flag != 0 || StaticVariables.gameOver || StaticVariables.paused) return;
		distBeforeRT -= StaticVariables.speed;
		if (distBeforeRT <= 0)
		{
			flag = 1;
			StaticVariables.trackAngle = Random.Range(-45, 46);
			StaticVariables.trackInRotation = true;
			gameObject.AddComponent("RotateTrackFirst");
		}
	}
}
