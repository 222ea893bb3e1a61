using UnityEngine;

/// <summary>
/// Carries a cracked copy back with the world, and removes it once it is behind the camera.
/// </summary>
public class MoveCrackedBlock : MonoBehaviour
{
	public void Update ()
	{
		Vector3 pos = transform.position;
		pos.z -= StaticVariables.speed*Time.deltaTime*0.3f;
		transform.position = pos;
		if (pos.z < -10)
			Destroy(gameObject);
	}
}
