/*
 * Spins the portal about its local z at −240°/s and its first child at 144°/s in the opposite
 * direction, scaled by Time.deltaTime.
 */
using UnityEngine;

public class RotatePortal : MonoBehaviour
{
	private Transform secondPortal;
	public void Start () {
		secondPortal = transform.GetChild(0);
	}
	
	public void Update ()
	{
	    transform.Rotate(new Vector3 (0, 0, -240*Time.deltaTime));
   		secondPortal.Rotate(new Vector3 (0, 0, 144*Time.deltaTime));
	}
	
}
