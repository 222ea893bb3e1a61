using UnityEngine;

/// <summary>
/// Fades the score bar out: it waits 1 s, then its alpha goes to 0 over 1 s.
/// </summary>
public class HideScoresBar : MonoBehaviour
{
	private float startTime;

	public void Start () {
		startTime = Time.time;
	}
	
	public void Update ()
	{
		float fade = Time.time - startTime - 1;
		if (fade < 0) return;
		Color color = renderer.material.color;
		color.a = Mathf.Lerp(1, 0, fade);
		renderer.material.color = color;
		if (fade >= 1)
			Destroy(this);
	}
}
