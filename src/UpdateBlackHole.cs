using UnityEngine;

/// <summary>
/// Spins the black hole about z once the runner is near.
/// </summary>
public class UpdateBlackHole : MonoBehaviour
{
	public void Update ()
	{
		transform.Rotate(new Vector3(0, 0, 180*Time.deltaTime));
	}
}
