/*
 * Draws the player's held hammers as screen icons, one per hammer up to three, while the game is
 * neither over nor paused. Start fetches the icon texture from the GameMaterials component on
 * MAIN_CONTROLLER. Each frame, OnGUI reads the anchor position, the layout direction and the count
 * from StaticVariables, which the collision scripts change as hammers are picked up or spent.
 */
using UnityEngine;

[System.Serializable]
public class B_Hammer : MonoBehaviour {


	private Texture hammerTex;
	private GameObject mainCont;
	
	public virtual void Start () {
		GameObject mainCont = GameObject.Find ("MAIN_CONTROLLER");
		GameMaterials gameMaterialsComp =(GameMaterials) mainCont.GetComponent("GameMaterials");
		hammerTex = gameMaterialsComp.screenHammer;
	}



public	virtual void OnGUI(){
       	if(!StaticVariables.gameOver && !StaticVariables.paused)
		{		
			float myX = StaticVariables.hammersPos.x;
			float myY = StaticVariables.hammersPos.y;
			int vector = StaticVariables.hammersVector;
	
	
			// Icon size scales with screen width against a 1280 base, so at 1920 pixels wide each
			// icon is 96*1.5 = 144 pixels. Height also uses width, which keeps the icon square.
			float sizex = 96*(Screen.width/1280.0f);
			float sizey = 96*(Screen.width/1280.0f);	
			
			// Direction 1 stacks the icons downward from the anchor, each one a full icon height
			// below the last.
			if(vector == 1){
				if (StaticVariables.bonusHammer==1) GUI.DrawTexture (new Rect (myX, myY,sizex,sizey),hammerTex,ScaleMode.ScaleToFit,true);
				if (StaticVariables.bonusHammer==2){GUI.DrawTexture (new Rect (myX, myY,sizex,sizey),hammerTex,ScaleMode.ScaleToFit,true); GUI.DrawTexture (new Rect (myX, myY+sizey,sizex,sizey),hammerTex,ScaleMode.ScaleToFit,true);}
				if (StaticVariables.bonusHammer==3) {GUI.DrawTexture (new Rect (myX, myY,sizex,sizey),hammerTex,ScaleMode.ScaleToFit,true); GUI.DrawTexture (new Rect (myX, myY+sizey,sizex,sizey),hammerTex,ScaleMode.ScaleToFit,true); GUI.DrawTexture (new Rect (myX, myY+(sizey*2),sizex,sizey),hammerTex,ScaleMode.ScaleToFit,true);}
			}

			// Direction 0 lays the icons out to the right. Counts other than 1 to 3 draw nothing.
			if(vector == 0){
				if (StaticVariables.bonusHammer==1) GUI.DrawTexture (new Rect (myX, myY,sizex,sizey),hammerTex,ScaleMode.ScaleToFit,true);
				if (StaticVariables.bonusHammer==2){GUI.DrawTexture (new Rect (myX, myY,sizex,sizey),hammerTex,ScaleMode.ScaleToFit,true); GUI.DrawTexture (new Rect (myX+(sizex), myY,sizex,sizey),hammerTex,ScaleMode.ScaleToFit,true);}
				if (StaticVariables.bonusHammer==3) {GUI.DrawTexture (new Rect (myX, myY,sizex,sizey),hammerTex,ScaleMode.ScaleToFit,true); GUI.DrawTexture (new Rect (myX+(sizex), myY,sizex,sizey),hammerTex,ScaleMode.ScaleToFit,true); GUI.DrawTexture (new Rect (myX+(sizex*2), myY,sizex,sizey),hammerTex,ScaleMode.ScaleToFit,true);}
			}	
		}
	}
}
