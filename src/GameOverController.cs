/*
 * Shows the game-over screen with the final score and plays an end sound. It then reads rows from
 * the players table for display and inserts one row for this run. Start calls getData before
 * insertInfo, and that order matters: getData copies DatabaseSettings.connectionString into the
 * field that insertInfo reads, and the listed rows are fetched before the new score is stored.
 * Each database method opens its own connection, logs exceptions with Debug.Log and closes the
 * connection in finally.
 */
using UnityEngine;
using System;
using MySql.Data;
using MySql.Data.MySqlClient;

[System.Serializable]
public class GameOverController : MonoBehaviour {


	public  GUISkin menuSkin;
	public  GUISkin menuSkin2;
	public  AudioClip bomb;
	public  AudioClip gong2;

	/// <summary>
	/// Holds a string but is typed object, so both methods cast it; it stays null until getData
	/// assigns it.
	/// </summary>
	public object connectionString;
	public MySqlCommand mySqlCommand;
	public MySqlConnection connection;
    public  MySqlDataReader mySqlDataReader;
	
    public long id;
	/// <summary>
	/// Display strings filled by getData and drawn every frame by OnGUI; getData replaces it with a
	/// new array on each call.
	/// </summary>
	public UnityScript.Lang.Array results = new UnityScript.Lang.Array();
	public int count;

	public virtual void  OnGUI (){
    //GUI SKIN1
        GUI.skin = menuSkin;
		int width = Screen.width/2 - 150;
		int width2 = Screen.width - 320;
		int height2 = Screen.height - 70;

		GUI.Label(new Rect(width,20, 300, 50),"Fruit Slice");
		
	//GUI SKIN2
		GUI.skin = menuSkin2;
		GUI.Label (new Rect(width,70,120,30),"Game Over");
		GUI.Label (new Rect(width,105,300,30), "Your Score: " + MouseController.score);
		
		if(GUI.Button(new Rect(width, 140,300,50),"Back to Game Menu")){
			Application.LoadLevel(1);
		}
		
		// Reset on every OnGUI pass so row positions restart; rows sit at y = 200 + count*15, so
		// the first is at 215 and the third at 245.
		count = 0;
		foreach(var str in results){
			count++;
			GUI.Label (new Rect(width - 40, 200 + (count * 15),380,30), str.ToString());
		}
	}
	
	
	public virtual void  Start (){
	//Start is called for only once
	
		if(MainMenu2Controller.levelSelected == "Classic"){
			// In Classic the bomb sound plays only if lives remain; the other three modes play the
			// gong, and any other levelSelected value plays nothing.
			if(MouseController.lives>0){
			audio.PlayOneShot(bomb);
		}
		}else if(MainMenu2Controller.levelSelected == "Arcade" || (MainMenu2Controller.levelSelected == "Ninja") || (MainMenu2Controller.levelSelected == "Slice")){
			audio.PlayOneShot(gong2);
		}
		
	
		getData();
		
		
    //PUT SELECTED INFORMATION IN DATABASE HERE
	insertInfo(MainMenuController.myUsername,MouseController.score);
	
}
	public virtual void  Update (){
	//Update is called once per frame
                   
	}



public virtual void insertInfo (string username, int score){
	//insert some data
	try{
	
  //open connection
			 connection = new MySqlConnection((string)connectionString);
            connection.Open();

            //create command and assign the query and connection from the constructor
            MySqlCommand cmd = null;
            string qStr = null;

            //choose the query for the selected game mode
            if(MainMenu2Controller.levelSelected == "Classic"){
            	// Each mode's query stores the score in its own column and writes 0 to the other
            	// three; if levelSelected matches none of the four, qStr stays null.
            	qStr = "INSERT INTO players(username, classic_score, arcade_score, ninja_score, slice_score) VALUES(?username, ?score, 0, 0, 0)";
            }else if(MainMenu2Controller.levelSelected == "Arcade"){
            	qStr = "INSERT INTO players(username, classic_score, arcade_score, ninja_score, slice_score) VALUES(?username, 0, ?score, 0, 0)";
            }else if(MainMenu2Controller.levelSelected == "Ninja"){
            	qStr = "INSERT INTO players(username, classic_score, arcade_score, ninja_score, slice_score) VALUES(?username, 0, 0, ?score, 0)";
            }else if(MainMenu2Controller.levelSelected == "Slice"){
            	qStr = "INSERT INTO players(username, classic_score, arcade_score, ninja_score, slice_score) VALUES(?username, 0, 0, 0, ?score)";
            }
            
            cmd = new MySqlCommand(qStr, connection);

            //assign the username and score to be stored
            MySqlParameter paramA = null; 
            MySqlParameter paramB = null; 
		  	// The ?username and ?score names match the placeholders in every query text, so the
		  	// same two parameters serve all four modes.
		  	paramA = cmd.Parameters.AddWithValue("?username", username);
		  	paramB = cmd.Parameters.AddWithValue("?score", score);
            
            //execute command  
		  	cmd.ExecuteNonQuery();

        }catch(Exception ex){
            // Errors are only logged, so a failed insert leaves the screen working and the score
            // unsaved.
            Debug.Log("Error: "+ex);
        }finally{
            //close connection
            if(connection != null) connection.Close();
        }
}
	
	
public virtual void getData (){
	//retreive all data from the data base if necessary
        
        results = new UnityScript.Lang.Array();
        
        try{
            connectionString = DatabaseSettings.connectionString;
			 connection = new MySqlConnection((string)connectionString);
			connection.Open();

            //create command and assign the query and connection from the constructor
            mySqlCommand = new MySqlCommand("select * from players", connection);
                    
                    
            //all records

            //execute command
            mySqlDataReader = mySqlCommand.ExecuteReader();
            while(mySqlDataReader.Read())
            {
				// Every row shows the classic_score column, whatever mode was just played.
				results.Add("Username: " + mySqlDataReader["username"].ToString() + " - Score: " + mySqlDataReader["classic_score"].ToString());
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
