/*
 * Start screen that collects a username into the static myUsername, which the other menus and the
 * game-over screen read, and loads scene 1 on Play or quits.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuController : MonoBehaviour {

public GUISkin menuSkin;
public GUISkin menuSkin2;
[System.NonSerialized]
public static  string myUsername;

public virtual void  OnGUI (){
    //GUI SKIN1
        GUI.skin = menuSkin;
		int width = Screen.width/2 - 150;
		int width2 = Screen.width - 320;
		int height2 = Screen.height - 70;

		GUI.Label(new Rect(width,20, 300, 50),"Fruit Slice");
		
	//GUI SKIN2
		GUI.skin = menuSkin2;
		GUI.Label (new Rect(width,70,120,30),"Username: ");
		myUsername = GUI.TextField (new Rect(width + 115,70,200,30), myUsername);
		
		if(GUI.Button(new Rect(width, 105,300,50),"Play Game")){
			// Start sets myUsername to empty, so this check blocks Play until something is typed.
			if(myUsername != string.Empty){
				Application.LoadLevel(1);
			}
		}else if(GUI.Button (new Rect(width2, height2,300,50),"Quit")){
			Application.Quit();
		}
	}
	
	
	
	public virtual void  Start (){
		myUsername = string.Empty;
	}
	
	
	public virtual void  Update (){
		//Update is called once per frame
                   
	}
	

	public virtual void  Main (){
	}
}
