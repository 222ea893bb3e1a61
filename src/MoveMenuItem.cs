using UnityEngine;

/// <summary>
/// Slides a menu item on screen (local x 0) or off it (local x 20). A pressed item blinks while it leaves.
/// </summary>
public class MoveMenuItem : MonoBehaviour
{
	public Vector3 speedV3;
	public bool show;
	public bool pressed;
	public Material defaultMaterial;

	public void Start () {
		// The callers set the fields of the first MoveMenuItem, so a second one has nothing to do.
		if (GetComponent("MoveMenuItem") != this)
			Destroy(this);
	}
	
	public void Update ()
	{
		Vector3 pos = transform.localPosition + speedV3*Time.deltaTime;
		if (pressed && !show)
			renderer.enabled = !renderer.enabled;
		if ((show && pos.x <= 0) || (!show && pos.x >= 20))
		{
			pos.x = show ? 0 : 20;
			renderer.material = defaultMaterial;
			renderer.enabled = true;
			Update3DButtons.enabledEscapeFlag = true;
			Destroy(this);
		}
		transform.localPosition = pos;
	}
}
