/*
 * Holds a player's name, score and lives, starting at zero score and three lives.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerC
{
	public String thename;
	public int score;		
	public int lives;
		
	public PlayerC(String _name)
	{
		thename = _name;
		score = 0;			
		lives = 3;
	}
}
