/*
 * Shows the hologram's first child, then divides its local yaw by 1.02 each frame. Once the yaw
 * drops below 15° it sets gameOver; from 180° that takes 126 frames.
 */
using UnityEngine;

public class RotateGameOverHologram : MonoBehaviour
{
	public void Start () {
		gameObject.transform.GetChild(0).gameObject.SetActiveRecursively (true);
	}

	public void Update () {
		Vector3 angles = transform.localEulerAngles;
		angles.y = transform.localEulerAngles.y/1.02f;
		transform.localEulerAngles = angles;
		if(transform.localEulerAngles.y < 15)
		{
			StaticVariables.gameOver = true;
		}
	}

}
