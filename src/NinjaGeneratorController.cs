/*
 * Runs a fruit-slicing round: it throws fruit and bombs upward on a random schedule, shows a
 * countdown, and ends the level when time runs out. Start either counts down 3-2-1 for a fresh
 * 65-second round, or, when a saved game is being loaded, reads the player's saved objects, time
 * and score from a MySQL `state` table. It then rebuilds the saved objects, restores the time and
 * score, and deletes the saved rows. Start then hands control to throwFruit, which loops for the
 * rest of the scene. Update turns endTime into the on-screen seconds left each frame.
 */
using MySql.Data.MySqlClient;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using Boo.Lang.Runtime;
[System.Serializable]
public class NinjaGeneratorController : MonoBehaviour
{
  /// <summary>
  /// Set by getData from DatabaseSettings and reused by deleteInfo, so deleteInfo only has a
  /// connection string once getData has run.
  /// </summary>
  public object connectionString;
  public MySqlCommand mySqlCommand;
  public MySqlConnection connection;
  public MySqlDataReader mySqlDataReader;
  public long id;
  /// <summary>
  /// These five arrays are filled in parallel by getData, one string per row for each column, so
  /// index t in every array refers to the same saved row.
  /// </summary>
  public Array scoreResult;
  public Array timeResult;
  public Array objectXPosResults;
  public Array objectYPosResults;
  public Array objectTypesResults;
  public GameObject pineapple;
  public GameObject apple;
  public GameObject lemon;
  public GameObject bomb;
  /// <summary>
  /// Reused as the launch force for every thrown object; only x and y are rewritten before each
  /// throw, and z stays at whatever value it already holds.
  /// </summary>
  public Vector3 upVector;
  private float myTime;
  private float tempTime;
  private GameObject tempObj;
  /// <summary>
  /// Counts throws and picks the difficulty stage in throwFruit: 0–5, 6–10, 11–15, 16–20, then
  /// everything above 20.
  /// </summary>
  public int counter;
  public int xPos;
  public AudioClip gong;
  /// <summary>
  /// While false, Update leaves the text alone so Start's countdown can use it; once true, Update
  /// overwrites the text with the seconds left.
  /// </summary>
  public bool timer;
  /// <summary>
  /// Game time, in seconds as given by Time.time, at which the round ends; Update subtracts the
  /// current time from it every frame.
  /// </summary>
  public int endTime;
  public int timeLeft;
  public object startTime;
  public AudioClip timeSound;
  /// <summary>
  /// Lets the warning sound play only once, because Update clears it right after the first play at
  /// five seconds or less.
  /// </summary>
  public bool playSound;

  /// <summary>
  /// Creates the result arrays so they exist and are empty before any database read.
  /// </summary>
  public NinjaGeneratorController()
  {
    scoreResult = new Array();
    timeResult = new Array();
    objectXPosResults = new Array();
    objectYPosResults = new Array();
    objectTypesResults = new Array();
  }

  /// <summary>
  /// Strings are returned as they are; any other value is converted through the Boo runtime's
  /// coercion to string, so stored values of any type can be parsed.
  /// </summary>
  private static string AsString(object value)
  {
    if (value is string)
      return (string)value;
    return (string)RuntimeServices.Coerce(value, typeof(string));
  }

