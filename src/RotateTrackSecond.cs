/*
 * Straightens the track after RotateTrackFirst. It walks the same bones from Bone15 to Bone1,
 * easing each from its bent angle back to identity, and turns the sky pivot's yaw in step. At
 * Bone1 it clears trackInRotation, snaps the sky to exactly trackAngle from its start and resets
 * CreateBuildings' flag. It then gives CreateBuildings a new random distBeforeRT and destroys
 * itself.
 */
using System;
using UnityEngine;

public class RotateTrackSecond : MonoBehaviour
{
	private float angleSBCameraZ = 0;
	private float cntrAngZ = 0;
	private float angleZ;
	private Transform lastBone;
	private Transform tran;
	private int bone;
	private float factor;
	private Quaternion rotation = Quaternion.identity;
	private GameObject sky;
	private GameObject mainCont;
	private int oldSkyAngle;
	
	
	public void Start () {
		angleZ = StaticVariables.trackAngle;
		factor = 4;
		lastBone = GameObject.Find("Bone15").transform;
		tran = lastBone;
		bone = 15;
		sky = GameObject.Find("3DSBCamPivot");
		mainCont = GameObject.Find("MAIN_CONTROLLER");
		// The starting sky yaw is truncated to whole degrees; both the running and the final sky
		// angle are measured from it.
		oldSkyAngle = (int)sky.transform.rotation.eulerAngles.y;
	}
	
	
	public void Update ()
	{
	
		if (!StaticVariables.gameOver  && !StaticVariables.paused)
		{
			cntrAngZ += StaticVariables.speed*Time.deltaTime/30;
			
			
			
			if (tran.localRotation == Quaternion.Euler(0, 0, 0))
				if (cntrAngZ >= 1)
				{
					// The finished bone is set to exact identity before the walk moves up, since
					// the equality test above only checks closeness.
					tran.localRotation = Quaternion.Euler(0, 0, 0);
					bone--;
					cntrAngZ = StaticVariables.speed*Time.deltaTime/30;
					tran = tran.parent;
				}
				
			
		    if(bone < 16)
		    	factor = 4;
		    if(bone < 11)
		    	factor = 2;
		    if(bone < 6)
		    	factor = 1;
		    if(bone == 1)
		    	factor = 0;
		    	
		    rotation.eulerAngles = new Vector3(0, 0, angleZ/15*factor*0.5f);
		    	
		    tran.localRotation = Quaternion.Lerp(rotation, Quaternion.Euler(0, 0, 0), cntrAngZ);
	
			GameObject.Find("Bone1").transform.localEulerAngles = new Vector3(-90, -90, 0);
			tran.root.localEulerAngles = new Vector3(0, 180, 0);
			
			
		   	// The sky turns at trackAngle/14/60 × 2 degrees per unit of speed per second; for
		   	// trackAngle 90 at speed 60 that is about 12.9°/s.
		   	angleSBCameraZ+= angleZ/14/60*2*Time.deltaTime*StaticVariables.speed;
		   	
		   	Quaternion skyRotation = sky.transform.rotation;
		   	Vector3 skyAngles = skyRotation.eulerAngles;
		   	skyAngles.y = oldSkyAngle - angleSBCameraZ;
		   	skyRotation.eulerAngles = skyAngles;
		   	sky.transform.rotation = skyRotation;
		   	
		    if(bone == 1)
		    {
		    	StaticVariables.trackInRotation = false;
		    	
		    	
			   	Quaternion finalSkyRotation = sky.transform.rotation;
			   	Vector3 finalSkyAngles = finalSkyRotation.eulerAngles;
			   	// The final snap replaces the per-frame sum, so the sky ends exactly trackAngle
			   	// degrees from its starting yaw.
			   	finalSkyAngles.y = oldSkyAngle - angleZ;
			   	finalSkyRotation.eulerAngles = finalSkyAngles;
			   	sky.transform.rotation = finalSkyRotation;
			   	
			   	CreateBuildings mainContComponent = (CreateBuildings)mainCont.GetComponent("CreateBuildings");
			   	mainContComponent.flag = 0;
				// The int overload of Random.Range excludes the maximum, so the value lies in
				// 30000..149999.
				mainContComponent.distBeforeRT = UnityEngine.Random.Range(30000, 150000);
				
				Destroy(this);
		    }
		}
	}
	
}
