/*
 * Mode-select menu: each button loads the scene index for a game mode, the score screens or the
 * previous menu. Start resets the static score, lives and mode shared with the game scenes. It
 * then reads every username/game_type row from the state table and picks the first one for the
 * current username. That match sets gt, which decides whether OnGUI draws a Load button and which
 * scene it opens with isLoad set to true.
 */
using UnityEngine;
using MySql.Data;
using MySql.Data.MySqlClient;
using System;

[System.Serializable]
public class MainMenu2Controller : MonoBehaviour {

  //Used for selecting game mode classic, arcade, ninja, slice game types

	public object connectionString;
	public MySqlCommand mySqlCommand;
	public MySqlConnection connection;
    public  MySqlDataReader mySqlDataReader;
	
    public long id;
	/// <summary>
	/// Filled by getData with strings of the form username - game_type, which Start compares
	/// against the current username.
	/// </summary>
	public UnityScript.Lang.Array usernameResults = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array gameTypeResults = new UnityScript.Lang.Array();
	public int count;
	public string gt;
	
	
	/// <summary>
	/// Static, so the scene loaded next can still read it; Start clears it and only a Load button
	/// sets it.
	/// </summary>
	[System.NonSerialized]
	public static  bool isLoad;
	
	public  GUISkin menuSkin;
	public  GUISkin menuSkin2;
	[System.NonSerialized]
	public static  string levelSelected;
	[System.NonSerialized]
	public static  int myTime;

	public virtual void  OnGUI (){
    
        GUI.skin = menuSkin;
		int width = Screen.width/2 - 150;
		int width2 = Screen.width - 320;
		int height2 = Screen.height - 70;

		GUI.Label(new Rect(width,20, 300, 50),"Fruit Slice");
		
		GUI.skin = menuSkin2;
		
		// Because the buttons form an else-if chain, once one reports a click the buttons after it
		// are not drawn for that event.
		if(GUI.Button(new Rect(width,105,300,50),"Classic Mode")){
			Application.LoadLevel(2);
		}else if(GUI.Button(new Rect(width,160,300,50),"Arcade Mode")){
			Application.LoadLevel(4);
		}else if(GUI.Button(new Rect(width,215,300,50),"Ninja Mode")){
			Application.LoadLevel(5);
		}else if(GUI.Button (new Rect(width, 270,300,50),"Slice Mode")){
			Application.LoadLevel(6);
		}else if(GUI.Button(new Rect(width2, 385,300,50),"High Scores")){
			Application.LoadLevel(7);
		}else if(GUI.Button(new Rect(width2, 440,300,50),"Your Scores")){
			Application.LoadLevel(8);
		}else if(GUI.Button(new Rect(width2, height2,300,50),"Back")){
			Application.LoadLevel(0);
		}
		
		//CHECK SAVED GAME TYPE
		if(gt == "Classic"){
			// Load reuses the scene indices of the mode buttons above: Classic 2, Arcade 4, Ninja
			// 5 and Slice 6.
			if(GUI.Button(new Rect(width2,330,300,50),"Load")){
				isLoad = true;
				Application.LoadLevel(2);
			}
		}else if(gt == "Arcade"){
			if(GUI.Button(new Rect(width2,330,300,50),"Load")){
				isLoad = true;
				Application.LoadLevel(4);
			}
		}else if(gt == "Ninja"){
			if(GUI.Button(new Rect(width2,330,300,50),"Load")){
				isLoad = true;
				Application.LoadLevel(5);
			}
		}else if(gt == "Slice"){
			if(GUI.Button(new Rect(width2,330,300,50),"Load")){
				isLoad = true;
				Application.LoadLevel(6);
			}
		}
	}
	
	
	public virtual void  Start (){
	
		// These statics carry across scenes, so they are reset each time this menu starts.
		isLoad = false;
		MouseController.score = 0;
		MouseController.lives = 3;
		levelSelected = "none";
		getData();
		
		//set which Game Mode to load
		foreach(var str in usernameResults){
			Debug.Log("My String: " + str.ToString());
			// Example: username player1 and a row with game_type Arcade give player1 - Arcade, so
			// gt becomes Arcade; break keeps the first matching row, and gt stays unset if none
			// match.
			if((MainMenuController.myUsername + " - " + "Classic") == str.ToString()){
				gt = "Classic";
				break;
			}else if ((MainMenuController.myUsername + " - " + "Arcade") == str.ToString()){
				gt = "Arcade";
				break;
			}else if ((MainMenuController.myUsername + " - " + "Ninja") == str.ToString()){
				gt = "Ninja";
				break;
			}else if ((MainMenuController.myUsername + " - " + "Slice") == str.ToString()){
				gt = "Slice";
				break;
			}
		}
	}
	
	
	public virtual void  Update (){
	
                   
	}
	
	
public virtual void getData (){
	//retreive all data from the data base if necessary
        
        usernameResults = new UnityScript.Lang.Array();
        gameTypeResults = new UnityScript.Lang.Array();
        
        try{
            connectionString = DatabaseSettings.connectionString;
			 connection = new MySqlConnection((string)connectionString);
			connection.Open();

            //create command and assign the query and connection from the constructor
            mySqlCommand = new MySqlCommand("select * from state", connection);
                    
                    
            //all records

            //execute command
            mySqlDataReader = mySqlCommand.ExecuteReader();
            while(mySqlDataReader.Read())
            {
				// Builds the same username - game_type format that Start matches; the columns are
				// read by name.
				usernameResults.Add(mySqlDataReader["username"].ToString() + " - " + mySqlDataReader["game_type"].ToString());
            }
        }catch(Exception ex){
            Debug.Log("Error: "+ex);
        }finally{
            //close connection
            if(connection != null) connection.Close();
        }
}
	

	public virtual void  Main (){
	}
}
