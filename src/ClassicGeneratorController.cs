/*
 * Runs the classic game mode by spawning fruit and bombs below the view and throwing them upward,
 * first restoring a saved game when one is requested. Start either reads the current user's rows
 * from the MySQL state table through getData or plays a 3-2-1 countdown, then hands control to the
 * endless throwFruit coroutine. getData fills the result arrays that Start reads back into spawned
 * objects and into the MouseController statics. It also sets connectionString, which deleteInfo
 * reuses to remove the consumed save. counter is shared across spawn cycles and picks the
 * difficulty tier.
 */
using UnityEngine;
using System.Collections;
using MySql.Data.MySqlClient;

public class ClassicGeneratorController : MonoBehaviour {
	
	/// <summary>
	/// Holds the string from DatabaseSettings; getData sets it and deleteInfo casts it back.
	/// </summary>
	public object connectionString;
	public MySqlCommand mySqlCommand;
	public MySqlConnection connection;
	public MySqlDataReader mySqlDataReader;
	public long id;
	/// <summary>
	/// getData appends one string per database row to each of these arrays, so index t in every
	/// array refers to the same saved row.
	/// </summary>
	public UnityScript.Lang.Array scoreResult = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array livesResult = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array objectXPosResults = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array objectYPosResults = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array objectTypesResults = new UnityScript.Lang.Array();
	
	
	public GameObject pineapple;
	public GameObject apple;
	public GameObject lemon;
	public GameObject bomb;
	/// <summary>
	/// Reused force vector; only x and y are written here, so z keeps its serialized value.
	/// </summary>
	public Vector3 upVector;
	private float myTime;
	private float tempTime;
	private GameObject tempObj;
	/// <summary>
	/// Counts spawn cycles and selects the tier: values 0 to 10 give the first tier (11 cycles),
	/// then 11 to 20, 21 to 30 and 31 to 40 give ten cycles each, and anything above 40 stays in
	/// the last tier for good.
	/// </summary>
	public int counter;
	public int xPos;
	public AudioClip gong;
	
