/*
 * Handles a pickup in the runner's lane. When either foot point overlaps it, the effect chosen by
 * gameItemId is applied and this script removes itself. Start caches sounds, MAIN_CONTROLLER with
 * its GameMaterials, and the score info plane. Update detects the pickup and applies it in the
 * same frame. Effects work through shared StaticVariables and by adding components such as
 * AB_Accelerate, AB_ReverseControl, Warp and HideScoresBar to other objects.
 */
using UnityEngine;


[System.Serializable]
public class BonusCollisions :  MonoBehaviour {

	private GameObject player;
	private GameObject flying;
	private AudioClip crash;
	private GameObject BonusSnd;
	private GameObject ABonusSnd;
	private GameObject pickedCoinSnd;
	
	
	private GameObject objPlane003;
	private GameObject animCrash;
	private GameObject crackDecal;
	private bool detectCol;
	

	 
	/// <summary>
	/// Selects the effect. Id 1 adds AB_Accelerate, 2 adds AB_ReverseControl, 3 adds a hammer, 4
	/// adds Warp, and 5 to 8 add score. Any other value only plays the broken-pickup animation.
	/// </summary>
	public int gameItemId;
	
	private GameObject mainCamera;
	private GameObject camPivot;
	
	private GameObject mainCont;
	private GameMaterials gameMaterialsComp;
	
	private GameObject ScorePlaneInfo;
	
	public virtual void Start () {
		
		crackDecal = GameObject.Find("Decal");
		animCrash = GameObject.Find("Player/FlyingCrashPivot/FlyingCrash");
		player = GameObject.Find("Player");
		flying =  GameObject.Find("Player/Flying");
		BonusSnd = GameObject.Find ("Main Camera/BonusSound");
		ABonusSnd = GameObject.Find ("Main Camera/AntiBonusSound");
		pickedCoinSnd = GameObject.Find ("Main Camera/PickedCoin");
		detectCol = false;
		
		
		mainCamera = GameObject.Find("Main Camera");
		camPivot = GameObject.Find("Player/CameraPivot");
		
		mainCont = GameObject.Find("MAIN_CONTROLLER");
		gameMaterialsComp =(GameMaterials) mainCont.GetComponent("GameMaterials");
		
		ScorePlaneInfo = GameObject.Find("Main Camera/TXTDistancePivot/TXTDistance/GameText/ScorePlaneInfo");
		
	}
	
