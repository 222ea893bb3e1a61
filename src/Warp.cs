using UnityEngine;

/// <summary>
/// Going through a portal: counted in the statistics, the warp sound plays, and the portal goes after 1 s.
/// </summary>
public class Warp : MonoBehaviour
{
	public GameObject portal;
	private float startTime;

	public void Start () {
		startTime = Time.time;
		PlayerPrefs.SetInt("Statistics_Portals", PlayerPrefs.GetInt("Statistics_Portals") + 1);
		StaticVariables.portalActive = true;
		GameMaterials gameMaterialsComp = (GameMaterials)GameObject.Find("MAIN_CONTROLLER").GetComponent("GameMaterials");
		gameMaterialsComp.WarpSound.Play();
	}
	
	public void Update ()
	{
		if (Time.time - startTime >= 1)
		{
			Destroy(portal);
			StaticVariables.portalActive = false;
			Destroy(this);
		}
	}
}
