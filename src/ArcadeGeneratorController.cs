/*
 * Runs an arcade round. It either restores a saved round from a MySQL state table, or starts a
 * fresh 185-second round after an on-screen countdown. After that it keeps launching fruit and
 * bombs upward. Start picks the path: on load it calls getData to fill the result arrays, respawns
 * the saved objects, restores end time and score from the first row, then calls deleteInfo;
 * otherwise it runs the countdown. Both paths then run throwFruit, where the counter field raises
 * spawn rate, bomb odds and group sizes as waves pass. Update turns endTime into seconds left,
 * shows it once timer is set, and loads scene 3 when time runs out.
 */
using UnityEngine;
using System;
using MySql.Data.MySqlClient;
using Boo.Lang;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;
using Array = UnityScript.Lang.Array;

[Serializable]
public class ArcadeGeneratorController : MonoBehaviour
{
	/// <summary>
	/// Held as object and cast to string when connecting; getData sets it from DatabaseSettings and
	/// deleteInfo reuses it, so deleteInfo depends on getData having run first.
	/// </summary>
	public object connectionString;
	
	public MySqlCommand mySqlCommand;
	
	public MySqlConnection connection ;
	
	public MySqlDataReader mySqlDataReader ;
	
	public long id ;
	
	/// <summary>
	/// Filled by getData with one string per result row; the five result arrays stay index-aligned
	/// because each row adds one entry to every one of them.
	/// </summary>
	public Array scoreResult;
	
	public Array timeResult;
	
	public Array objectXPosResults;
	
	public Array objectYPosResults;
	
	public Array objectTypesResults;
	
	public GameObject pineapple  ;
	
	public GameObject apple    ;
	
	public GameObject  lemon   ;
	
	public GameObject bomb    ;
	
	/// <summary>
	/// Launch force reused for every spawn; only x and y are overwritten, so z keeps whatever value
	/// it already has.
	/// </summary>
	public Vector3 upVector ;
	
	private float myTime = 0   ;
	
	private float tempTime = 0  ;
	
	/// <summary>
	/// Most recently spawned object, held so physics can be applied right after Instantiate.
	/// </summary>
	private GameObject tempObj = null ;
	
	/// <summary>
	/// Number of waves launched so far; throwFruit uses it to pick a tier: up to 10, 11 to 20, 21
	/// to 30, 31 to 40, then above 40.
	/// </summary>
	public int counter ;
	
	/// <summary>
	/// Spawn column for the current wave; every object in a group wave shares it.
	/// </summary>
	public int xPos ;
	
	public AudioClip gong ;
	
	/// <summary>
	/// When true, Update draws the remaining seconds; timeLeft is computed either way.
	/// </summary>
	public bool timer ;
	
	/// <summary>
	/// Time.time value, in whole seconds, at which the round ends.
	/// </summary>
	public int endTime ;
	
	public int timeLeft ;
	
	public object startTime = null ;
	
	public AudioClip timeSound ;
	
	/// <summary>
	/// Lets the five-second warning play once per round; Start sets it back to true.
	/// </summary>
	public bool playSound ;
	
	public ArcadeGeneratorController()
	{
		scoreResult = new Array();
		timeResult = new Array();
		objectXPosResults = new Array();
		objectYPosResults = new Array();
		objectTypesResults = new Array();
	}
	
