using UnityEngine;

/// <summary>
/// Shrinks the start holograms to nothing over 0.5 s, then switches them off.
/// </summary>
public class AnimateStartHolograms : MonoBehaviour
{
	private Vector3 startScale;
	private float startTime;

	public void Start () {
		startScale = transform.localScale;
		startTime = Time.time;
	}
	
	public void Update ()
	{
		transform.localScale = Vector3.Lerp(startScale, Vector3.zero, (Time.time - startTime)/0.5f);
		if (Time.time - startTime >= 0.5f)
		{
			Destroy(this);
			gameObject.SetActiveRecursively(false);
		}
	}
}
