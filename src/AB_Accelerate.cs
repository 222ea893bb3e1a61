using UnityEngine;

/// <summary>
/// Anti-bonus: the run goes half as fast again for 5 s, then back to the speed it had.
/// </summary>
public class AB_Accelerate : MonoBehaviour
{
	private float oldSpeed;
	private float startTime;

	public void Start () {
		oldSpeed = StaticVariables.speed;
		startTime = Time.time;
		StaticVariables.speed = oldSpeed*1.5f;
	}
	
	public void Update ()
	{
		if (Time.time - startTime >= 5)
		{
			StaticVariables.speed = oldSpeed;
			Destroy(this);
		}
	}
}
