using UnityEngine;
using System;
using MySql.Data.MySqlClient;
using System.Diagnostics;

/// <summary>
/// Shows the top five non-zero scores per game mode, loaded once in Start, with a Back button to
/// the main menu.
/// </summary>
[Serializable]
public class HighScoresController : MonoBehaviour
{

	public GUISkin menuSkin;
	public GUISkin menuSkin2;

	public object connectionString;
	public MySqlCommand mySqlCommand;

	public MySqlConnection connection;
	public MySqlDataReader mySqlDataReader;
	public long id;

	public UnityScript.Lang.Array resultsClassic = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array resultsArcade = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array resultsNinja = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array resultsSlice = new UnityScript.Lang.Array();

	public int count;

	// Use this for initialization
	void  Start (){

		// Load order does not affect layout, because OnGUI always draws the modes in a fixed
		// sequence.
		getDataClassic();
		getDataArcade();
		getDataNinja();
		getDataSlice();

	}
	
	// Update is called once per frame
	void  Update (){

	}

	void  OnGUI (){

		GUI.skin = menuSkin;

		// Centres the 300-wide title label horizontally.
		var x = Screen.width / 2 - 150;
		// The Back button's horizontal position: 320 from the right edge with a 300-wide button
		// leaves a 20 pixel margin.
		var x2 = Screen.width - 320;
		// 70 from the bottom with a 50-high button leaves a 20 pixel margin below it.
		var y = Screen.height - 70;
		
		GUI.Label (new Rect (x, 20, 300, 50), "Fruit Slice");

		GUI.skin = menuSkin2;

		GUI.Label (new Rect (x, 70, 200, 30), "High Scores");

		// OnGUI can run several times per frame, so the row counter restarts here each call; row n
		// sits at 100 + n*15, so the first heading is at y 115 and its first entry at 130.
		count = 1;

		// Show Scores for just classic
		if (resultsClassic.length != 0)
		{

			GUI.Label (new Rect (x - 40, 100 + count * 15, 380, 30), "Classic Mode");

			foreach (object entry in resultsClassic)
			{
				count++;
				GUI.Label (new Rect (x - 40, 100 + (count * 15), 380, 30), entry.ToString());
			}

		}

		// Show Scores for just arcade
		if (resultsArcade.length != 0)
		{

			// Skipping two rows leaves a blank gap before the heading. After five classic entries
			// count is 6, so the Arcade heading lands at count 8 (y 220).
			count += 2;

			GUI.Label (new Rect (x - 40, 100 + count * 15, 380, 30), "Arcade Mode");
			
			foreach (object entry in resultsArcade)
			{
				count++;
				GUI.Label (new Rect (x - 40, 100 + (count * 15), 380, 30), entry.ToString());
			}

		}

		// Show Scores for just ninja
		if (resultsNinja.length != 0)
		{

			count += 2;
			
			GUI.Label (new Rect (x - 40, 100 + count * 15, 380, 30), "Ninja Mode");

			foreach (object entry in resultsNinja)
			{
				count++;
				GUI.Label (new Rect (x - 40, 100 + (count * 15), 380, 30), entry.ToString());
			}

		}

		// Show Scores for just slice
		if (resultsSlice.length != 0)
		{
			
			count += 2;

			GUI.Label (new Rect (x - 40, 100 + count * 15, 380, 30), "Slice Mode");
			
			foreach (object entry in resultsSlice)
			{
				count++;
				GUI.Label (new Rect (x - 40, 100 + (count * 15), 380, 30), entry.ToString());
			}
			
		}

		// Application.LoadLevel(1) loads the scene at build index 1.
		if (GUI.Button (new Rect (x2, y, 300, 50), "Back"))
		{
			// Load the main menu
			Application.LoadLevel(1);

		}

	}

