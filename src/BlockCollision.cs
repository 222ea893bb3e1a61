/*
 * Tests an ordinary block against the runner's two foot points when it comes within reach. On a
 * hit it either breaks the block with a held hammer or triggers the fatal crash. Start caches
 * scene objects and the GameMaterials component, whose prefabs supply the cracked block and the
 * crack decal. Update decides and acts in one frame, following the same flow as the black-hole
 * block check. Here, though, the effects are instantiated from prefabs and each component removal
 * is guarded.
 */
using UnityEngine;

[System.Serializable]
public class BlockCollision :   MonoBehaviour {
	
	private GameObject player;
	private GameObject flying;
	private AudioClip crash;
	private GameObject asrc;
	private GameObject FlyingCrashPivot;
	private GameObject animCrash;
	private bool detectCol;
	
	private GameObject mainCamera;
	private GameObject camPivot;
	
	private GameObject mainCont;
	
	private GameObject bCrash;
	GameMaterials gameMaterialsComp;


	public virtual void Start () {
		
		animCrash = GameObject.Find("Player/FlyingCrashPivot/FlyingCrash");
		player = GameObject.Find("Player");
		flying =  GameObject.Find("Player/Flying");
		asrc = GameObject.Find ("Main Camera/CrashSound");
		bCrash = GameObject.Find ("Main Camera/BlockCrashSound");
		detectCol = false;
		
		mainCamera = GameObject.Find("Main Camera");
		camPivot = GameObject.Find("Player/CameraPivot");
		
		mainCont = GameObject.Find("MAIN_CONTROLLER");
		gameMaterialsComp =(GameMaterials) mainCont.GetComponent("GameMaterials");
		
		
	}
	
	public virtual void Update () {
		if(!StaticVariables.preGameOver) 
		{
			// Only the first frame with z below 1.8 decides. A foot point strictly inside the 1 by
			// 1 square around the block's center marks a hit. A miss removes this script, so the
			// block then passes harmlessly.
			if(transform.position.z < 1.8f)
			{
				//IS LEFT FOOT
				if((player.transform.position.x + 0.2f < transform.position.x + 0.5f  // RIGHT
				&& player.transform.position.x + 0.2f > transform.position.x - 0.5f) // LEFT
				&& (player.transform.position.y  - 0.62f < transform.position.y + 0.5f // UP
				&& player.transform.position.y  - 0.62f > transform.position.y - 0.5f) // BOTTOM
				)
				{
					detectCol = true;					
				}
				//IS RIGHT FOOT
				else if((player.transform.position.x - 0.2f < transform.position.x + 0.5f 	// RIGHT
				&& player.transform.position.x - 0.2f > transform.position.x - 0.5f) 		// LEFT
				&& (player.transform.position.y  - 0.62f < transform.position.y + 0.5f 		// UP
				&& player.transform.position.y  - 0.62f > transform.position.y - 0.5f)) 	// BOTTOM
				{
					detectCol = true;
				}
				else {	Destroy (this); }
			}
		}
		 if (detectCol){
			if(StaticVariables.bonusHammer > 0){
				StaticVariables.bonusHammer = StaticVariables.bonusHammer - 1;
				// Breaking a block with a hammer adds one to Statistics_BlocksCrashed in
				// PlayerPrefs, so the count persists between sessions.
				int statistics = PlayerPrefs.GetInt("Statistics_BlocksCrashed");
				statistics++;
				PlayerPrefs.SetInt("Statistics_BlocksCrashed",statistics);
				// The cracked-block prefab appears at the block's position and animates through
				// MoveCrackedBlock, while the block object itself is destroyed.
				GameObject decal = (GameObject) Instantiate(gameMaterialsComp.blockCracked, new Vector3(transform.position.x,transform.position.y, transform.position.z), Quaternion.identity);
				decal.AddComponent("MoveCrackedBlock");
				if(!bCrash.audio.isPlaying && bCrash.audio.clip.isReadyToPlay)  bCrash.audio.Play();
				decal.animation["idle"].speed = 1;
				decal.animation.Play();
				Destroy(gameObject);
				return;
			}
			else
			{
				StaticVariables.speed = 0; 
				AB_Accelerate ab_A =(AB_Accelerate) mainCont.GetComponent("AB_Accelerate");
				// Each bonus or control component is removed only if present, since a run can end
				// without either bonus effect active.
				if (ab_A) Destroy(ab_A);
				AB_ReverseControl ab_reverse =(AB_ReverseControl) mainCont.GetComponent("AB_ReverseControl");
				if (ab_reverse) Destroy(ab_reverse);
				PlayerControl playerControl =(PlayerControl) mainCont.GetComponent("PlayerControl");
				if (playerControl) Destroy(playerControl);
				flying.SetActiveRecursively(false);
				if(!asrc.audio.isPlaying && asrc.audio.clip.isReadyToPlay)  asrc.audio.Play();
				// The runner is pulled back to a fixed z offset from the block, and the camera
				// pivot is dropped to local y -0.28.
				player.transform.position = new Vector3(player.transform.position.x,player.transform.position.y,transform.position.z - 1.773871f);
				float heightCam = -0.28f;
				var cam_position = camPivot.transform.localPosition;
					cam_position.y = heightCam;
				camPivot.transform.localPosition = cam_position;
				// A crack decal prefab is spawned, parented to the block and set to local offset
				// (0.51, 0, 0), so it moves with the block.
				GameObject decalPref = (GameObject) Instantiate(gameMaterialsComp.crackDecal, new Vector3(transform.position.x,transform.position.y, transform.position.z), Quaternion.identity);
				decalPref.transform.parent = transform;
				decalPref.transform.localPosition = new Vector3(0.51f,0,0);
				
				StaticVariables.preGameOver = true;				
				StaticVariables.FlyingCrashPivot.SetActiveRecursively(true);
				GameObject objFlyingCrash = StaticVariables.FlyingCrashPivot.transform.GetChild(0).gameObject;		
				objFlyingCrash.animation["Take 001"].speed = 1.5f;
				objFlyingCrash.animation.Play();
				GameObject.Find("Player/GameOverCenter").AddComponent("RotateGameOverHologram");
				player.AddComponent("DropOnGround");
				DropOnGround drop =(DropOnGround) player.GetComponent("DropOnGround");
				drop.animFlying = objFlyingCrash;			
				Destroy(this);				
			}
		}
	}
}