	/// <summary>
	/// Coroutine that never exits: each pass spawns one wave, bumps counter, then waits
	/// randSeconds. Integer Random.Range excludes its upper bound, which sets every range below.
	/// </summary>
	public virtual IEnumerator throwFruit()
	{
		int randFruit = default(int);
		while (true)
		{
			int randSeconds = default(int);
			// Gives -7 to 6.
			xPos = UnityEngine.Random.Range(- 7, 7);
			if (counter <= 10)
			{
				counter++;
				// 1 to 3 seconds between waves in this tier.
				randSeconds = UnityEngine.Random.Range(1, 4);
				randFruit = default(int);
				// Yields 1 to 3, so this tier picks among pineapple, apple and lemon.
				randFruit = UnityEngine.Random.Range(1, 4);
				if (randFruit == 1)
				{
					// Pineapples start lower, at y -12; the other objects start at y -10, all at z
					// 5.
					tempObj = UnityEngine.Object.Instantiate(pineapple, new Vector3(xPos, - 12, 5), Quaternion.identity) as GameObject;
				}
				else
				{
					if (randFruit == 2)
					{
						tempObj = UnityEngine.Object.Instantiate(apple, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
					}
					else
					{
						if (randFruit == 3)
						{
							tempObj = UnityEngine.Object.Instantiate(lemon, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
						}
						else
						{
							if (randFruit == 4)
							{
								tempObj = UnityEngine.Object.Instantiate(bomb, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
							}
						}
					}
				}
				// Physics is switched on before the push; the upward force is 700 to 899 and the
				// sideways force -250 to 249.
				tempObj.rigidbody.isKinematic = false;
				upVector.x = UnityEngine.Random.Range(- 250, 250);
				upVector.y = UnityEngine.Random.Range(700, 900);
				tempObj.rigidbody.AddForce(upVector);
				// Only single pineapples and bombs get a random spin.
				if (randFruit == 1 || randFruit == 4)
				{
					tempObj.rigidbody.AddTorque(UnityEngine.Random.Range(- 100, 100), UnityEngine.Random.Range(- 100, 100), UnityEngine.Random.Range(- 100, 100));
				}
			}
			else
			{
				if (counter > 10 && counter <= 20)
				{
					counter++;
					randSeconds = UnityEngine.Random.Range(1, 4);
					int randFruit2 = default(int);
					// 1 to 4, so bombs can appear from the 12th wave on.
					randFruit2 = UnityEngine.Random.Range(1, 5);
					if (randFruit2 == 1)
					{
						tempObj = UnityEngine.Object.Instantiate(pineapple, new Vector3(xPos, - 12, 5), Quaternion.identity) as GameObject;
					}
					else
					{
						if (randFruit2 == 2)
						{
							tempObj = UnityEngine.Object.Instantiate(apple, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
						}
						else
						{
							if (randFruit2 == 3)
							{
								tempObj = UnityEngine.Object.Instantiate(lemon, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
							}
							else
							{
								if (randFruit2 == 4)
								{
									tempObj = UnityEngine.Object.Instantiate(bomb, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
								}
							}
						}
					}
					tempObj.rigidbody.isKinematic = false;
					upVector.x = UnityEngine.Random.Range(- 250, 250);
					upVector.y = UnityEngine.Random.Range(700, 900);
					tempObj.rigidbody.AddForce(upVector);
					if (randFruit2 == 1 || randFruit2 == 4)
					{
						tempObj.rigidbody.AddTorque(UnityEngine.Random.Range(- 100, 100), UnityEngine.Random.Range(- 100, 100), UnityEngine.Random.Range(- 100, 100));
					}
				}
				else
				{
					if (counter > 20 && counter <= 30)
					{
						counter++;
						// Waves now come every 1 or 2 seconds.
						randSeconds = UnityEngine.Random.Range(1, 3);
						int randFruit3 = default(int);
						// 1 to 7: values 1 to 4 spawn one object, while 5 to 7, three chances in
						// seven, spawn a group.
						randFruit3 = UnityEngine.Random.Range(1, 8);
						Debug.Log(randFruit);
						if (randFruit3 == 1)
						{
							tempObj = UnityEngine.Object.Instantiate(pineapple, new Vector3(xPos, - 12, 5), Quaternion.identity) as GameObject;
						}
						else
						{
							if (randFruit3 == 2)
							{
								tempObj = UnityEngine.Object.Instantiate(apple, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
							}
							else
							{
								if (randFruit3 == 3)
								{
									tempObj = UnityEngine.Object.Instantiate(lemon, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
								}
								else
								{
									if (randFruit3 == 4)
									{
										tempObj = UnityEngine.Object.Instantiate(bomb, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
									}
									else
									{
										if (randFruit3 >= 5)
										{
											// Group of 2 or 3 objects drawn from the three fruits;
											// each gets its own force but no spin.
											int qtyRand = UnityEngine.Random.Range(2, 4);
											Debug.Log(qtyRand);
											for (int i = 0; i < qtyRand; i++)
											{
												int togetherRand = UnityEngine.Random.Range(1, 4);
												if (togetherRand == 1)
												{
													tempObj = UnityEngine.Object.Instantiate(pineapple, new Vector3(xPos, - 12, 5), Quaternion.identity) as GameObject;
												}
												else
												{
													if (togetherRand == 2)
													{
														tempObj = UnityEngine.Object.Instantiate(apple, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
													}
													else
													{
														if (togetherRand == 3)
														{
															tempObj = UnityEngine.Object.Instantiate(lemon, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
														}
													}
												}
												tempObj.rigidbody.isKinematic = false;
												upVector.x = UnityEngine.Random.Range(- 250, 250);
												upVector.y = UnityEngine.Random.Range(700, 900);
												tempObj.rigidbody.AddForce(upVector);
											}
										}
									}
								}
							}
						}
						// Group members were already launched inside the loop, so only a single
						// spawn is launched here.
						if (randFruit3 < 5)
						{
							tempObj.rigidbody.isKinematic = false;
							upVector.x = UnityEngine.Random.Range(- 250, 250);
							upVector.y = UnityEngine.Random.Range(700, 900);
							tempObj.rigidbody.AddForce(upVector);
							if (randFruit3 == 1 || randFruit3 == 4)
							{
								tempObj.rigidbody.AddTorque(UnityEngine.Random.Range(- 100, 100), UnityEngine.Random.Range(- 100, 100), UnityEngine.Random.Range(- 100, 100));
							}
						}
					}
					else
					{
						if (counter > 30 && counter <= 40)
						{
							counter++;
							Debug.Log("****************************** OK ENTERED *************************************");
							randSeconds = UnityEngine.Random.Range(1, 3);
							int randFruit4 = default(int);
							// 1 to 9, so five chances in nine of a group of 2 to 4 fruits.
							randFruit4 = UnityEngine.Random.Range(1, 10);
							if (randFruit4 == 1)
							{
								tempObj = UnityEngine.Object.Instantiate(pineapple, new Vector3(xPos, - 12, 5), Quaternion.identity) as GameObject;
							}
							else
							{
								if (randFruit4 == 2)
								{
									tempObj = UnityEngine.Object.Instantiate(apple, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
								}
								else
								{
									if (randFruit4 == 3)
									{
										tempObj = UnityEngine.Object.Instantiate(lemon, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
									}
									else
									{
										if (randFruit4 == 4)
										{
											tempObj = UnityEngine.Object.Instantiate(bomb, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
										}
										else
										{
											if (randFruit4 >= 5)
											{
												int qtyRand4 = UnityEngine.Random.Range(2, 5);
												Debug.Log(qtyRand4);
												for (int i = 0; i < qtyRand4; i++)
												{
													int togetherRand4 = UnityEngine.Random.Range(1, 4);
													if (togetherRand4 == 1)
													{
														tempObj = UnityEngine.Object.Instantiate(pineapple, new Vector3(xPos, - 12, 5), Quaternion.identity) as GameObject;
													}
													else
													{
														if (togetherRand4 == 2)
														{
															tempObj = UnityEngine.Object.Instantiate(apple, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
														}
														else
														{
															if (togetherRand4 == 3)
															{
																tempObj = UnityEngine.Object.Instantiate(lemon, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
															}
														}
													}
													tempObj.rigidbody.isKinematic = false;
													upVector.x = UnityEngine.Random.Range(- 250, 250);
													upVector.y = UnityEngine.Random.Range(700, 900);
													tempObj.rigidbody.AddForce(upVector);
												}
											}
										}
									}
								}
							}
							if (randFruit4 < 5)
							{
								tempObj.rigidbody.isKinematic = false;
								upVector.x = UnityEngine.Random.Range(- 250, 250);
								upVector.y = UnityEngine.Random.Range(700, 900);
								tempObj.rigidbody.AddForce(upVector);
								if (randFruit4 == 1 || randFruit4 == 4)
								{
									tempObj.rigidbody.AddTorque(UnityEngine.Random.Range(- 100, 100), UnityEngine.Random.Range(- 100, 100), UnityEngine.Random.Range(- 100, 100));
								}
							}
						}
						else
						{
							// Every wave after the 41st lands here.
							counter++;
							randSeconds = UnityEngine.Random.Range(1, 3);
							int randFruit5 = default(int);
							// 1 to 11: values 4, 5 and 6 spawn a bomb, 7 to 11 a group.
							randFruit5 = UnityEngine.Random.Range(1, 12);
							if (randFruit5 == 1)
							{
								tempObj = UnityEngine.Object.Instantiate(pineapple, new Vector3(xPos, - 12, 5), Quaternion.identity) as GameObject;
							}
							else
							{
								if (randFruit5 == 2)
								{
									tempObj = UnityEngine.Object.Instantiate(apple, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
								}
								else
								{
									if (randFruit5 == 3)
									{
										tempObj = UnityEngine.Object.Instantiate(lemon, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
									}
									else
									{
										if (randFruit5 == 4 || randFruit5 == 5 || randFruit5 == 6)
										{
											tempObj = UnityEngine.Object.Instantiate(bomb, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
										}
										else
										{
											if (randFruit5 >= 7)
											{
												// Group of 2 to 5, which can now include bombs
												// because togetherRand5 ranges 1 to 4.
												int qtyRand5 = UnityEngine.Random.Range(2, 6);
												Debug.Log(qtyRand5);
												for (int i = 0; i < qtyRand5; i++)
												{
													int togetherRand5 = UnityEngine.Random.Range(1, 5);
													if (togetherRand5 == 1)
													{
														tempObj = UnityEngine.Object.Instantiate(pineapple, new Vector3(xPos, - 12, 5), Quaternion.identity) as GameObject;
													}
													else
													{
														if (togetherRand5 == 2)
														{
															tempObj = UnityEngine.Object.Instantiate(apple, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
														}
														else
														{
															if (togetherRand5 == 3)
															{
																tempObj = UnityEngine.Object.Instantiate(lemon, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
															}
															else
															{
																if (togetherRand5 == 4)
																{
																	tempObj = UnityEngine.Object.Instantiate(bomb, new Vector3(xPos, - 10, 5), Quaternion.identity) as GameObject;
																}
															}
														}
													}
													tempObj.rigidbody.isKinematic = false;
													upVector.x = UnityEngine.Random.Range(- 250, 250);
													upVector.y = UnityEngine.Random.Range(700, 900);
													tempObj.rigidbody.AddForce(upVector);
												}
											}
										}
									}
								}
							}
							// Single spawns only; spin is added for values 1 and 4.
							if (randFruit5 < 7)
							{
								tempObj.rigidbody.isKinematic = false;
								upVector.x = UnityEngine.Random.Range(- 250, 250);
								upVector.y = UnityEngine.Random.Range(700, 900);
								tempObj.rigidbody.AddForce(upVector);
								if (randFruit5 == 1 || randFruit5 == 4)
								{
									tempObj.rigidbody.AddTorque(UnityEngine.Random.Range(- 100, 100), UnityEngine.Random.Range(- 100, 100), UnityEngine.Random.Range(- 100, 100));
								}
							}
						}
					}
				}
			}
			// randSeconds is set in every tier, so the wait is a whole number of seconds.
			yield return new WaitForSeconds(randSeconds);
		}
	}
	
	/// <summary>
	/// Unity runs this as a coroutine; its last step starts throwFruit and waits on it, so it keeps
	/// running as long as spawning goes on.
	/// </summary>
	public virtual IEnumerator Start()
	{
		if (MainMenu2Controller.isLoad == true)
		{
			getData();
			string checkObject = null;
			int checkX = default(int);
			int checkY = default(int);
			Debug.Log("Start");
			// Loop length comes from the type array, and the same t indexes the X and Y arrays,
			// relying on getData's row alignment; X and Y are parsed as integers, so a non-integer
			// string throws here.
			for (int t = 0; t < objectTypesResults.length; t++)
			{
				Debug.Log("Testing Here: " + objectTypesResults[t]);
				checkObject = (string)objectTypesResults[t];
				checkX = int.Parse((string)objectXPosResults[t]);
				checkY = int.Parse((string)objectYPosResults[t]);
				// Type codes "1" to "4" map to pineapple, apple, lemon and bomb; any other code
				// spawns nothing, and restored objects get no force or spin here.
				if (checkObject == "1")
				{
					UnityEngine.Object.Instantiate(pineapple, new Vector3(checkX, checkY, 5), Quaternion.identity);
				}
				else
				{
					if (checkObject == "2")
					{
						UnityEngine.Object.Instantiate(apple, new Vector3(checkX, checkY, 5), Quaternion.identity);
					}
					else
					{
						if (checkObject == "3")
						{
							UnityEngine.Object.Instantiate(lemon, new Vector3(checkX, checkY, 5), Quaternion.identity);
						}
						else
						{
							if (checkObject == "4")
							{
								UnityEngine.Object.Instantiate(bomb, new Vector3(checkX, checkY, 5), Quaternion.identity);
							}
						}
					}
				}
			}
			// Only the first row's time and score are used, because each loop breaks after one
			// item. Example: Time.time 12 and saved time "90" give endTime 102.
			foreach (object time in timeResult)
			{
				endTime = (int)(Time.time + int.Parse((string)time));
				Debug.Log("Ti: " + int.Parse((string)time));
				break;
			}
			foreach (object score in scoreResult)
			{
				MouseController.score = int.Parse((string)score);
				Debug.Log("Score: " + score);
				break;
			}
			// No countdown on resume, so the clock shows at once.
			counter = 0;
			timer = false;
			playSound = true;
			MainMenu2Controller.levelSelected = "Arcade";
			timer = true;
			// Saved rows are deleted one second after restoring, so a saved round is restored only
			// once.
			yield return new WaitForSeconds(1);
			deleteInfo();
		}
		else
		{
			counter = 0;
			timer = false;
			// Example: starting at Time.time 2 gives endTime 187; four one-second steps pass
			// before timer is set, so the first value shown is about 181.
			endTime = (int)(Time.time + 185);
			playSound = true;
			MainMenu2Controller.levelSelected = "Arcade";
			Debug.Log(MainMenu2Controller.levelSelected);
			guiText.text = "3";
			yield return new WaitForSeconds(1);
			guiText.text = "2";
			yield return new WaitForSeconds(1);
			guiText.text = "1";
			yield return new WaitForSeconds(1);
			guiText.text = "SLICE!!!";
			// PlayOneShot on the attached AudioSource, so later clips can overlap it.
			audio.PlayOneShot(gong);
			yield return new WaitForSeconds(1);
			guiText.text = " ";
			timer = true;
		}
		yield return StartCoroutine(throwFruit());
	}
	
	public virtual void Update()
	{
		// Copied before timeLeft is recomputed, so the shared value lags one frame behind.
		MainMenu2Controller.myTime = timeLeft;
		// The cast truncates toward zero: endTime 187 at Time.time 183.6 gives 3.
		timeLeft = (int)(endTime - Time.time);
		Debug.Log("Time Left: " + timeLeft);
		if (timeLeft <= 0)
		{
			// Runs on every frame where timeLeft is zero or below, whether or not the timer is
			// shown yet.
			Application.LoadLevel(3);
		}
		if (timer)
		{
			guiText.anchor = TextAnchor.UpperRight;
			guiText.pixelOffset = new Vector2(930, 710);
			guiText.text = timeLeft + " sec";
			// The warning clip plays on the first frame with five or fewer seconds left, then
			// playSound blocks repeats.
			if (timeLeft <= 5 && playSound)
			{
				PlaySound();
				playSound = false;
			}
		}
	}
	
	public virtual void PlaySound()
	{
		audio.PlayOneShot(timeSound);
	}
	
	/// <summary>
	/// Reads every saved row for the current user into the result arrays, logging any database
	/// error instead of throwing.
	/// </summary>
	public virtual void getData()
	{
		scoreResult = new Array();
		timeResult = new Array();
		objectXPosResults = new Array();
		objectYPosResults = new Array();
		try
		{
			connectionString = DatabaseSettings.connectionString;
			connection = new MySqlConnection((string)connectionString);
			connection.Open();
			mySqlCommand = new MySqlCommand("SELECT score, time, object_xpos, object_ypos, object_type FROM state WHERE username = @username", connection);
			// The username is bound as a parameter rather than built into the SQL text.
			mySqlCommand.Parameters.AddWithValue("@username", MainMenuController.myUsername);
			mySqlDataReader = mySqlCommand.ExecuteReader();
			while (mySqlDataReader.Read())
			{
				// Each column is stored in string form; Start parses the numbers back with
				// int.Parse.
				scoreResult.Add(mySqlDataReader["score"].ToString());
				timeResult.Add(mySqlDataReader["time"].ToString());
				objectXPosResults.Add(mySqlDataReader["object_xpos"].ToString());
				objectYPosResults.Add(mySqlDataReader["object_ypos"].ToString());
				objectTypesResults.Add(mySqlDataReader["object_type"].ToString());
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error: " + e);
		}
		finally
		{
			// The close step runs whether the query succeeded or failed.
			if (connection != null)
			{
				connection.Close();
				Debug.Log("Connection Closed");
			}
		}
	}
	
	/// <summary>
	/// Removes every saved state row for the current user, so a restored round cannot load again;
	/// it needs connectionString from an earlier getData call and logs errors instead of throwing.
	/// </summary>
	public virtual void deleteInfo()
	{
		try
		{
			connection = new MySqlConnection((string)connectionString);
			connection.Open();
			string deleteString = null;
			deleteString = "DELETE FROM state WHERE username = @username";
			MySqlCommand deleteCommand;
			deleteCommand = new MySqlCommand(deleteString, connection);
			deleteCommand.Parameters.AddWithValue("@username", MainMenuController.myUsername);
			deleteCommand.ExecuteNonQuery();
		}
		catch (Exception e)
		{
			Debug.Log("Error: " + e);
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
