/*
 * Tests a black-hole obstacle against the runner's two foot points once it comes within reach. On
 * a hit it either smashes the obstacle with a held hammer or starts the crash that ends the run.
 * Start looks up scene objects by path, and Update does the overlap test and acts on a hit in the
 * same frame. Setting StaticVariables.preGameOver is the shared signal that stops the obstacle
 * scripts from testing any further.
 */
using UnityEngine;



[System.Serializable]
public class BlackHoleBlockCollisions :   MonoBehaviour{
	
	private GameObject player;
	private GameObject flying;
	private AudioClip crash;
	private GameObject asrc;
	private GameObject FlyingCrashPivot;
	private GameObject animCrash;
	private GameObject crackDecal;
	private bool detectCol;
	
	private GameObject mainCamera;
	private GameObject camPivot;
	
	private GameObject crackedBlockAnim;
	private GameObject mainCont;
	
	private GameObject bCrash;



	public virtual void Start () {
		crackDecal = GameObject.Find("Decal");
		animCrash = GameObject.Find("Player/FlyingCrashPivot/FlyingCrash");
		FlyingCrashPivot = GameObject.Find("Player/FlyingCrashPivot");
		player = GameObject.Find("Player");
		flying =  GameObject.Find("Player/Flying");
		asrc = GameObject.Find ("Main Camera/CrashSound");
		bCrash = GameObject.Find ("Main Camera/BlockCrashSound");
		detectCol = false;
		
		mainCamera = GameObject.Find("Main Camera");
		camPivot = GameObject.Find("Player/CameraPivot");
		
		crackedBlockAnim = GameObject.Find("CrackedBlockAnim");
		mainCont = GameObject.Find("MAIN_CONTROLLER");
	}
	
	public virtual void Update () {
		if(!StaticVariables.preGameOver) 
		{
			// The test runs only once the obstacle's z is below 1.8. On the first such frame a
			// miss removes this script, so the obstacle is judged on that frame only. Each foot is
			// a point 0.2 left or right of the player and 0.62 below it. A foot touches when it
			// lies strictly inside the 1 by 1 square around the obstacle's center.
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
			// A held hammer is spent to break the obstacle. The count drops by one, and a copy of
			// the scene's CrackedBlockAnim object plays at this spot with MoveCrackedBlock added.
			// The obstacle object is then destroyed and the run goes on.
			if(StaticVariables.bonusHammer > 0){
				StaticVariables.bonusHammer = StaticVariables.bonusHammer - 1;
				GameObject decal = (GameObject) Instantiate(crackedBlockAnim, new Vector3(transform.position.x,transform.position.y, transform.position.z), Quaternion.identity);
				decal.AddComponent("MoveCrackedBlock");
				// The block-crash sound starts only if it is idle and loaded, so breaks in quick
				// succession do not restart it.
				if(!bCrash.audio.isPlaying && bCrash.audio.clip.isReadyToPlay)  bCrash.audio.Play();
				decal.animation["idle"].speed = 1;
				decal.animation.Play();
				Destroy(gameObject);
				return;
			}
			else
			{
				// With no hammer the hit is fatal. The crash is counted across sessions in
				// PlayerPrefs under Statistics_BlackHoles.
				int statistics = PlayerPrefs.GetInt("Statistics_BlackHoles");
				statistics++;
				PlayerPrefs.SetInt("Statistics_BlackHoles",statistics);
				// Zeroing speed and removing the acceleration and player-control components
				// freezes the runner before the crash animation starts.
				StaticVariables.speed = 0; 
				AB_Accelerate ab_A =(AB_Accelerate) mainCont.GetComponent("AB_Accelerate");
				Destroy(ab_A);
				PlayerControl playerControl =(PlayerControl) mainCont.GetComponent("PlayerControl");
				Destroy(playerControl);
				flying.SetActiveRecursively(false);
				if(!asrc.audio.isPlaying && asrc.audio.clip.isReadyToPlay)  asrc.audio.Play();
				player.transform.position = new Vector3(player.transform.position.x,player.transform.position.y,transform.position.z - 1.773871f);
				float heightCam = -0.28f;
				var cam_position = camPivot.transform.localPosition;
					cam_position.y = heightCam;
				camPivot.transform.localPosition = cam_position;
				// The single Decal object already in the scene is moved 0.51 lower in z than the
				// obstacle and parented to it, so it travels with the obstacle.
				crackDecal.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z - 0.51f);
				crackDecal.transform.parent = transform;
				// Once preGameOver is set, no collision script that checks it runs its overlap
				// test again.
				StaticVariables.preGameOver = true;				
				StaticVariables.FlyingCrashPivot.SetActiveRecursively(true);
				GameObject objFlyingCrash = StaticVariables.FlyingCrashPivot.transform.GetChild(0).gameObject;		
				objFlyingCrash.animation["Take 001"].speed = 1.5f;
				objFlyingCrash.animation.Play();
				GameObject.Find("Player/GameOverCenter").AddComponent("RotateGameOverHologram");
				// DropOnGround is added and then handed the playing crash object through its
				// animFlying field.
				player.AddComponent("DropOnGround");
				DropOnGround drop =(DropOnGround) player.GetComponent("DropOnGround");
				drop.animFlying = objFlyingCrash;			
				Destroy(this);				
			}
		}
	}
}