	public void getDataClassic()
	{

		// Flush out the contents of what we have
		resultsClassic = new UnityScript.Lang.Array();

		try
		{

			connectionString = DatabaseSettings.connectionString;
			
			this.connection = new MySqlConnection(connectionString as string);
			connection.Open();

			// Rows whose score is 0 or NULL are excluded, because NOT (NULL = 0) is not true.
			// LIMIT 5 caps the list at five entries, highest first.
			mySqlCommand = new MySql.Data.MySqlClient.MySqlCommand ("select * from players WHERE NOT (classic_score = 0) ORDER BY classic_score DESC LIMIT 5", connection);
			mySqlDataReader = mySqlCommand.ExecuteReader(); // Execute command
			
			//Read the data and store them in the list
			while (mySqlDataReader.Read()){
				// Each row is stored as a ready-made display string, so OnGUI only prints entries
				// and never reads columns.
				resultsClassic.Add("Username: " + mySqlDataReader["username"] + " - Score: " + mySqlDataReader["classic_score"]);
			}


		} catch(Exception e)
		{
			// Errors are only logged; the screen still draws whatever rows were read before the
			// failure.
			UnityEngine.Debug.Log("Error: " + e);
		} finally
		{
			if (connection != null) connection.Close();
		}

	}

	public void getDataArcade()
	{
		
		// Flush out the contents of what we have
		resultsArcade = new UnityScript.Lang.Array();
		
		try
		{
			
			connectionString = DatabaseSettings.connectionString;
			
			this.connection = new MySqlConnection(connectionString as string);
			   
			connection.Open();
			
			mySqlCommand = new MySql.Data.MySqlClient.MySqlCommand ("select * from players WHERE NOT (arcade_score = 0) ORDER BY arcade_score DESC LIMIT 5", connection);
			mySqlDataReader = mySqlCommand.ExecuteReader(); // Execute command
			
			//Read the data and store them in the list
			while (mySqlDataReader.Read()){
				resultsArcade.Add("Username: " + mySqlDataReader["username"] + " - Score: " + mySqlDataReader["arcade_score"]);
			}
			
			
		} catch(Exception e)
		{
			UnityEngine.Debug.Log("Error: " + e);
		} finally
		{
			if (connection != null) connection.Close();
		}
		
	}

	public void getDataNinja()
	{
		
		// Flush out the contents of what we have
		resultsNinja = new UnityScript.Lang.Array();
		
		try
		{
			
			connectionString = DatabaseSettings.connectionString;
			
			this.connection = new MySqlConnection(connectionString as string);
			
			connection.Open();
			
			mySqlCommand = new MySql.Data.MySqlClient.MySqlCommand ("select * from players WHERE NOT (ninja_score = 0) ORDER BY ninja_score DESC LIMIT 5", connection);
			mySqlDataReader = mySqlCommand.ExecuteReader(); // Execute command
			
			//Read the data and store them in the list
			while (mySqlDataReader.Read()){
				resultsNinja.Add("Username: " + mySqlDataReader["username"] + " - Score: " + mySqlDataReader["ninja_score"]);
			}
			
			
		} catch(Exception e)
		{
			UnityEngine.Debug.Log("Error: " + e);
		} finally
		{
			if (connection != null) connection.Close();
		}
		
	}

	public void getDataSlice()
	{
		
		// Flush out the contents of what we have
		resultsSlice = new UnityScript.Lang.Array();
		
		try
		{
			
			connectionString = DatabaseSettings.connectionString;
			
			this.connection = new MySqlConnection(connectionString as string);
			   
			connection.Open();
			
			mySqlCommand = new MySql.Data.MySqlClient.MySqlCommand ("select * from players WHERE NOT (slice_score = 0) ORDER BY slice_score DESC LIMIT 5", connection);
			mySqlDataReader = mySqlCommand.ExecuteReader(); // Execute command
			
			//Read the data and store them in the list
			while (mySqlDataReader.Read()){
				resultsSlice.Add("Username: " + mySqlDataReader["username"] + " - Score: " + mySqlDataReader["slice_score"]);
			}
			
			
		} catch(Exception e)
		{
			UnityEngine.Debug.Log("Error: " + e);
		} finally
		{
			if (connection != null) connection.Close();
		}
		
	}

}
