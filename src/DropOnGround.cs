using UnityEngine;

/// <summary>
/// After a crash the runner falls to the ground (y 0.62 puts the feet at 0), then the crash animation stops.
/// </summary>
public class DropOnGround : MonoBehaviour
{
	public GameObject animFlying;

	public void Update ()
	{
		Vector3 pos = transform.position;
		pos.y -= 2*Time.deltaTime;
		if (pos.y > 0.62f)
		{
			transform.position = pos;
			return;
		}
		pos.y = 0.62f;
		transform.position = pos;
		animFlying.animation["Take 001"].speed = 0;
		Destroy(this);
	}
}
