/*
 * Once the black hole comes closer than z 1.3 during play, this adds UpdateBlackHole to its parent
 * and then removes itself.
 */
using UnityEngine;

[System.Serializable]
public class BlackHoleCollisions :   MonoBehaviour {

private GameObject player;

	public virtual void Start () {
		player = GameObject.Find("Player");
	}
	
	public virtual void Update () {	
		if(!StaticVariables.preGameOver) 
		{
			if(transform.position.z < 1.3f)
			{ 
			gameObject.transform.parent.gameObject.AddComponent("UpdateBlackHole");
			Destroy(this);
			}
		}	
	}
}
