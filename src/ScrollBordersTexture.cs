/*
 * Each frame, moves the material's main texture x offset down by 0.3 × global speed × frame time,
 * then adds 1 whenever it is below 1.
 */
using UnityEngine;

public class ScrollBordersTexture : MonoBehaviour
{
	private float texOffsetY;
	public void Start () {
		texOffsetY = 0;
	}
	
	public void Update ()
	{
		texOffsetY-= StaticVariables.speed*Time.deltaTime*0.3f;
		
		if(texOffsetY < 1)
			texOffsetY+=1;
		Vector2 offset = gameObject.renderer.material.mainTextureOffset;
		offset.x = texOffsetY;
		gameObject.renderer.material.mainTextureOffset = offset;
	}
	
}
