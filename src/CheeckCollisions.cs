/*
 * Ends the run through physics. When this object's collider hits something, it stops the game,
 * plays the crash, moves itself and the camera, and sets StaticVariables.gameOver.
 */
using UnityEngine;

[System.Serializable]
public class CheeckCollisions :   MonoBehaviour {
	
	public AudioClip crash;
	private GameObject asrc;
	public GameObject animCrash;
	public GameObject crackDecal;
	
	public virtual void Start () {
		asrc = GameObject.Find ("Main Camera/AudioSRC");
		// The crash animation is hidden at start and shown only once a collision happens.
		animCrash.SetActiveRecursively(false);
	}
	
	 public virtual void OnCollisionEnter (Collision collision) {
		
        // Details about the location of the collision can be retrieved with the "collision" variable
        ContactPoint contact = collision.contacts[0];
        Vector3 cPoint = contact.point;

		if(GameObject.Find("Flying")) Destroy(GameObject.Find("Flying"));
		
		StaticVariables.speed = 0;
			
		
			
		// The crash clip plays at the camera's position, and only while the AudioSRC source is
		// idle and its clip is loaded.
		if(!asrc.audio.isPlaying && asrc.audio.clip.isReadyToPlay) AudioSource.PlayClipAtPoint(crash, Camera.main.transform.position);
		
		transform.position = new Vector3(transform.position.x,transform.position.y,collision.gameObject.transform.position.z - 1.773871f);
		
		float heightCam = -0.28f;
		var cam_position = GameObject.Find("Player/CameraPivot").transform.localPosition;
			cam_position.y = heightCam;
		GameObject.Find("Player/CameraPivot").transform.localPosition = cam_position;
		// The crack decal is optional. It is placed 0.51 lower in z than the hit object only if
		// one is assigned.
		if(crackDecal) crackDecal.transform.position = new Vector3(collision.gameObject.transform.position.x,collision.gameObject.transform.position.y, collision.gameObject.transform.position.z - 0.51f);
		
		animCrash.SetActiveRecursively(true);
		
		animCrash.animation.Play();
		animCrash.animation["Take 001"].speed = 1.5f;
		
		StaticVariables.gameOver = true;
		
		
	}
}
