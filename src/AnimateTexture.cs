using UnityEngine;

/// <summary>
/// Scrolls the hologram texture upward, wrapping within 0..1.
/// </summary>
public class AnimateTexture : MonoBehaviour
{
	public void Update ()
	{
		Vector2 offset = renderer.material.mainTextureOffset;
		offset.y += Time.deltaTime;
		if (offset.y > 1)
			offset.y -= 1;
		renderer.material.mainTextureOffset = offset;
	}
}
