using UnityEngine;

/// <summary>
/// An intro hologram: hidden until startTime, then shown at Vec3 turned by Vec3rot; from sStartTime it
/// slides along local x to stopPosition at 10 units a second.
/// </summary>
public class UpdateHologram : MonoBehaviour
{
	public float stopPosition;
	public float startTime;
	public float sStartTime;
	public Vector3 Vec3;
	public Vector3 Vec3rot;

	public void Update ()
	{
		renderer.enabled = Time.timeSinceLevelLoad >= startTime;
		if (!renderer.enabled) return;
		if (Time.timeSinceLevelLoad >= sStartTime && Vec3.x != stopPosition)
		{
			float step = 10*Time.deltaTime;
			if (Mathf.Abs(stopPosition - Vec3.x) <= step) Vec3.x = stopPosition;
			else if (Vec3.x < stopPosition) Vec3.x += step;
			else Vec3.x -= step;
		}
		transform.localPosition = Vec3;
		transform.localEulerAngles = Vec3rot;
	}
}