  /// <summary>
  /// Endless coroutine: each pass throws one object or a cluster, then waits one or two seconds.
  /// Each branch also increments counter, so the odds shift toward clusters and bombs as the round
  /// goes on.
  /// </summary>
  public virtual IEnumerator throwFruit()
  {
    int randFruit = 0;
    while (true)
    {
      int randSeconds = 0;
      // Integer Random.Range excludes its upper bound, so xPos is -7 to 6; a cluster spawns every
      // object at this same x.
      xPos = UnityEngine.Random.Range(-7, 7);
      // First stage, entered while counter is 0 through 5. Example: at counter 5 this branch runs
      // and leaves counter at 6, so the next pass uses the second stage.
      if (counter <= 5)
      {
        counter++;
        // Yields 1 or 2, which is the delay in seconds before the next throw.
        randSeconds = UnityEngine.Random.Range(1, 3);
        randFruit = 0;
        // Gives 1, 2 or 3, so this stage spawns pineapple, apple or lemon with equal odds.
        // Pineapples spawn at y -12 and everything else at y -10.
        randFruit = UnityEngine.Random.Range(1, 4);
        if (randFruit == 1)
          tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(pineapple, new UnityEngine.Vector3(xPos, -12, 5), UnityEngine.Quaternion.identity);
        else
          if (randFruit == 2)
            tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(apple, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
          else
            if (randFruit == 3)
              tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(lemon, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
            else
              if (randFruit == 4)
                tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(bomb, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
        // Turning off kinematic mode hands the new object to the physics engine, so the force
        // below launches it.
        tempObj.rigidbody.isKinematic = false;
        // Sideways push of -250 to 249 and upward push of 700 to 899, applied once as a force.
        upVector.x = UnityEngine.Random.Range(-250, 250);
        upVector.y = UnityEngine.Random.Range(700, 900);
        tempObj.rigidbody.AddForce(upVector);
        // Pineapples and bombs also get a random spin on each axis; apples and lemons fly without
        // torque.
        if ((randFruit == 1) || (randFruit == 4))
          tempObj.rigidbody.AddTorque(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100));
      }
      else
        if ((counter > 5) && (counter <= 10))
        {
          // Second stage, for counter 6 through 10, has the same timing and launch as the first.
          counter++;
          randSeconds = UnityEngine.Random.Range(1, 3);
          int randFruit2 = 0;
          // Range 1 to 4, so pineapple, apple, lemon and bomb each have a one-in-four chance here.
          randFruit2 = UnityEngine.Random.Range(1, 5);
          if (randFruit2 == 1)
            tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(pineapple, new UnityEngine.Vector3(xPos, -12, 5), UnityEngine.Quaternion.identity);
          else
            if (randFruit2 == 2)
              tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(apple, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
            else
              if (randFruit2 == 3)
                tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(lemon, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
              else
                if (randFruit2 == 4)
                  tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(bomb, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
          tempObj.rigidbody.isKinematic = false;
          upVector.x = UnityEngine.Random.Range(-250, 250);
          upVector.y = UnityEngine.Random.Range(700, 900);
          tempObj.rigidbody.AddForce(upVector);
          if ((randFruit2 == 1) || (randFruit2 == 4))
            tempObj.rigidbody.AddTorque(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100));
        }
        else
          if ((counter > 10) && (counter <= 15))
          {
            // Third stage, for counter 11 through 15, adds clusters: a single object for rolls 1
            // to 4, or a group launched together for rolls 5 to 7.
            counter++;
            randSeconds = UnityEngine.Random.Range(1, 3);
            int randFruit3 = 0;
            // Gives 1 through 7, so a cluster comes three times in seven and each single type once
            // in seven.
            randFruit3 = UnityEngine.Random.Range(1, 8);
            UnityEngine.Debug.Log(randFruit);
            if (randFruit3 == 1)
              tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(pineapple, new UnityEngine.Vector3(xPos, -12, 5), UnityEngine.Quaternion.identity);
            else
              if (randFruit3 == 2)
                tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(apple, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
              else
                if (randFruit3 == 3)
                  tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(lemon, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                else
                  if (randFruit3 == 4)
                    tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(bomb, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                  else
                    if (randFruit3 >= 5)
                    {
                      // A cluster holds 2 or 3 objects, all from pineapple, apple and lemon, so
                      // this stage's clusters contain no bombs.
                      int qtyRand = (UnityEngine.Random.Range(2, 4));
                      UnityEngine.Debug.Log(qtyRand);
                      // Each object in the cluster gets its own random force but no torque, so
                      // items that share a spawn point spread apart.
                      for (int i = 0; i < qtyRand; i++)
                      {
                        int togetherRand = (UnityEngine.Random.Range(1, 4));
                        if (togetherRand == 1)
                          tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(pineapple, new UnityEngine.Vector3(xPos, -12, 5), UnityEngine.Quaternion.identity);
                        else
                          if (togetherRand == 2)
                            tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(apple, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                          else
                            if (togetherRand == 3)
                              tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(lemon, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                        tempObj.rigidbody.isKinematic = false;
                        upVector.x = UnityEngine.Random.Range(-250, 250);
                        upVector.y = UnityEngine.Random.Range(700, 900);
                        tempObj.rigidbody.AddForce(upVector);
                      }
                    }
            // Single throws are launched here, after the type choice; clusters were already
            // launched inside their loop, so they are excluded by this check.
            if (randFruit3 < 5)
            {
              tempObj.rigidbody.isKinematic = false;
              upVector.x = UnityEngine.Random.Range(-250, 250);
              upVector.y = UnityEngine.Random.Range(700, 900);
              tempObj.rigidbody.AddForce(upVector);
              if ((randFruit3 == 1) || (randFruit3 == 4))
                tempObj.rigidbody.AddTorque(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100));
            }
          }
          else
            if ((counter > 15) && (counter <= 20))
            {
              // Fourth stage, for counter 16 through 20, raises the chance of a cluster and lets
              // clusters grow.
              counter++;
              UnityEngine.Debug.Log("****************************** OK ENTERED *************************************");
              randSeconds = UnityEngine.Random.Range(1, 3);
              int randFruit4 = 0;
              // Gives 1 through 9, so rolls 5 to 9 make a cluster, five chances in nine.
              randFruit4 = UnityEngine.Random.Range(1, 10);
              if (randFruit4 == 1)
                tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(pineapple, new UnityEngine.Vector3(xPos, -12, 5), UnityEngine.Quaternion.identity);
              else
                if (randFruit4 == 2)
                  tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(apple, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                else
                  if (randFruit4 == 3)
                    tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(lemon, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                  else
                    if (randFruit4 == 4)
                      tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(bomb, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                    else
                      if (randFruit4 >= 5)
                      {
                        // Cluster size is 2, 3 or 4, still drawn only from the three fruit types.
                        int qtyRand4 = (UnityEngine.Random.Range(2, 5));
                        UnityEngine.Debug.Log(qtyRand4);
                        for (int j = 0; j < qtyRand4; j++)
                        {
                          int togetherRand4 = (UnityEngine.Random.Range(1, 4));
                          if (togetherRand4 == 1)
                            tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(pineapple, new UnityEngine.Vector3(xPos, -12, 5), UnityEngine.Quaternion.identity);
                          else
                            if (togetherRand4 == 2)
                              tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(apple, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                            else
                              if (togetherRand4 == 3)
                                tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(lemon, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                          tempObj.rigidbody.isKinematic = false;
                          upVector.x = UnityEngine.Random.Range(-250, 250);
                          upVector.y = UnityEngine.Random.Range(700, 900);
                          tempObj.rigidbody.AddForce(upVector);
                        }
                      }
              // As in the third stage, only rolls 1 to 4 leave a single object that still needs
              // launching here.
              if (randFruit4 < 5)
              {
                tempObj.rigidbody.isKinematic = false;
                upVector.x = UnityEngine.Random.Range(-250, 250);
                upVector.y = UnityEngine.Random.Range(700, 900);
                tempObj.rigidbody.AddForce(upVector);
                if ((randFruit4 == 1) || (randFruit4 == 4))
                  tempObj.rigidbody.AddTorque(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100));
              }
            }
            else
            {
              // Final stage, for every counter above 21 and with no upper limit, so it repeats for
              // the rest of the round.
              counter++;
              randSeconds = UnityEngine.Random.Range(1, 3);
              int randFruit5 = 0;
              // Gives 1 through 11. Rolls 4, 5 and 6 each spawn a bomb, so three in eleven throws
              // are single bombs, and rolls 7 to 11 make a cluster.
              randFruit5 = UnityEngine.Random.Range(1, 12);
              if (randFruit5 == 1)
                tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(pineapple, new UnityEngine.Vector3(xPos, -12, 5), UnityEngine.Quaternion.identity);
              else
                if (randFruit5 == 2)
                  tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(apple, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                else
                  if (randFruit5 == 3)
                    tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(lemon, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                  else
                    if (((randFruit5 == 4) || (randFruit5 == 5)) || (randFruit5 == 6))
                      tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(bomb, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                    else
                      if (randFruit5 >= 7)
                      {
                        // Cluster size is 2 to 5. Because togetherRand5 ranges 1 to 4, clusters in
                        // this stage can contain bombs.
                        int qtyRand5 = (UnityEngine.Random.Range(2, 6));
                        UnityEngine.Debug.Log(qtyRand5);
                        for (int k = 0; k < qtyRand5; k++)
                        {
                          int togetherRand5 = (UnityEngine.Random.Range(1, 5));
                          if (togetherRand5 == 1)
                            tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(pineapple, new UnityEngine.Vector3(xPos, -12, 5), UnityEngine.Quaternion.identity);
                          else
                            if (togetherRand5 == 2)
                              tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(apple, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                            else
                              if (togetherRand5 == 3)
                                tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(lemon, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                              else
                                if (togetherRand5 == 4)
                                  tempObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(bomb, new UnityEngine.Vector3(xPos, -10, 5), UnityEngine.Quaternion.identity);
                          tempObj.rigidbody.isKinematic = false;
                          upVector.x = UnityEngine.Random.Range(-250, 250);
                          upVector.y = UnityEngine.Random.Range(700, 900);
                          tempObj.rigidbody.AddForce(upVector);
                        }
                      }
              // Single objects from rolls 1 to 6 are launched here; cluster members were launched
              // inside their loop.
              if (randFruit5 < 7)
              {
                tempObj.rigidbody.isKinematic = false;
                upVector.x = UnityEngine.Random.Range(-250, 250);
                upVector.y = UnityEngine.Random.Range(700, 900);
                tempObj.rigidbody.AddForce(upVector);
                // Only rolls 1 and 4 add spin, so bombs from rolls 5 or 6 fly without torque.
                if ((randFruit5 == 1) || (randFruit5 == 4))
                  tempObj.rigidbody.AddTorque(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100));
              }
            }
      // Pauses for the delay chosen in the branch. randSeconds stays 0 only if no branch ran, and
      // every counter value reaches one of the branches.
      yield return new UnityEngine.WaitForSeconds(randSeconds);
    }
  }

  /// <summary>
  /// Coroutine entry point with two paths. A saved game is restored and the timer starts after one
  /// second; a new game runs a four-second 3-2-1-SLICE countdown before the timer starts. Both
  /// paths then run throwFruit.
  /// </summary>
  public virtual IEnumerator Start()
  {
    if (MainMenu2Controller.isLoad)
    {
      // Must run first: it fills the result arrays and stores the connection string that
      // deleteInfo uses later.
      getData();
      string checkObject = default(string);
      int checkX = default(int);
      int checkY = default(int);
      UnityEngine.Debug.Log("Start");
      // Walks the saved rows by index, using objectTypesResults for the count and reading the
      // matching x and y entries from the parallel arrays.
      for (int t = 0; t < objectTypesResults.length; t++)
      {
        UnityEngine.Debug.Log("Testing Here: " + objectTypesResults[t]);
        checkObject = AsString(objectTypesResults[t]);
        // Positions are stored as text and parsed as integers; a value that is not an integer
        // makes Int32.Parse throw here.
        checkX = System.Int32.Parse(AsString(objectXPosResults[t]));
        checkY = System.Int32.Parse(AsString(objectYPosResults[t]));
        // Type codes "1" to "4" map to pineapple, apple, lemon and bomb, and each object is placed
        // at its saved position at depth 5. Restored objects are only instantiated and get no
        // launch force from this code.
        if (checkObject == "1")
          UnityEngine.Object.Instantiate(pineapple, new UnityEngine.Vector3(checkX, checkY, 5), UnityEngine.Quaternion.identity);
        else
          if (checkObject == "2")
            UnityEngine.Object.Instantiate(apple, new UnityEngine.Vector3(checkX, checkY, 5), UnityEngine.Quaternion.identity);
          else
            if (checkObject == "3")
              UnityEngine.Object.Instantiate(lemon, new UnityEngine.Vector3(checkX, checkY, 5), UnityEngine.Quaternion.identity);
            else
              if (checkObject == "4")
                UnityEngine.Object.Instantiate(bomb, new UnityEngine.Vector3(checkX, checkY, 5), UnityEngine.Quaternion.identity);
      }
      // Only the first time value is used, because of the break. Example: at Time.time 2.3 with a
      // saved "40", endTime becomes (int)42.3 = 42.
      IEnumerator timeEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(timeResult);
      while (timeEnumerator.MoveNext())
      {
        object time = timeEnumerator.Current;
        endTime = (int)(UnityEngine.Time.time + System.Int32.Parse(AsString(time)));
        UnityScript.Lang.UnityRuntimeServices.Update(timeEnumerator, time);
        UnityEngine.Debug.Log("Ti: " + System.Int32.Parse(AsString(time)));
        UnityScript.Lang.UnityRuntimeServices.Update(timeEnumerator, time);
        break;
      }
      // Likewise only the first saved score is used; it is written into MouseController's static
      // score.
      IEnumerator scoreEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(scoreResult);
      while (scoreEnumerator.MoveNext())
      {
        object score = scoreEnumerator.Current;
        MouseController.score = System.Int32.Parse(AsString(score));
        UnityScript.Lang.UnityRuntimeServices.Update(scoreEnumerator, score);
        UnityEngine.Debug.Log("Score: " + score);
        UnityScript.Lang.UnityRuntimeServices.Update(scoreEnumerator, score);
        break;
      }
      counter = 0;
      timer = false;
      playSound = true;
      MainMenu2Controller.levelSelected = "Ninja";
      timer = true;
      // The saved rows are deleted one second after loading, so a saved state is restored once and
      // then removed from the table.
      yield return new UnityEngine.WaitForSeconds(1);
      deleteInfo();
    }
    else
    {
      counter = 0;
      timer = false;
      // A fresh round lasts 65 seconds of game time from this moment. The countdown below takes
      // four of them, so about 61 seconds show once the timer appears.
      endTime = (int)(UnityEngine.Time.time + 65);
      playSound = true;
      MainMenu2Controller.levelSelected = "Ninja";
      UnityEngine.Debug.Log(MainMenu2Controller.levelSelected);
      // Start writes the countdown straight to the GUIText; timer stays false until the end so
      // Update does not overwrite it.
      GetComponent<UnityEngine.GUIText>().text = "3";
      yield return new UnityEngine.WaitForSeconds(1);
      GetComponent<UnityEngine.GUIText>().text = "2";
      yield return new UnityEngine.WaitForSeconds(1);
      GetComponent<UnityEngine.GUIText>().text = "1";
      yield return new UnityEngine.WaitForSeconds(1);
      GetComponent<UnityEngine.GUIText>().text = "SLICE!!!";
      GetComponent<UnityEngine.AudioSource>().PlayOneShot(gong);
      yield return new UnityEngine.WaitForSeconds(1);
      GetComponent<UnityEngine.GUIText>().text = " ";
      timer = true;
    }
    // Start waits on throwFruit, which never finishes, so the throwing goes on until the level is
    // unloaded.
    yield return this.StartCoroutine_Auto(throwFruit());
  }

  /// <summary>
  /// Runs every frame and checks for the end of the round before it draws the timer.
  /// </summary>
  public virtual void Update()
  {
    MainMenu2Controller.myTime = timeLeft;
    // The cast to int truncates, so a remaining 4.7 seconds shows as 4.
    timeLeft = (int)(endTime - UnityEngine.Time.time);
    UnityEngine.Debug.Log("Time Left: " + timeLeft);
    // When time is up, the scene at build index 3 is loaded.
    if (timeLeft <= 0)
      UnityEngine.Application.LoadLevel(3);
    if (timer)
    {
      // While the timer is on, the same GUIText used for the countdown is anchored top-right at
      // pixel offset (930, 710) and shows the seconds left.
      GetComponent<UnityEngine.GUIText>().anchor = UnityEngine.TextAnchor.UpperRight;
      GetComponent<UnityEngine.GUIText>().pixelOffset = new UnityEngine.Vector2(930, 710);
      GetComponent<UnityEngine.GUIText>().text = timeLeft + " sec";
      // The warning plays on the first frame with 5 seconds or less left, then playSound blocks
      // any repeat.
      if ((timeLeft <= 5) && playSound)
      {
        PlaySound();
        playSound = false;
      }
    }
  }

  /// <summary>
  /// Plays the time-warning clip on this object's AudioSource through PlayOneShot, so the clip does
  /// not replace any sound already playing.
  /// </summary>
  public virtual void PlaySound()
  {
    GetComponent<UnityEngine.AudioSource>().PlayOneShot(timeSound);
  }

  public virtual void getData()
  {
    // The score, time and position arrays are recreated empty before the query runs.
    scoreResult = new Array();
    timeResult = new Array();
    objectXPosResults = new Array();
    objectYPosResults = new Array();
    try
    {
      connectionString = DatabaseSettings.connectionString;
      connection = new MySqlConnection(AsString(connectionString));
      connection.Open();
      // The username is passed as a bound parameter, so it is sent to the server as a value
      // separate from the SQL text.
      mySqlCommand = new MySqlCommand("SELECT score, time, object_xpos, object_ypos, object_type FROM state WHERE username = @username", connection);
      mySqlCommand.Parameters.AddWithValue("@username", MainMenuController.myUsername);
      mySqlDataReader = mySqlCommand.ExecuteReader();
      // One row produces one entry in each of the five arrays, which keeps them index-aligned for
      // Start.
      while (mySqlDataReader.Read())
      {
        // Every column is stored as a string, so Start's parsing through AsString works the same
        // whatever the column type is.
        scoreResult.Add("" + System.Convert.ToString(mySqlDataReader["score"]));
        timeResult.Add("" + System.Convert.ToString(mySqlDataReader["time"]));
        objectXPosResults.Add("" + System.Convert.ToString(mySqlDataReader["object_xpos"]));
        objectYPosResults.Add("" + System.Convert.ToString(mySqlDataReader["object_ypos"]));
        objectTypesResults.Add("" + System.Convert.ToString(mySqlDataReader["object_type"]));
      }
    }
    catch (System.Exception e)
    {
      // Any failure to connect, query or read is only logged; the arrays keep whatever rows were
      // read before it, possibly none, and Start then restores less or nothing.
      UnityEngine.Debug.Log("Error: " + e);
    }
    finally
    {
      // The finally block closes the connection whether the read succeeded or failed, as long as a
      // connection object was created.
      if (connection != null)
      {
        connection.Close();
        UnityEngine.Debug.Log("Connection Closed");
      }
    }
  }

  /// <summary>
  /// Removes every saved state row for the current username, so the same saved game is not loaded
  /// twice.
  /// </summary>
  public virtual void deleteInfo()
  {
    try
    {
      // Reuses the connectionString field, which getData sets; Start only calls this method after
      // getData.
      connection = new MySqlConnection(AsString(connectionString));
      connection.Open();
      MySqlCommand deleteCommand = null;
      string deleteString = default(string);
      deleteString = "DELETE FROM state WHERE username = @username";
      deleteCommand = new MySqlCommand(deleteString, connection);
      deleteCommand.Parameters.AddWithValue("@username", MainMenuController.myUsername);
      deleteCommand.ExecuteNonQuery();
    }
    catch (System.Exception e)
    {
      // A failed delete is only logged, which leaves the rows in the table.
      UnityEngine.Debug.Log("Error: " + e);
    }
    finally
    {
      if (connection != null)
        connection.Close();
    }
  }

  public virtual void Main()
  {
  }
}
