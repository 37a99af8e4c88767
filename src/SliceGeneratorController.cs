/*
 * Launches fruit prefabs upward from below the screen on a timed loop and runs a round countdown
 * that ends by loading another scene. Start takes one of two paths: when the menu's static load
 * flag is set, it rebuilds a saved round from MySQL rows keyed by the current username (fruit
 * types and positions, remaining time, score) and then deletes those rows; otherwise it shows a
 * 3-2-1 intro. Both paths then hand off to throwFruit. Update turns the shared endTime deadline
 * into whole seconds left each frame, drawing it while timer is true and playing a one-time
 * warning sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MySql.Data;
using MySql.Data.MySqlClient;

[Serializable]
public class SliceGeneratorController: MonoBehaviour {
	/// <summary>
	/// Filled by getData and reused by deleteInfo, so deleteInfo needs getData to have run first in
	/// the same session.
	/// </summary>
	public object connectionString;
	public MySqlCommand mySqlCommand;
	public MySqlConnection connection;
	public MySqlDataReader mySqlDataReader;

	public long id;
	/// <summary>
	/// Parallel lists of strings, one entry per row read by getData; index t in each list refers to
	/// the same row.
	/// </summary>
	public UnityScript.Lang.Array scoreResult;
	public UnityScript.Lang.Array timeResult;
	public UnityScript.Lang.Array objectXPosResults;
	public UnityScript.Lang.Array objectYPosResults;
	public UnityScript.Lang.Array objectTypesResults;

	public int count;
	public GameObject pineapple;
	public GameObject apple;
	public GameObject lemon;
	public Vector3 upVector;
	float myTime;
	float tempTime;
	GameObject tempObj;
	/// <summary>
	/// Number of spawn cycles so far; it selects the difficulty phase in throwFruit and is reset to
	/// 0 in Start.
	/// </summary>
	public int counter;
	/// <summary>
	/// One random x per spawn cycle, shared by every fruit in a burst so they rise from the same
	/// spot.
	/// </summary>
	public int xPos;
	public AudioClip gong;

	public bool timer;
	/// <summary>
	/// Absolute deadline in Time.time seconds; Update derives timeLeft from it.
	/// </summary>
	public int endTime;
	public int timeLeft;
	public object startTime;
	public AudioClip timeSound;
	/// <summary>
	/// One-shot guard so the five-second warning plays once per round.
	/// </summary>
	public bool playSound;

	public SliceGeneratorController()
	{
		scoreResult = new UnityScript.Lang.Array();
		timeResult = new UnityScript.Lang.Array();
		objectXPosResults = new UnityScript.Lang.Array();
		objectYPosResults = new UnityScript.Lang.Array();
		objectTypesResults = new UnityScript.Lang.Array();
	}

	/// <summary>
	/// Endless spawn loop with three phases chosen by counter. Cycles 0 to 5 and cycles 6 to 10
	/// behave the same: one random fruit, then a wait of 1 to 3 seconds, since Unity's integer
	/// Range excludes its maximum. From cycle 11 on, the wait drops to 1 to 2 seconds and a roll of
	/// 1 to 11 makes bursts likely: 8 of 11 values (4 to 11) launch several fruits at once.
	/// </summary>
	public virtual IEnumerator throwFruit()
	{
		while (true)
		{
			int randSeconds = default(int);
			xPos = UnityEngine.Random.Range(-7, 7);
			if (this.counter <= 5)
			{
				counter++;
				randSeconds = UnityEngine.Random.Range(1, 4);
				int randFruit = default(int);
				randFruit = UnityEngine.Random.Range(1, 4);
				if (randFruit == 1)
				{
					// Pineapples spawn two units lower (y -12) than apples and lemons (y -10).
					tempObj = (GameObject)UnityEngine.Object.Instantiate(this.pineapple, new Vector3(xPos, -12, 5), Quaternion.identity);
				}
				else
				{
					if (randFruit == 2)
					{
						tempObj = (GameObject)UnityEngine.Object.Instantiate(this.apple, new Vector3(xPos, -10, 5), Quaternion.identity);
					}
					else
					{
						if (randFruit == 3)
						{
							tempObj = (GameObject)UnityEngine.Object.Instantiate(this.lemon, new Vector3(xPos, -10, 5), Quaternion.identity);
						}
					}
				}
				// Physics is enabled before the force is applied so the impulse takes effect. The
				// force is x in -250..249 and y in 700..899.
				tempObj.rigidbody.isKinematic = false;
				upVector.x = UnityEngine.Random.Range(-250, 250);
				upVector.y = UnityEngine.Random.Range(700, 900);
				tempObj.rigidbody.AddForce(upVector);
				// Only a pineapple (roll 1) also gets a random spin.
				if (randFruit == 1 || randFruit == 4)
				{
					tempObj.rigidbody.AddTorque(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100));
				}
			}
			else
			{
				if (this.counter > 5 && this.counter <= 10)
				{
					counter++;
					randSeconds = UnityEngine.Random.Range(1, 4);
					int randFruit2 = default(int);
					randFruit2 = UnityEngine.Random.Range(1, 4);
					if (randFruit2 == 1)
					{
						tempObj = (GameObject)UnityEngine.Object.Instantiate(this.pineapple, new Vector3(xPos, -12, 5), Quaternion.identity);
					}
					else
					{
						if (randFruit2 == 2)
						{
							tempObj = (GameObject)UnityEngine.Object.Instantiate(this.apple, new Vector3(xPos, -10, 5), Quaternion.identity);
						}
						else
						{
							if (randFruit2 == 3)
							{
								tempObj = (GameObject)UnityEngine.Object.Instantiate(this.lemon, new Vector3(xPos, -10, 5), Quaternion.identity);
							}
						}
					}
					tempObj.rigidbody.isKinematic = false;
					upVector.x = UnityEngine.Random.Range(-250, 250);
					upVector.y = UnityEngine.Random.Range(700, 900);
					tempObj.rigidbody.AddForce(upVector);
					if (randFruit2 == 1 || randFruit2 == 4)
					{
						tempObj.rigidbody.AddTorque(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100));
					}
				}
				else
				{
					counter++;
					randSeconds = UnityEngine.Random.Range(1, 3);
					int randFruit3 = default(int);
					randFruit3 = UnityEngine.Random.Range(1, 12);
					if (randFruit3 == 1)
					{
						tempObj = (GameObject)UnityEngine.Object.Instantiate(this.pineapple, new Vector3(xPos, -12, 5), Quaternion.identity);
					}
					else
					{
						if (randFruit3 == 2)
						{
							tempObj = (GameObject)UnityEngine.Object.Instantiate(this.apple, new Vector3(xPos, -10, 5), Quaternion.identity);
						}
						else
						{
							if (randFruit3 == 3)
							{
								tempObj = (GameObject)UnityEngine.Object.Instantiate(this.lemon, new Vector3(xPos, -10, 5), Quaternion.identity);
							}
							else
							{
								// Burst trace: a roll of 7 with qtyRand 3 spawns three random
								// fruits at the same xPos, each with its own upward force and no
								// spin.
								if (randFruit3 >= 4)
								{
									int qtyRand = default(int);
									qtyRand = UnityEngine.Random.Range(2, 6);
									UnityEngine.Debug.Log(qtyRand);
									{
										int i = 0;
										for (; i < qtyRand; i++)
										{
											int togetherRand = default(int);
											togetherRand = UnityEngine.Random.Range(1, 4);
											if (togetherRand == 1)
											{
												tempObj = (GameObject)UnityEngine.Object.Instantiate(this.pineapple, new Vector3(xPos, -12, 5), Quaternion.identity);
											}
											else
											{
												if (togetherRand == 2)
												{
													tempObj = (GameObject)UnityEngine.Object.Instantiate(this.apple, new Vector3(xPos, -10, 5), Quaternion.identity);
												}
												else
												{
													if (togetherRand == 3)
													{
														tempObj = (GameObject)UnityEngine.Object.Instantiate(this.lemon, new Vector3(xPos, -10, 5), Quaternion.identity);
													}
												}
											}
											tempObj.rigidbody.isKinematic = false;
											upVector.x = UnityEngine.Random.Range(-250, 250);
											upVector.y = UnityEngine.Random.Range(700, 900);
											tempObj.rigidbody.AddForce(upVector);
										}
									}
								}
							}
						}
					}
					// Burst fruit were already launched inside the loop, so only a single fruit is
					// launched here.
					if (randFruit3 < 4)
					{
						tempObj.rigidbody.isKinematic = false;
						upVector.x = UnityEngine.Random.Range(-250, 250);
						upVector.y = UnityEngine.Random.Range(700, 900);
						tempObj.rigidbody.AddForce(upVector);
						if (randFruit3 == 1 || randFruit3 == 4)
						{
							tempObj.rigidbody.AddTorque(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100));
						}
					}
				}
			}
			// The wait uses the delay chosen by the phase above before the next cycle.
			yield return new UnityEngine.WaitForSeconds(randSeconds);
		}
	}

	/// <summary>
	/// Runs as a coroutine; the restore path waits one second before deleting the saved rows, and
	/// the fresh path steps through a four-second intro.
	/// </summary>
	public virtual IEnumerator Start()
	{
		if (MainMenu2Controller.isLoad)
		{
			// If the query fails, the lists stay as they were, and an empty list makes the restore
			// loop below do nothing.
			getData();
			UnityEngine.Debug.Log("Load is true");
			string checkObject = null;
			int checkX = default(int);
			int checkY = default(int);
			UnityEngine.Debug.Log("Start");
			{
				int t = 0;
				// Type codes "1", "2" and "3" map to pineapple, apple and lemon; any other code
				// spawns nothing. Restored fruit keep their saved x and y and get no force or
				// physics change here. Int32.Parse throws if a position is not an integer string.
				for (; t < objectTypesResults.length; t++)
				{
					UnityEngine.Debug.Log("Testing Here: " + objectTypesResults[t]);
					checkObject = System.Convert.ToString(objectTypesResults[t]);
					checkX = System.Int32.Parse(System.Convert.ToString(objectXPosResults[t]));
					checkY = System.Int32.Parse(System.Convert.ToString(objectYPosResults[t]));
					if (checkObject == "1")
					{
						UnityEngine.Object.Instantiate(this.pineapple, new Vector3(checkX, checkY, 5), Quaternion.identity);
					}
					else
					{
						if (checkObject == "2")
						{
							UnityEngine.Object.Instantiate(this.apple, new Vector3(checkX, checkY, 5), Quaternion.identity);
						}
						else
						{
							if (checkObject == "3")
							{
								UnityEngine.Object.Instantiate(this.lemon, new Vector3(checkX, checkY, 5), Quaternion.identity);
							}
						}
					}
				}
			}
			{
				// Only the first saved time is used, because of the break. Example: Time.time 12.4
				// and a saved "30" give endTime (int)42.4 = 42.
				System.Collections.IEnumerator timeEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(timeResult);
				while (timeEnumerator.MoveNext())
				{
					object time = timeEnumerator.Current;
					{
						endTime = (int)(UnityEngine.Time.time + System.Int32.Parse(System.Convert.ToString(time)));
						UnityScript.Lang.UnityRuntimeServices.Update(timeEnumerator, time);
						UnityEngine.Debug.Log("Ti: " + System.Int32.Parse(System.Convert.ToString(time)));
						UnityScript.Lang.UnityRuntimeServices.Update(timeEnumerator, time);
						break;
					}
				}
			}
			UnityEngine.Debug.Log("The time is: " + endTime);
			{
				// Only the first row's score is restored, into the static MouseController.score.
				System.Collections.IEnumerator scoreEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(scoreResult);
				while (scoreEnumerator.MoveNext())
				{
					object score = scoreEnumerator.Current;
					MouseController.score = System.Int32.Parse(System.Convert.ToString(score));
					UnityScript.Lang.UnityRuntimeServices.Update(scoreEnumerator, score);
					UnityEngine.Debug.Log("Score: " + MouseController.score);
					break;
				}
			}
			UnityEngine.Debug.Log("The score is: " + MouseController.score);
			counter = 0;
			playSound = true;
			MainMenu2Controller.levelSelected = "Slice";
			UnityEngine.Debug.Log("Level Selected is: " + MainMenu2Controller.levelSelected);
			timer = true;
			yield return new UnityEngine.WaitForSeconds(1);
			// Deleting the saved rows after the restore means a later load finds nothing for this
			// user.
			deleteInfo();
		}
		else
		{
			counter = 0;
			timer = false;
			// The 65-second deadline includes the four seconds of intro, so about 61 seconds
			// remain once fruit start. timer stays false until then, so the countdown is not drawn
			// during the intro.
			endTime = (int)(UnityEngine.Time.time + 65);
			playSound = true;
			MainMenu2Controller.levelSelected = "Slice";
			this.guiText.text = "3";
			yield return new UnityEngine.WaitForSeconds(1);
			this.guiText.text = "2";
			yield return new UnityEngine.WaitForSeconds(1);
			this.guiText.text = "1";
			yield return new UnityEngine.WaitForSeconds(1);
			this.guiText.text = "SLICE!!!";
			this.audio.PlayOneShot(this.gong);
			yield return new UnityEngine.WaitForSeconds(1);
			this.guiText.text = " ";
			timer = true;
		}
		// Yielding a started coroutine waits for it, and throwFruit never ends, so Start never
		// completes.
		yield return base.StartCoroutine_Auto(throwFruit());
	}

	public virtual void Update()
	{
		// This copies the previous frame's value before it is recomputed, so the shared myTime
		// lags one frame behind.
		MainMenu2Controller.myTime = timeLeft;
		// The int cast truncates: endTime 42 at Time.time 37.3 gives 4.
		timeLeft = (int)(endTime - UnityEngine.Time.time);

		if (timeLeft <= 0)
		{
			// This runs every frame while time is up, until the scene actually changes.
			UnityEngine.Application.LoadLevel(3);
		}
		if (timer)
		{
			this.guiText.anchor = TextAnchor.UpperRight;
			this.guiText.pixelOffset = new Vector2(930, 710);
			this.guiText.text = (System.Convert.ToString(timeLeft) + " sec");
			// Fires on the first frame timeLeft reaches 5 or less; clearing playSound stops it
			// from repeating.
			if (timeLeft <= 5 && playSound)
			{
				PlaySound();
				playSound = false;
			}
		}
	}

	public virtual void PlaySound()
	{
		this.audio.PlayOneShot(timeSound);
	}

	/// <summary>
	/// Reads every state row for the current username through a parameterized query and appends
	/// each column as a string to its parallel list. All four lists but objectTypesResults are
	/// recreated first. Exceptions are logged and swallowed, so the lists may be only partly
	/// filled. The finally block closes the connection whether or not the read succeeded.
	/// </summary>
	public virtual void getData()
	{
		scoreResult = new UnityScript.Lang.Array();
		timeResult = new UnityScript.Lang.Array();
		objectXPosResults = new UnityScript.Lang.Array();
		objectYPosResults = new UnityScript.Lang.Array();
		try
		{
			// Cached in the field so deleteInfo can open its own connection later.
			connectionString = DatabaseSettings.connectionString;
			connection = new MySqlConnection((string)connectionString);
			connection.Open();
			mySqlCommand = new MySqlCommand("SELECT score, time, object_xpos, object_ypos, object_type FROM state WHERE username = @username", connection);
			mySqlCommand.Parameters.AddWithValue("@username", MainMenuController.myUsername);
			mySqlDataReader = mySqlCommand.ExecuteReader();
			while (mySqlDataReader.Read())
			{
				scoreResult.Add(mySqlDataReader["score"].ToString());
				timeResult.Add(mySqlDataReader["time"].ToString());
				objectXPosResults.Add(mySqlDataReader["object_xpos"].ToString());
				objectYPosResults.Add(mySqlDataReader["object_ypos"].ToString());
				objectTypesResults.Add(mySqlDataReader["object_type"].ToString());
			}
		}
		catch (System.Exception e)
		{
			UnityEngine.Debug.Log("Error: " + e);
		}
		finally
		{
			if (connection != null)
			{
				connection.Close();
				UnityEngine.Debug.Log("Connection Closed");
			}
		}
	}

	/// <summary>
	/// Removes all saved state rows for the current username, using the connection string cached by
	/// getData. Errors are logged only, and the connection is closed in finally.
	/// </summary>
	public virtual void deleteInfo()
	{
		try
		{
			connection = new MySqlConnection(System.Convert.ToString(connectionString));
			connection.Open();
			MySqlCommand deleteCommand = null;
			string deleteString = null;
			deleteString = "DELETE FROM state WHERE username = @username";
			deleteCommand = new MySqlCommand(deleteString, connection);
			deleteCommand.Parameters.AddWithValue("@username", MainMenuController.myUsername);
			deleteCommand.ExecuteNonQuery();
		}
		catch (System.Exception e)
		{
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