	/// <summary>
	/// Each loop pass spawns one object or one cluster at a shared xPos, launches it, then waits
	/// randSeconds before the next pass; it never exits.
	/// </summary>
	public IEnumerator throwFruit () {
		int randFruit = 0;
		while (true) {
			int randSeconds =  0;
			// Random.Range with int arguments excludes the upper bound, so xPos is -7..6.
			xPos = Random.Range(-7,7);
			randSeconds = Random.Range(1,5);
			// First tier: pause of 2 to 5 seconds.
			if(counter <= 10){
				counter++;
				randSeconds = Random.Range(2,6);
				randFruit = 0;
				randFruit = Random.Range(1,4);
				// Pineapples start at y -12 and the others at y -10, all below view at z 5.
				if(randFruit == 1)
					tempObj = (GameObject) Instantiate(pineapple, new Vector3(xPos, -12, 5),Quaternion.identity);
				else if(randFruit == 2)
					tempObj = (GameObject) Instantiate(apple, new Vector3(xPos, -10, 5),Quaternion.identity);
				else if(randFruit == 3)
					tempObj = (GameObject) Instantiate(lemon, new Vector3(xPos, -10, 5),Quaternion.identity);
				else if(randFruit == 4)
					tempObj = (GameObject) Instantiate(bomb, new Vector3(xPos, -10, 5),Quaternion.identity);
					
				// A non-kinematic body is moved by physics, so the force below takes effect.
				tempObj.rigidbody.isKinematic = false;
				// Integer Range gives a sideways push of -250 to 249 and an upward push of 700 to
				// 899.
				upVector.x = Random.Range(-250,250);
				upVector.y = Random.Range(700,900);
				tempObj.rigidbody.AddForce(upVector);
				// Only pineapples and bombs get spin, from -100 to 99 on each axis.
				if(randFruit == 1 || randFruit == 4)
					tempObj.rigidbody.AddTorque(Random.Range(-100,100), Random.Range(-100,100), Random.Range(-100,100));
			}
			else if(counter > 10 && counter <= 20){
				counter++;
				randSeconds = Random.Range(2,5);
				int randFruit2 = 0;
				randFruit2 = Random.Range(1,5);
				if(randFruit2 == 1)
					tempObj = (GameObject) Instantiate(pineapple, new Vector3(xPos, -12, 5),Quaternion.identity);
				else if(randFruit2 == 2)
					tempObj = (GameObject) Instantiate(apple, new Vector3(xPos, -10, 5),Quaternion.identity);
				else if(randFruit2 == 3)
					tempObj = (GameObject) Instantiate(lemon, new Vector3(xPos, -10, 5),Quaternion.identity);
				else if(randFruit2 == 4)
					tempObj = (GameObject) Instantiate(bomb, new Vector3(xPos, -10, 5),Quaternion.identity);
	
				tempObj.rigidbody.isKinematic = false;
				upVector.x = Random.Range(-250,250);
				upVector.y = Random.Range(700,900);
				tempObj.rigidbody.AddForce(upVector);
				if(randFruit2 == 1 || randFruit2 == 4)
					tempObj.rigidbody.AddTorque(Random.Range(-100,100), Random.Range(-100,100), Random.Range(-100,100));
			}
			else if(counter > 20 && counter <= 30){
				counter++;
				randSeconds = Random.Range(1,4);
				int randFruit3 = 0;
				randFruit3 = Random.Range(1,8);
				Debug.Log(randFruit);
				if(randFruit3 == 1)
					tempObj = (GameObject) Instantiate(pineapple, new Vector3(xPos, -12, 5),Quaternion.identity);
				else if(randFruit3 == 2)
					tempObj = (GameObject) Instantiate(apple, new Vector3(xPos, -10, 5),Quaternion.identity);
				else if(randFruit3 == 3)
					tempObj = (GameObject) Instantiate(lemon, new Vector3(xPos, -10, 5),Quaternion.identity);
				else if(randFruit3 == 4)
					tempObj = (GameObject) Instantiate(bomb, new Vector3(xPos, -10, 5),Quaternion.identity);
				else if(randFruit3 >= 5){
					// A cluster is 2 or 3 fruit from the same xPos, each with its own force and no
					// spin, and never a bomb here.
					int qtyRand = Random.Range(2,4);
					Debug.Log(qtyRand);
					for(int i = 0; i < qtyRand; i++){
						int togetherRand = Random.Range(1,4);
						if(togetherRand == 1)
							tempObj = (GameObject) Instantiate(pineapple, new Vector3(xPos, -12, 5),Quaternion.identity);
						else if(togetherRand == 2)
							tempObj = (GameObject) Instantiate(apple, new Vector3(xPos, -10, 5),Quaternion.identity);
						else if(togetherRand == 3)
							tempObj = (GameObject) Instantiate(lemon, new Vector3(xPos, -10, 5),Quaternion.identity);
						
						tempObj.rigidbody.isKinematic = false;
						upVector.x = Random.Range(-250,250);
						upVector.y = Random.Range(700,900);
						tempObj.rigidbody.AddForce(upVector);
					}
				}
				// Cluster members were already launched inside the loop; this guard keeps the last
				// one from being pushed a second time.
				if(randFruit3 < 5){
					tempObj.rigidbody.isKinematic = false;
					upVector.x = Random.Range(-250,250);
					upVector.y = Random.Range(700,900);
					tempObj.rigidbody.AddForce(upVector);
					if(randFruit3 == 1 || randFruit3 == 4)
						tempObj.rigidbody.AddTorque(Random.Range(-100,100), Random.Range(-100,100), Random.Range(-100,100));
				}
			}
			else if(counter > 30 && counter <= 40){
				counter++;
				Debug.Log("****************************** OK ENTERED *************************************");
				// From this wave on the pause is 1 or 2 seconds, as Range(1,3) yields 1 or 2.
				randSeconds = Random.Range(1,3);
				int randFruit4 = 0;
				randFruit4 = Random.Range(1,10);
				if(randFruit4 == 1)
					tempObj = (GameObject) Instantiate(pineapple, new Vector3(xPos, -12, 5),Quaternion.identity);
				else if(randFruit4 == 2)
					tempObj = (GameObject) Instantiate(apple, new Vector3(xPos, -10, 5),Quaternion.identity);
				else if(randFruit4 == 3)
					tempObj = (GameObject) Instantiate(lemon, new Vector3(xPos, -10, 5),Quaternion.identity);
				else if(randFruit4 == 4)
					tempObj = (GameObject) Instantiate(bomb, new Vector3(xPos, -10, 5),Quaternion.identity);
				else if(randFruit4 >= 5){
					int qtyRand4 = Random.Range(2,5);
					Debug.Log(qtyRand4);
					for(int j = 0; j < qtyRand4; j++){
						int togetherRand4 = Random.Range(1,4);
						if(togetherRand4 == 1)
							tempObj = (GameObject) Instantiate(pineapple, new Vector3(xPos, -12, 5),Quaternion.identity);
						else if(togetherRand4 == 2)
							tempObj = (GameObject) Instantiate(apple, new Vector3(xPos, -10, 5),Quaternion.identity);
						else if(togetherRand4 == 3)
							tempObj = (GameObject) Instantiate(lemon, new Vector3(xPos, -10, 5),Quaternion.identity);
						
						tempObj.rigidbody.isKinematic = false;
						upVector.x = Random.Range(-250,250);
						upVector.y = Random.Range(700,900);
						tempObj.rigidbody.AddForce(upVector);
					}
				}
				if(randFruit4 < 5){
					tempObj.rigidbody.isKinematic = false;
					upVector.x = Random.Range(-250,250);
					upVector.y = Random.Range(700,900);
					tempObj.rigidbody.AddForce(upVector);
					if(randFruit4 == 1 || randFruit4 == 4)
						tempObj.rigidbody.AddTorque(Random.Range(-100,100), Random.Range(-100,100), Random.Range(-100,100));
				}
			}
			else {
				counter++;
				randSeconds = Random.Range(1,3);
				int randFruit5 = 0;
				randFruit5 = Random.Range(1,12);
				if(randFruit5 == 1)
					tempObj = (GameObject) Instantiate(pineapple, new Vector3(xPos, -12, 5),Quaternion.identity);
				else if(randFruit5 == 2)
					tempObj = (GameObject) Instantiate(apple, new Vector3(xPos, -10, 5),Quaternion.identity);
				else if(randFruit5 == 3)
					tempObj = (GameObject) Instantiate(lemon, new Vector3(xPos, -10, 5),Quaternion.identity);
				else if(randFruit5 == 4 || randFruit5 == 5 || randFruit5 == 6)
					tempObj = (GameObject) Instantiate(bomb, new Vector3(xPos, -10, 5),Quaternion.identity);
				else if(randFruit5 >= 7){
					int qtyRand5 = Random.Range(2,6);
					Debug.Log(qtyRand5);
					for(int k = 0; k < qtyRand5; k++){
						int togetherRand5 = Random.Range(1,5);
						if(togetherRand5 == 1)
							tempObj = (GameObject) Instantiate(pineapple, new Vector3(xPos, -12, 5),Quaternion.identity);
						else if(togetherRand5 == 2)
							tempObj = (GameObject) Instantiate(apple, new Vector3(xPos, -10, 5),Quaternion.identity);
						else if(togetherRand5 == 3)
							tempObj = (GameObject) Instantiate(lemon, new Vector3(xPos, -10, 5),Quaternion.identity);
						else if(togetherRand5 == 4)
							tempObj = (GameObject) Instantiate(bomb, new Vector3(xPos, -10, 5),Quaternion.identity);
						
						tempObj.rigidbody.isKinematic = false;
						upVector.x = Random.Range(-250,250);
						upVector.y = Random.Range(700,900);
						tempObj.rigidbody.AddForce(upVector);
					}
				}
				if(randFruit5 < 7){
					tempObj.rigidbody.isKinematic = false;
					upVector.x = Random.Range(-250,250);
					upVector.y = Random.Range(700,900);
					tempObj.rigidbody.AddForce(upVector);
					if(randFruit5 == 1 || randFruit5 == 4)
						tempObj.rigidbody.AddTorque(Random.Range(-100,100), Random.Range(-100,100), Random.Range(-100,100));
				}
				
			}
			// The int pause converts to float seconds; the coroutine resumes here for the next
			// pass.
			yield return new WaitForSeconds(randSeconds);
		}
	}
	
	
	/// <summary>
	/// Runs as a coroutine because it returns IEnumerator, which lets it wait between countdown
	/// steps.
	/// </summary>
	public IEnumerator  Start (){
		if(MainMenu2Controller.isLoad == true){
			getData();
			string checkObject = null;
			int checkX;
			int checkY;
			//Obtiene de la base de datos la informacion del juego mandandola a la variables indicadas
			
			//Aqui se obtienen las posiciones y tipos de frutas en el area de juego
			Debug.Log("Start");
			// Rebuilds each saved object from row t: codes "1" to "4" map to pineapple, apple,
			// lemon and bomb, and other codes spawn nothing. A row of "2", "-3", "4" puts an apple
			// at (-3, 4, 5). int.Parse throws on text that is not an integer, including the empty
			// text of a NULL column.
			for(int t = 0; t < objectTypesResults.length; t++){
				Debug.Log("Testing Here: " + objectTypesResults[t]);
				checkObject = (string)objectTypesResults[t];
				checkX = int.Parse((string)objectXPosResults[t]);
				checkY = int.Parse((string)objectYPosResults[t]);
				if(checkObject == "1")
					Instantiate(pineapple, new Vector3(checkX, checkY, 5),Quaternion.identity);
				else if(checkObject == "2")
					Instantiate(apple, new Vector3(checkX, checkY, 5),Quaternion.identity);
				else if(checkObject == "3")
					Instantiate(lemon, new Vector3(checkX, checkY, 5),Quaternion.identity);
				else if(checkObject == "4")
					Instantiate(bomb, new Vector3(checkX, checkY, 5),Quaternion.identity);
			}
			
			// Every row carries the same lives and score, so only the first row is read; with no
			// rows the statics keep their current values.
			foreach(object lives in livesResult){
				Debug.Log("THE LIVE: " + lives);
				MouseController.lives = int.Parse((string)lives);
				break;
			}
			
			foreach(object score in scoreResult){
				MouseController.score = int.Parse((string)score);
				Debug.Log("Score: " + score);
				break;
			}
			
			// A loaded game restarts spawning at the first tier.
			counter = 0;
			MainMenu2Controller.levelSelected = "Classic";
			// deleteInfo reuses connectionString, which getData sets, so getData must run first. A
			// save that getData could not read is kept, so it can still be loaded.
			yield return new WaitForSeconds(1);
			if(objectTypesResults.length > 0)
				deleteInfo();
		}
		else{
			// New game: resets the timer, counts down on this object's GUIText, sounds the gong
			// and then blanks the text with a space.
			MainMenu2Controller.myTime = 0;
			counter = 0;
			MainMenu2Controller.levelSelected = "Classic";
			Debug.Log(MainMenu2Controller.levelSelected);
			guiText.text = "3";
			yield return new WaitForSeconds(1);
			guiText.text = "2";
			yield return new WaitForSeconds(1);
			guiText.text = "1";
			yield return new WaitForSeconds(1);
			guiText.text = "SLICE!!!";
			audio.PlayOneShot(gong);
			yield return new WaitForSeconds(1);
			guiText.text = " ";
		}
		// Waits on throwFruit, which never finishes, so Start stays suspended here for the life of
		// the object.
		yield return StartCoroutine(throwFruit());
	}
	
