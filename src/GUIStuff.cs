/*
 * Draws the current gold as an immediate-mode label that ends at the screen's horizontal centre,
 * 50 pixels above the bottom edge.
 */
using UnityEngine;

public class GUIStuff : MonoBehaviour {
	
	void OnGUI () 
	{


		GUI.Label(new Rect(Screen.width / 2 - 100,Screen.height - 50,(100),25),"GOLD: " + GoldHandler.CurrentGold);
						
	}



}
