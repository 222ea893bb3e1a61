/*
 * Bends the track one bone at a time, starting at Bone15 and climbing the parent chain. Each bone
 * eases from straight to a target z angle, at a pace set by the global speed. When Bone1 is
 * reached, it adds RotateTrackSecond and removes itself.
 */
using UnityEngine;

public class RotateTrackFirst : MonoBehaviour
{
	private int angleSBCameraZ = 0;
	private float cntrAngZ = 0;
	private float angleZ;
	private Transform lastBone;
	private Transform tran;
	private int bone;
	private float factor;
	private Quaternion rotation = Quaternion.identity;

	public void Start () {
		angleZ = StaticVariables.trackAngle;
		factor = 4;
		lastBone = GameObject.Find("Bone15").transform;
		tran = lastBone;
		bone = 15;
	}
	
	public void Update ()
	{
		if (!StaticVariables.gameOver && !StaticVariables.paused)
		{
			// At speed 60 and 60 fps, each frame adds 60/60/30 = 1/30, so one bone takes about 30
			// frames.
			cntrAngZ += StaticVariables.speed*Time.deltaTime/30;
			
			// The target is trackAngle/15 × factor × 0.5; for trackAngle 90 that gives 12° for
			// bones 15–11, 6° for 10–6 and 3° for 5–2.
			rotation.eulerAngles = new Vector3(0, 0, angleZ/15*factor*0.5f);
			
			// Quaternion == is an approximate test; the walk moves to the parent only once the
			// bone matches its target and progress is full. The counter then restarts at one
			// frame's step, not at 0.
			if (tran.localRotation == rotation)
				if (cntrAngZ >= 1)
				{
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
		
		    
		    tran.localRotation = Quaternion.Lerp(Quaternion.Euler(0, 0, 0), rotation, cntrAngZ);
	
			GameObject.Find("Track/Bone1").transform.localEulerAngles = new Vector3(-90, -90, 0);
			tran.root.localEulerAngles = new Vector3(0, 180, 0);

		

		    if(bone == 1)
		    {
		    	gameObject.AddComponent("RotateTrackSecond");
		    	Destroy(this);
		    }
		}
	}
	
}