	public void Update () {
	}
	
	/// <summary>
	/// Queries the current user's saved rows and appends each column as text to the matching array.
	/// </summary>
	public void  getData (){
		scoreResult = new UnityScript.Lang.Array();
		livesResult = new UnityScript.Lang.Array();
		objectXPosResults = new UnityScript.Lang.Array();
		objectYPosResults = new UnityScript.Lang.Array();
		try{
		connectionString = DatabaseSettings.connectionString;
		connection = new MySqlConnection((string)connectionString);
		connection.Open();
		mySqlCommand = new MySqlCommand("SELECT score, live, object_xpos, object_ypos, object_type FROM state WHERE username = @username", connection);
		// The username goes in as a parameter instead of being spliced into the SQL text.
		mySqlCommand.Parameters.AddWithValue("@username", MainMenuController.myUsername);
		mySqlDataReader = mySqlCommand.ExecuteReader();
		while(mySqlDataReader.Read()){
			// Concatenating with an empty string turns each column value into text; a NULL column
			// gives DBNull, whose text is empty.
			scoreResult.Add(mySqlDataReader["score"]+"");
			livesResult.Add(mySqlDataReader["live"]+"");
			objectXPosResults.Add(mySqlDataReader["object_xpos"]+"");
			objectYPosResults.Add(mySqlDataReader["object_ypos"]+"");
			objectTypesResults.Add(mySqlDataReader["object_type"]+"");
		}
		
		}catch(System.Exception err){
			// Errors are only logged, and rows read before the failure stay in the arrays.
			Debug.Log("Error: " + err);
		}finally{
			// Runs on success or failure; the null check covers a failure before the connection
			// was created.
			if(connection != null){
				connection.Close();
				Debug.Log("Connection Closed");
			}
		}
	}
	
	/// <summary>
	/// Removes every saved row for the current user, so a save is consumed once it has been
	/// restored; on error it only logs and the rows stay.
	/// </summary>
	public void deleteInfo(){
		try{
		connection = new MySqlConnection((string)connectionString);
		connection.Open();
		MySqlCommand deleteCommand;
		string deleteString; 
		deleteString = "DELETE FROM state WHERE username = @username";
		deleteCommand = new MySqlCommand(deleteString, connection);
		deleteCommand.Parameters.AddWithValue("@username", MainMenuController.myUsername);
		deleteCommand.ExecuteNonQuery();
		
		}catch(System.Exception err){
			Debug.Log("Error: " + err);
		}finally{
			if(connection != null) connection.Close();
		}
	}
}
