using System;
using UnityEngine;

public class RotateTrackRing : MonoBehaviour
{
	private float speedRot = 0.1f;
	private float AngRotation;
	public void Start () {
		speedRot = UnityEngine.Random.Range(-70, 70);
		transform.localScale = Vector3.zero;
	}
	
	public void Update ()
	{
		AngRotation+= speedRot*Time.deltaTime;
		transform.Rotate(new Vector3 (0, 0, speedRot*Time.deltaTime));
		// Lerp clamps its t, so a ring 75 units from z 306.462 is half size and one 150 or more
		// away is full size.
		transform.localScale = Vector3.Lerp(new Vector3 (0, 0, 0), new Vector3 (0.183f, 0.183f, 1), Mathf.Abs(transform.position.z - 306.462f)/150);
	}
	
}
