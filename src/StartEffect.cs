/*
 * Plays the opening sequence of a run, timed by seconds since level load and active only while
 * startEff is set and the game is not paused. Start records the camera pose, shows the menu
 * background at half alpha and spawns eight holograms on Bone2. Over the first 3 s, Update flies
 * the camera to the start pivot and fades the background out. At 7.3 s it adds
 * AnimateStartHolograms; after 7.5 s it moves the camera to the play pivot, enables lens flares
 * and ramps the speed. At 9 s it clears startEff.
 */
using UnityEngine;

public class StartEffect : MonoBehaviour
{
    public Transform mainCam;
    public Transform refCam;
    public Transform mainCamPivot;
    public Transform mainCamStartPivot;
    
  	private Vector3 vec3CamPos;
    private Quaternion vec3CamRot;
    
    private GameObject fillTex;
    public float timerControl;
	
	public GameObject Poly;
	public Material mat;
	private Vector3 Vec3 = new Vector3(20,27.5f,7);
	private float sTime = 3.5f;
	private float sSTime = 5;
	private int flag = 1;
	
	
	public GameObject StartHolograms;
	private int flagStartHolograms = 1;
	
	
	
	
    public void Start()
    {
		Vec3 = new Vector3(20,27.5f,7);
		sTime = 3.5f;
		sSTime = 5;
		flag = 1;
		flagStartHolograms = 1;
	
		vec3CamPos = mainCam.transform.position;
    	vec3CamRot = mainCam.rotation;
    	
    	fillTex = GameObject.Find("GameMenuTextureBackground");
    	fillTex.guiTexture.enabled = true; 
    	
    	float alpha = 0.5f;
    	Color oldColor = fillTex.guiTexture.color;
    	oldColor.a = alpha;
    	fillTex.guiTexture.color = oldColor;
    	
        flag = 1;
    	
			// Builds two rows of four holograms; the second row mirrors the first in y (−27.5) and
			// flips the x rotation. Start times step by one second, so i = 0 gives startTime 2.9
			// and sStartTime 4.65.
			for(int i=0; i<4; i++)
			{
				GameObject cubeHolo1 = CreateHologram();
				cubeHolo1.AddComponent("UpdateHologram");
				UpdateHologram scriptHolo1 = (UpdateHologram)cubeHolo1.GetComponent("UpdateHologram");
				
				scriptHolo1.stopPosition = 42;
				scriptHolo1.startTime = sTime+i - 0.6f;
				scriptHolo1.sStartTime = sSTime+i - 0.35f;
				scriptHolo1.Vec3 = new Vector3(20,27.5f,7);
				scriptHolo1.Vec3rot = new Vector3(90, 0, 0);
			}
			
			for(int i=0; i<4; i++)
			{
				GameObject cubeHolo2 = CreateHologram();
				cubeHolo2.AddComponent("UpdateHologram");
				UpdateHologram scriptHolo2 = (UpdateHologram)cubeHolo2.GetComponent("UpdateHologram");
				
				scriptHolo2.stopPosition = 42;
				scriptHolo2.startTime = sTime+i -0.6f;
				scriptHolo2.sStartTime = sSTime+i -0.35f;
				
				scriptHolo2.Vec3 = new Vector3(20,-27.5f,7);
				scriptHolo2.Vec3rot = new Vector3(-90, 0, 180);
			}
    }
    
   
   	
    public void Update()
    {
	    if(StaticVariables.startEff && !StaticVariables.paused)
	    {
	    	
			if (Time.timeSinceLevelLoad <= 3)
			{
				mainCam.transform.position = Vector3.Lerp(vec3CamPos, mainCamStartPivot.transform.position, Time.timeSinceLevelLoad/3);
				// Lerp normalizes the result, so (1,0,0,1) acts as a 90° turn about x; the
				// rotation settles at 2.5 s while the position takes the full 3 s.
				mainCam.rotation = Quaternion.Lerp(new Quaternion(1, 0, 0, 1), vec3CamRot, Time.timeSinceLevelLoad/2.5f);
	    	    
	    	    float cntrA = Mathf.Lerp(0.5f, 0.0f, Time.timeSinceLevelLoad/3);
	    	    Color oldC = fillTex.guiTexture.color;
	    	    oldC.a = cntrA;
	    	    fillTex.guiTexture.color = oldC;
			}
			
			if (Time.timeSinceLevelLoad > 7.3f)
			{
				if (flagStartHolograms != 0)
				{
			  		StartHolograms.AddComponent("AnimateStartHolograms");
			  		flagStartHolograms = 0;	
				}
					
			}
			
			if (Time.timeSinceLevelLoad > 7.5f)
			{
				mainCam.transform.position = Vector3.Lerp(mainCamStartPivot.transform.position, mainCamPivot.transform.position, (Time.timeSinceLevelLoad-7.5f)/1.5f);
				
				// flag makes the flare layers switch on only once; the reflection camera's layer
				// is enabled only when reflections are on.
				if (flag != 0)
				{
					Behaviour flareLayer = (Behaviour)Camera.main.GetComponent("FlareLayer");
					flareLayer.enabled = true;
					
					if (StaticVariables.enabledReflections == 1)
					{
						Behaviour refFlareLayer = (Behaviour)GameObject.Find("ReflectionCamera").GetComponent("FlareLayer");
						refFlareLayer.enabled = true;
					}
					flag = 0;
				}
					
				// Speed rises by 3 per frame, not per second, so from 0 it reaches 60 in 20
				// frames.
				if(StaticVariables.speed < 60)
					StaticVariables.speed=StaticVariables.speed+3;
			}
			
			
			// Clearing startEff makes every later Update skip the whole sequence.
			if (Time.timeSinceLevelLoad >9)
				if (StaticVariables.startEff == true)
					StaticVariables.startEff = false;
		}	    
   }
   
   public void AnimateTimerHologram()
   {	
   }
   
   	public GameObject CreateHologram()
	{	
	  	// The clone is created at the origin, parented to Bone2 and then placed at local (20,
	  	// 27.5, 7); the UpdateHologram values are set separately in Start.
	  	GameObject hologram = (GameObject)Instantiate (Poly, new Vector3(0, 0, 0), Quaternion.identity);
		hologram.transform.localScale = new Vector3(14, 14, 14);
		hologram.renderer.material = mat;
		hologram.AddComponent("AnimateTexture");
		hologram.transform.parent = GameObject.Find("Bone2").transform;
		hologram.transform.localPosition  = new Vector3(20,27.5f,7);
	  return hologram;
	}
		
	
	/// <summary>
	/// Moves go along local x by speed per call, using this component's single Vec3 field, which
	/// every call shares. When x falls below the parent's first child's x, x is rebased against
	/// that child and go is re-parented to it; from x 20 with the child at 15 and speed 6, x
	/// becomes 14 and then −1.
	/// </summary>
	public void MoveForward(GameObject go, float speed)
	{
		  	Vec3 -= new Vector3(speed,0,0);
			if(Vec3.x < go.transform.parent.GetChild(0).localPosition.x)
			{
				Vec3.x = -Mathf.Abs(go.transform.parent.GetChild(0).localPosition.x-Vec3.x);
				go.transform.parent = go.transform.parent.GetChild(0);
			}
			go.transform.localPosition  = new Vector3(0,0,0)+Vec3;

	  
	}
}