	public virtual void Update () {
		if(!StaticVariables.preGameOver) 
		{
			// Pickups test at z below 1.3, closer than blocks, until they pass the runner; unlike
			// blocks, a miss does not remove the script, so it keeps testing.
			if(transform.position.z < 1.3f && transform.position.z > player.transform.position.z)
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
				if((player.transform.position.x - 0.2f < transform.position.x + 0.5f 	// RIGHT
				&& player.transform.position.x - 0.2f > transform.position.x - 0.5f) 	// LEFT
				&& (player.transform.position.y  - 0.62f < transform.position.y + 0.5f 	// UP
				&& player.transform.position.y  - 0.62f > transform.position.y - 0.5f)) 	// BOTTOM
				{
					detectCol = true;
				}
			}
		}
		 if (detectCol){
			 if(gameItemId == 1){
			 		// The effect component is added only when neither AB_Accelerate nor
			 		// AB_ReverseControl is present, so this pickup adds no second effect. The
			 		// sound plays in either case.
			 		if(!mainCont.GetComponent("AB_Accelerate") && !mainCont.GetComponent("AB_ReverseControl")) mainCont.AddComponent("AB_Accelerate");	
					ABonusSnd.audio.Play();
				}
			
			if(gameItemId == 2){
			 		if(!mainCont.GetComponent("AB_Accelerate") && !mainCont.GetComponent("AB_ReverseControl"))	mainCont.AddComponent("AB_ReverseControl");	
					ABonusSnd.audio.Play();
				}
			
			if(gameItemId == 3){
					StaticVariables.bonusHammer = StaticVariables.bonusHammer + 1;
					// Hammers are capped at three, matching the most icons B_Hammer draws. With
					// three held, one more gives 4, which is clamped back to 3.
					if(StaticVariables.bonusHammer > 3) StaticVariables.bonusHammer = 3;
					BonusSnd.audio.Play();
				
				}
			
			if(gameItemId == 4){
				// Warp gets this pickup object as its portal. No broken-pickup animation is
				// spawned for id 4, so the object is left as it is.
				player.AddComponent("Warp");	
				Warp warpTheWorld =(Warp) player.GetComponent("Warp");
				warpTheWorld.portal = gameObject;
				Destroy(this);
				}
			
			if(gameItemId == 5){
				float plaAlpha = 1.0f;
				var plaColor = ScorePlaneInfo.renderer.material.color;
					plaColor.a = plaAlpha;
					ScorePlaneInfo.renderer.material.color = plaColor;
				// The score plane is made fully opaque and its texture offset y is set per item:
				// 0.8, 0.6, 0.4 and 0.2 for ids 5 to 8. The same ids add 200, 400, 1000 and 2000
				// points.
				float plaOffsetY = 0.8f;
				var offsetText =ScorePlaneInfo.renderer.material.mainTextureOffset;
					offsetText.y = plaOffsetY;
					ScorePlaneInfo.renderer.material.mainTextureOffset = offsetText;
					// Any existing HideScoresBar on the score plane is replaced with a new
					// instance.
					if (ScorePlaneInfo.GetComponent("HideScoresBar") == null){
							ScorePlaneInfo.AddComponent("HideScoresBar");	
						}
						else
						{
							Destroy(ScorePlaneInfo.GetComponent("HideScoresBar"));
							ScorePlaneInfo.AddComponent("HideScoresBar");
						}
					StaticVariables.playerScore = StaticVariables.playerScore + 200;
					pickedCoinSnd.audio.Play();	
				
				}
			
			if(gameItemId == 6){
				float plaAlpha = 1.0f;
				var plaColor = ScorePlaneInfo.renderer.material.color;
					plaColor.a = plaAlpha;
					ScorePlaneInfo.renderer.material.color = plaColor;
				float plaOffsetY = 0.6f;
				var offsetText =ScorePlaneInfo.renderer.material.mainTextureOffset;
					offsetText.y = plaOffsetY;
					ScorePlaneInfo.renderer.material.mainTextureOffset = offsetText;
					if (ScorePlaneInfo.GetComponent("HideScoresBar") == null){
							ScorePlaneInfo.AddComponent("HideScoresBar");	
						}
						else
						{
							Destroy(ScorePlaneInfo.GetComponent("HideScoresBar"));
							ScorePlaneInfo.AddComponent("HideScoresBar");
						}
					StaticVariables.playerScore = StaticVariables.playerScore + 400;
					pickedCoinSnd.audio.Play();	
				}
			if(gameItemId == 7){
				float plaAlpha = 1.0f;
				var plaColor = ScorePlaneInfo.renderer.material.color;
					plaColor.a = plaAlpha;
					ScorePlaneInfo.renderer.material.color = plaColor;
				float plaOffsetY = 0.4f;
				var offsetText =ScorePlaneInfo.renderer.material.mainTextureOffset;
					offsetText.y = plaOffsetY;
					ScorePlaneInfo.renderer.material.mainTextureOffset = offsetText;
					if (ScorePlaneInfo.GetComponent("HideScoresBar") == null){
							ScorePlaneInfo.AddComponent("HideScoresBar");	
						}
						else
						{
							Destroy(ScorePlaneInfo.GetComponent("HideScoresBar"));
							ScorePlaneInfo.AddComponent("HideScoresBar");
						}
					StaticVariables.playerScore = StaticVariables.playerScore + 1000;
					pickedCoinSnd.audio.Play();	
				}
			
			if(gameItemId == 8){
				float plaAlpha = 1.0f;
				var plaColor = ScorePlaneInfo.renderer.material.color;
					plaColor.a = plaAlpha;
					ScorePlaneInfo.renderer.material.color = plaColor;
				float plaOffsetY = 0.2f;
				var offsetText =ScorePlaneInfo.renderer.material.mainTextureOffset;
					offsetText.y = plaOffsetY;
					ScorePlaneInfo.renderer.material.mainTextureOffset = offsetText;
					if (ScorePlaneInfo.GetComponent("HideScoresBar") == null){
							ScorePlaneInfo.AddComponent("HideScoresBar");	
						}
						else
						{
							Destroy(ScorePlaneInfo.GetComponent("HideScoresBar"));
							ScorePlaneInfo.AddComponent("HideScoresBar");
						}
					StaticVariables.playerScore = StaticVariables.playerScore + 2000;
					pickedCoinSnd.audio.Play();	
				}
			
			if(gameItemId !=4){
			// For every id but 4, a broken-pickup animation is spawned with the pickup's rotation,
			// and its children take this object's material. This object's own material is then
			// switched to GameMaterials.emptyMat.
			GameObject decal = (GameObject) Instantiate(gameMaterialsComp.decalCrackedAnim, new Vector3(transform.position.x,transform.position.y, transform.position.z), Quaternion.identity);
			decal.transform.eulerAngles = transform.eulerAngles;
			decal.AddComponent("MoveCrackedDecal");
			int numChilds = decal.transform.GetChildCount();
			for (int i = 0; i < numChilds; ++i) {
		    	decal.transform.GetChild(i).renderer.material = this.renderer.material;
			}
			// The crash clip plays at double speed.
			decal.animation["crash"].speed = 2;
			decal.animation.Play();
			renderer.material = gameMaterialsComp.emptyMat;
			}
			
			// Removing the script ends all further tests, so each pickup is applied at most once.
			Destroy(this);	
		
				
		  }
	}
	
	/// <summary>
	/// Loads Holo_yourdead from Resources and spawns it at z -1000. It is then parented to Bone1
	/// and moved to local zero.
	/// </summary>
	public virtual void CreateHologramww(int anim){
			GameObject deads = (GameObject) Instantiate(Resources.Load("Holo_yourdead", typeof(GameObject)), new Vector3(0,0,-1000), Quaternion.identity);	
			deads.transform.parent =  GameObject.Find("Bone1").transform;
			deads.transform.localPosition = new Vector3 (0,0,0);
	}
}
