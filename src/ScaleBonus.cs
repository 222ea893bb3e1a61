/*
 * Records the bonus's starting z; each frame sets its local scale to a fixed 2 on every axis.
 */
using UnityEngine;

public class ScaleBonus : MonoBehaviour
{
	private float bonusPosZ;

	public void Start () {
		bonusPosZ = transform.position.z;
	}
	
	public void Update ()
	{
		float compression;
		compression = Mathf.Abs(transform.position.z - bonusPosZ)*2;
		if(compression > 1)
			compression = 1;
		transform.localScale = new Vector3(2, 2, 2);
	}
	
}
