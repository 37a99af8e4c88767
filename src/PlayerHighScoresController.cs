/*
 * Shows the current user's best scores for four game modes on an immediate-mode GUI screen. Start
 * runs four queries once, and each fills its own list of display strings from the players table.
 * OnGUI redraws every frame from those lists and never queries the database. The four getData
 * methods share the connection, command and reader fields and differ only in score column and
 * target list.
 */
using System;
using UnityEngine;
using MySql.Data.MySqlClient;

[Serializable]
public class PlayerHighScoresController : MonoBehaviour
{
	public GUISkin menuSkin;
	public GUISkin menuSkin2;
		
	public object connectionString;
	public MySqlCommand mySqlCommand;
	public MySqlConnection connection;
	public MySqlDataReader mySqlDataReader;
	public long id;
		
	/// <summary>
	/// Each list holds up to five preformatted lines, and an empty list hides that mode's heading
	/// entirely.
	/// </summary>
	public UnityScript.Lang.Array resultsClassic = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array resultsArcade = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array resultsNinja = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array resultsSlice = new UnityScript.Lang.Array();
		
	public int count;

	public virtual void Start () {
		getDataClassic();
		getDataArcade();
		getDataNinja();
		getDataSlice();
	}
		
	public virtual void Update () {
	}

	public virtual void OnGUI()
	{
		GUI.skin = menuSkin;
		int x1 = Screen.width/2 - 150;
		int x2 = Screen.width - 320;
		int y = Screen.height - 70;
		GUI.Label(new Rect(x1, 20, 300, 50), "Fruit Slice");
			
		GUI.skin = menuSkin2;
		GUI.Label(new Rect(x1, 70, 200, 30), "Your High Scores");
			
		// count is the running row index, and each row sits 15 pixels below the previous one. For
		// example, with three Classic rows the heading is at 115 and the rows at 130, 145 and 160.
		// Adding 2 then puts Arcade at 100 + 6*15 = 190.
		count = 1;
		if (resultsClassic.length != 0)
		{
			GUI.Label(new Rect(x1-40, 100 + (count * 15), 380, 30), "Classic Mode");
			foreach (var result in resultsClassic)
			{
				count++;
				GUI.Label(new Rect(x1-40, 100 + (count * 15), 380, 30), result.ToString());
			}
		}
		if (resultsArcade.length != 0)
		{
			// Adding two leaves one empty row between sections. If Classic was empty, count goes
			// from 1 to 3, so Arcade starts at 145 rather than 115.
			count+=2;
			GUI.Label(new Rect(x1-40, 100 + (count * 15), 380, 30), "Arcade Mode");
			foreach (var result in resultsArcade)
			{
				count++;
				GUI.Label(new Rect(x1-40, 100 + (count * 15), 380, 30), result.ToString());
			}
		}
		if (resultsNinja.length != 0)
		{
			count+=2;
			GUI.Label(new Rect(x1-40, 100 + (count * 15), 380, 30), "Ninja Mode");
			foreach (var result in resultsNinja)
			{
				count++;
				GUI.Label(new Rect(x1-40, 100 + (count * 15), 380, 30), result.ToString());
			}
		}
		if (resultsSlice.length != 0)			
		{
			count+=2;
			GUI.Label(new Rect(x1-40, 100 + (count * 15), 380, 30), "Slice Mode");
			foreach (var result in resultsSlice)
			{
				count++;
				GUI.Label(new Rect(x1-40, 100 + (count * 15), 380, 30), result.ToString());
			}
		}
			
		// Clicking Back loads the scene at build index 1.
		if(GUI.Button(new Rect(x2, y, 300, 50), "Back"))
			Application.LoadLevel(1);
	}
		
