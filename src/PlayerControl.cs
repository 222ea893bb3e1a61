using UnityEngine;

/// <summary>
/// Steering: a moving touch moves the runner sideways, scaled by the sensitivity setting.
/// </summary>
public class PlayerControl : MonoBehaviour
{
	private GameObject player;

	public void Start () {
		player = GameObject.Find("Player");
	}
	
	public void Update ()
	{
		if (StaticVariables.gameOver || StaticVariables.paused || Input.touchCount == 0) return;
		Touch touch = Input.GetTouch(0);
		if (touch.phase != TouchPhase.Moved) return;
		StaticVariables.deltaTouchPosDebug = touch.deltaPosition;
		float step = touch.deltaPosition.x*(StaticVariables.SensivityValue + 1)/500f;
		if (StaticVariables.InvertAxisCBValue == 1) step = -step;
		if (StaticVariables.ABRCIsNow) step = -step;
		Vector3 pos = player.transform.position;
		pos.x += step;
		player.transform.position = pos;
	}
}
