/*
 * Moves a blade object to follow the mouse, tracks the shared score and lives, draws them on
 * screen, and, when S is pressed, replaces the current user's rows in a MySQL table named state
 * with the positions of every tagged fruit and bomb in the scene. Score and lives are static, so
 * callers change them through incrementScore, incrementBonusScore and decreaseLive. Update copies
 * them into myPlayer each frame, and OnGUI reads them back from there. Saving runs getData, then
 * deleteInfo, then one insert per object, and each of these steps opens and closes its own
 * connection.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using MySql.Data.MySqlClient;

[System.Serializable]
public class MouseController : MonoBehaviour {
    /// <summary>
    /// Assigned from DatabaseSettings inside getData, and then used by deleteInfo and the save
    /// path, so getData has to run before either of them builds a connection.
    /// </summary>
    public object connectionString;

    public MySqlCommand mySqlCommand;
    public MySqlConnection connection;
    public MySqlDataReader mySqlDataReader;

    public long id;

    /// <summary>
    /// Rebuilt by each getData call, holding one formatted string per row read.
    /// </summary>
    public Array results = new Array();

    public int count;

    /// <summary>
    /// Each of these holds the last parameter added, and is overwritten for every row inserted
    /// during a save.
    /// </summary>
    public MySqlParameter param1;
    public MySqlParameter param2;
    public MySqlParameter param3;
    public MySqlParameter param4;
    public MySqlParameter param5;
    public MySqlParameter param6;
    public MySqlParameter param7;

    public Camera myCamera;
    public Material[] myMaterials;
    public int randomB;

    /// <summary>
    /// Static, so every instance shares one score, and it stays out of Unity serialization.
    /// </summary>
    [System.NonSerialized]
    public static int score;
    [System.NonSerialized]
    public static int lives;

    public PlayerC myPlayer;
    public GUISkin fontScore;
    public GUISkin fontLives;
    public AudioClip livePlus;
    /// <summary>
    /// Allows the Classic extra life to be granted once; Start sets it true, and the grant in
    /// Update sets it false.
    /// </summary>
    public  bool chance;

    public object pineappleArray;
    public object appleArray;
    public object lemonArray;
    public object bombArray;
    
    public int pineappleQtySave;
    public int appleQtySave;
    public int lemonQtySave;
    public int bombQtySave;

    /// <summary>
    /// Waits 0.01 s, then yields every 0.1 s in a loop with no exit, so the coroutine keeps
    /// running.
    /// </summary>
    public virtual IEnumerator changeBlade() {
        yield return new WaitForSeconds(0.01f);

        while (true) {
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Enables the one-time life bonus and creates the PlayerC that Update and OnGUI read, then
    /// waits on changeBlade before going on.
    /// </summary>
    public virtual IEnumerator Start() {
        chance = true;
        myPlayer = new PlayerC("Jordan");
        yield return StartCoroutine(changeBlade());
        getData();
    }

    /// <summary>
    /// Runs every frame: syncs the player copy, places the blade, checks for the Classic life
    /// bonus, and saves when S is pressed.
    /// </summary>
    public virtual void Update() {
        // Save info to player class
        myPlayer.score = score;
        myPlayer.lives = lives;

        //Blade Position
        Vector3 mouse = myCamera.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButton(0) == true || Input.GetMouseButton(1) == true) {
            mouse.z = 5f; // Cause the weapon to move to the surface most video so that it can be intracted with.
        } else {
            mouse.z = 11f;
        }
        // The x and y come from the mouse in world space, and the z comes from the button check
        // above.
        transform.position = mouse;

        //Lives check
        if (MainMenu2Controller.levelSelected == "Classic" && chance == true) {
            // Integer division gives 1 only for scores 100 to 199. For example, 150 / 100 = 1
            // grants a life, while 250 / 100 = 2 does not. The grant also needs fewer than 3
            // lives.
            if (myPlayer.score / 100 == 1 && myPlayer.lives < 3) {
                lives++;
                audio.PlayOneShot(livePlus);
                chance = false;
            }
        }

        // Save To Database
        if (MainMenu2Controller.levelSelected == "Classic" || MainMenu2Controller.levelSelected == "Arcade" ||
                MainMenu2Controller.levelSelected == "Ninja" || MainMenu2Controller.levelSelected == "Slice") {
            // getData runs first because it sets connectionString. deleteInfo then removes this
            // user's old rows, so that the inserts below leave only the current snapshot.
            if(Input.GetKeyDown(KeyCode.S)) {
                getData();
                deleteInfo();
                try {
                    connection = new MySqlConnection(connectionString.ToString());
                    connection.Open();
                    MySqlCommand cmdSet = null;
                    string query = null;
                    // Coordinates are widened from float to double before they are logged and
                    // bound.
                    double pinX = 0.0, pinY = 0.0, appX = 0.0, appY = 0.0, lemX = 0.0, lemY = 0.0, bomX = 0.0, bomY = 0.0;

                    // SAVE PINEAPPLE
                    pineappleArray = GameObject.FindGameObjectsWithTag("Pineapple");
                    // FindGameObjectsWithTag returns an array, but the field is typed object, so
                    // it is cast to IEnumerable for foreach. If no objects have the tag, the loop
                    // adds no rows.
                    foreach (GameObject pineapple in (IEnumerable)pineappleArray) {
                        pinX = pineapple.transform.position.x;
                        pinY = pineapple.transform.position.y;
                        Debug.Log("Pineapple - X Coordinates: " + pinX + ", Y Coordinates:" + pinY);
                        // The last column is a literal type code: 1 here, 2 for Apple, 3 for Lemon
                        // and 4 for Bomb. Every row of one save carries the same username, mode,
                        // score, lives and time.
                        query = "INSERT INTO state(username, game_type, score, live, time, object_xpos, object_ypos, object_type) VALUES(?username, ?gameType, ?score, ?lives, ?time, ?fruitX, ?fruitY, 1)";
                        cmdSet = new MySqlCommand(query, connection);
                        param1 = cmdSet.Parameters.AddWithValue("?username", MainMenuController.myUsername);
                        param2 = cmdSet.Parameters.AddWithValue("?gameType", MainMenu2Controller.levelSelected);
                        param3 = cmdSet.Parameters.AddWithValue("?score", score);
                        param4 = cmdSet.Parameters.AddWithValue("?lives", lives);
                        param5 = cmdSet.Parameters.AddWithValue("?time", MainMenu2Controller.myTime);
                        param6 = cmdSet.Parameters.AddWithValue("?fruitX", pinX);
                        param7 = cmdSet.Parameters.AddWithValue("?fruitY", pinY);
                        // Each object gets its own command and round trip on the one open
                        // connection.
                        cmdSet.ExecuteNonQuery();
                    }

                    // SAVE APPLE
                    appleArray = GameObject.FindGameObjectsWithTag("Apple");
                    foreach (GameObject apple in (IEnumerable)appleArray) {
                        appX = apple.transform.position.x;
                        appY = apple.transform.position.y;
                        Debug.Log("Apple - X Coordinates: " + appX + ", Y Coordinates:" + appY);
                        query = "INSERT INTO state(username, game_type, score, live, time, object_xpos, object_ypos, object_type) VALUES(?username, ?gameType, ?score, ?lives, ?time, ?fruitX, ?fruitY, 2)";
                        cmdSet = new MySqlCommand(query, connection);
                        param1 = cmdSet.Parameters.AddWithValue("?username", MainMenuController.myUsername);
                        param2 = cmdSet.Parameters.AddWithValue("?gameType", MainMenu2Controller.levelSelected);
                        param3 = cmdSet.Parameters.AddWithValue("?score", score);
                        param4 = cmdSet.Parameters.AddWithValue("?lives", lives);
                        param5 = cmdSet.Parameters.AddWithValue("?time", MainMenu2Controller.myTime);
                        param6 = cmdSet.Parameters.AddWithValue("?fruitX", appX);
                        param7 = cmdSet.Parameters.AddWithValue("?fruitY", appY);
                        cmdSet.ExecuteNonQuery();
                    }

                    // SAVE LEMON
                    lemonArray = GameObject.FindGameObjectsWithTag("Lemon");
                    foreach (GameObject lemon in (IEnumerable)lemonArray) {
                        lemX = lemon.transform.position.x;
                        lemY = lemon.transform.position.y;
                        Debug.Log("Lemon - X Coordinates: " + lemX + ", Y Coordinates:" + lemY);
                        query = "INSERT INTO state(username, game_type, score, live, time, object_xpos, object_ypos, object_type) VALUES(?username, ?gameType, ?score, ?lives, ?time, ?fruitX, ?fruitY, 3)";
                        cmdSet = new MySqlCommand(query, connection);
                        param1 = cmdSet.Parameters.AddWithValue("?username", MainMenuController.myUsername);
                        param2 = cmdSet.Parameters.AddWithValue("?gameType", MainMenu2Controller.levelSelected);
                        param3 = cmdSet.Parameters.AddWithValue("?score", score);
                        param4 = cmdSet.Parameters.AddWithValue("?lives", lives);
                        param5 = cmdSet.Parameters.AddWithValue("?time", MainMenu2Controller.myTime);
                        param6 = cmdSet.Parameters.AddWithValue("?fruitX", lemX);
                        param7 = cmdSet.Parameters.AddWithValue("?fruitY", lemY);
                        cmdSet.ExecuteNonQuery();
                    }

                    // SAVE BOMB
                    bombArray = GameObject.FindGameObjectsWithTag("Bomb");
                    foreach (GameObject bomb in (IEnumerable)bombArray) {
                        bomX = bomb.transform.position.x;
                        bomY = bomb.transform.position.y;
                        Debug.Log("Bomb - X Coordinates: " + bomX + ", Y Coordinates:" + bomY);
                        query = "INSERT INTO state(username, game_type, score, live, time, object_xpos, object_ypos, object_type) VALUES(?username, ?gameType, ?score, ?lives, ?time, ?fruitX, ?fruitY, 4)";
                        cmdSet = new MySqlCommand(query, connection);
                        param1 = cmdSet.Parameters.AddWithValue("?username", MainMenuController.myUsername);
                        param2 = cmdSet.Parameters.AddWithValue("?gameType", MainMenu2Controller.levelSelected);
                        param3 = cmdSet.Parameters.AddWithValue("?score", score);
                        param4 = cmdSet.Parameters.AddWithValue("?lives", lives);
                        param5 = cmdSet.Parameters.AddWithValue("?time", MainMenu2Controller.myTime);
                        param6 = cmdSet.Parameters.AddWithValue("?fruitX", bomX);
                        param7 = cmdSet.Parameters.AddWithValue("?fruitY", bomY);
                        cmdSet.ExecuteNonQuery();
                    }
                }
                catch (System.Exception exception) {
                    // An exception stops the remaining inserts, but the deletion and any rows
                    // already inserted stay in place, because no transaction wraps them.
                    Debug.Log("Error: " + exception);
                }
                finally {
                    // Runs on success or failure, so the connection opened for the save is closed
                    // either way.
                    if (connection != null) connection.Close();
                }
            }
        }
    }

    public virtual void OnGUI() {
        // Score
        GUI.skin = fontScore;
        // Reads from myPlayer, which Update refreshed this frame from the static score.
        GUI.Label(new Rect(20, 20, 150, 20), "Score: " + myPlayer.score);
        // Lives
        if (MainMenu2Controller.levelSelected == "Classic") {
            GUI.skin = fontLives;
            // Lives are shown only in Classic, in a label anchored 100 px from the right edge of
            // the screen.
            GUI.Label(new Rect((Screen.width - 100), 20, 100, 20), "Lives: " + myPlayer.lives);
        }
    }

    /// <summary>
    /// Normal hit: adds 1 to the shared static score.
    /// </summary>
    public virtual void incrementScore() {
        score++;
    }

    public virtual void incrementBonusScore() {
        // Bonus hit: adds 10, so a score of 95 becomes 105 and crosses into the 100 to 199 band
        // that the Classic life check uses.
        score += 10;
    }

    public virtual void decreaseLive() {
        Debug.Log("Into Method");
        lives--;
        // Reaching zero or going below it loads the scene at build index 3.
        if(lives <= 0) {
            Application.LoadLevel(3);
        }
    }

    public virtual void getData() {
        // The list is replaced, not appended to, so entries from earlier calls are dropped.
        results = new Array();
        try {
            connectionString = DatabaseSettings.connectionString;
            // This is the only method that sets connectionString before using it.
            connection = new MySqlConnection(connectionString.ToString());
            connection.Open();

            mySqlCommand = new MySqlCommand("select * from state", connection);
            mySqlDataReader = mySqlCommand.ExecuteReader();

            while (mySqlDataReader.Read()) {
                // Each row becomes a string built from its username and classic_score columns.
                results.Add("Username: " + mySqlDataReader["username"].ToString() + " - Score: " + mySqlDataReader["classic_score"].ToString());
            }
        }
        catch (System.Exception exception) {
            // Errors are only logged, so results may stay empty or hold only the rows read before
            // the failure.
            Debug.Log("Error: " + exception);
        }
        finally {
            if (connection != null) connection.Close();
        }
    }

    public virtual void deleteInfo() {
        try {
            connection = new MySqlConnection(connectionString.ToString());
            connection.Open();
            MySqlCommand cmdSet = null;
            string query = null;

            // Removes every state row for the username, across all game types, not just the
            // current mode.
            query = "DELETE FROM state WHERE username = ?username";
            cmdSet = new MySqlCommand(query, connection);
            cmdSet.Parameters.AddWithValue("?username", MainMenuController.myUsername);
            cmdSet.ExecuteNonQuery();
        }
        catch (System.Exception exception) {
            Debug.Log("Error: " + exception);
        }
        finally {
            // The connection is closed even when the delete fails. The save in Update then opens a
            // fresh connection for the inserts.
            if (connection != null) connection.Close();
        }
    }

    // Main function
    public virtual void Main() {
    }
}