	public virtual void getDataClassic()
	{
		// The list is replaced before querying, so a failure before any row is read leaves it
		// empty and the section is not drawn.
		resultsClassic = new UnityScript.Lang.Array();
		try
			{
				connectionString = DatabaseSettings.connectionString;
				connection = new MySqlConnection((string) connectionString);
				connection.Open();
					
				// Only nonzero scores are returned, highest first and capped at five rows, and the
				// username is bound as a parameter.
				mySqlCommand = new MySqlCommand("select * from players WHERE username = @username AND NOT (classic_score = 0) ORDER BY classic_score DESC LIMIT 5", connection);
				mySqlCommand.Parameters.AddWithValue("@username", "" + MainMenuController.myUsername);
				mySqlDataReader = mySqlCommand.ExecuteReader();
					
				while (mySqlDataReader.Read())
				{
					resultsClassic.Add("Username: " + mySqlDataReader["username"].ToString() + " - Score: " + mySqlDataReader["classic_score"].ToString());
				}
			}
			catch (Exception err)
			{
				// Errors from opening, querying or reading are only logged, and the screen then
				// shows whatever rows were added before the failure.
				Debug.Log("Error: " + err);
			}
			finally
			{
				// Closing in finally runs whether or not the query succeeded.
				if (connection != null) connection.Close();
			}
	}
		
	/// <summary>
	/// Same steps as getDataClassic, reading arcade_score into resultsArcade.
	/// </summary>
	public virtual void getDataArcade()
	{
		resultsArcade = new UnityScript.Lang.Array();
		try
			{
				connectionString = DatabaseSettings.connectionString;
				connection = new MySqlConnection((string) connectionString);
				connection.Open();
					
				mySqlCommand = new MySqlCommand("select * from players WHERE username = @username AND NOT (arcade_score = 0) ORDER BY arcade_score DESC LIMIT 5", connection);
				mySqlCommand.Parameters.AddWithValue("@username", "" + MainMenuController.myUsername);
				mySqlDataReader = mySqlCommand.ExecuteReader();
					
				while (mySqlDataReader.Read())
				{
					resultsArcade.Add("Username: " + mySqlDataReader["username"].ToString() + " - Score: " + mySqlDataReader["arcade_score"].ToString());
				}
			}
			catch (Exception err)
			{
				Debug.Log("Error: " + err);
			}
			finally
			{
				if (connection != null) connection.Close();
			}
	}
		
	/// <summary>
	/// Same steps as getDataClassic, reading ninja_score into resultsNinja.
	/// </summary>
	public virtual void getDataNinja()
	{
		resultsNinja = new UnityScript.Lang.Array();
		try
			{
				connectionString = DatabaseSettings.connectionString;
				connection = new MySqlConnection((string) connectionString);
				connection.Open();
					
				mySqlCommand = new MySqlCommand("select * from players WHERE username = @username AND NOT (ninja_score = 0) ORDER BY ninja_score DESC LIMIT 5", connection);
				mySqlCommand.Parameters.AddWithValue("@username", "" + MainMenuController.myUsername);
				mySqlDataReader = mySqlCommand.ExecuteReader();
					
				while (mySqlDataReader.Read())
				{
					resultsNinja.Add("Username: " + mySqlDataReader["username"].ToString() + " - Score: " + mySqlDataReader["ninja_score"].ToString());
				}
			}
			catch (Exception err)
			{
				Debug.Log("Error: " + err);
			}
			finally
			{
				if (connection != null) connection.Close();
			}
	}
		
	/// <summary>
	/// Same steps as getDataClassic, reading slice_score into resultsSlice.
	/// </summary>
	public virtual void getDataSlice()
	{
		resultsSlice = new UnityScript.Lang.Array();
		try
			{
				connectionString = DatabaseSettings.connectionString;
				connection = new MySqlConnection((string) connectionString);
				connection.Open();
					
				mySqlCommand = new MySqlCommand("select * from players WHERE username = @username AND NOT (slice_score = 0) ORDER BY slice_score DESC LIMIT 5", connection);
				mySqlCommand.Parameters.AddWithValue("@username", "" + MainMenuController.myUsername);
				mySqlDataReader = mySqlCommand.ExecuteReader();
					
				while (mySqlDataReader.Read())
				{
					resultsSlice.Add("Username: " + mySqlDataReader["username"].ToString() + " - Score: " + mySqlDataReader["slice_score"].ToString());
				}
			}
			catch (Exception err)
			{
				Debug.Log("Error: " + err);
			}
			finally
			{
				if (connection != null) connection.Close();
			}
	}
}
