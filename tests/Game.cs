using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through its host with the commands a person types, against the real database.
/// </summary>
sealed class Game
{
	static readonly string Connection = DatabaseSettings.connectionString;
	readonly Host host;

	public Game()
	{
		Console.SetError(TextWriter.Null);
		host = new Host();
	}

	public static Game SignedIn(string name = "ann")
	{
		Game game = new Game();
		game.Do("type " + name, "click Play Game");
		return game;
	}

	public bool ended => host.ended;

	public string Do(params string[] commands) => string.Concat(commands.Select(host.Execute));

	public string[] Screen() => host.Execute("screen").Split('\n');

	/// <summary>Saves a round for ann as the game does: one state row per object, type 1 pineapple,
	/// 2 apple, 3 lemon, 4 bomb.</summary>
	public static void Saved(string mode, int score, int lives, int time, params (int x, int y, int type)[] objects)
	{
		foreach ((int x, int y, int type) in objects)
			Sql("INSERT INTO state VALUES ('ann', @p0, @p1, @p2, @p3, @p4, @p5, @p6)", mode, score, lives, time, x, y, type);
	}

	/// <summary>Waits for an object with one of the tags to fly well inside the view, and slices it.</summary>
	public string[] Slice(params string[] tags)
	{
		for (int tries = 0; tries < 2000; tries++)
		{
			foreach (string line in Screen().Where(l => tags.Any(tag => l.StartsWith("object " + tag + " "))))
			{
				int[] at = line.Split(' ').Skip(2).Select(int.Parse).ToArray();
				if (at[0] > 100 && at[0] < 924 && at[1] > 150 && at[1] < 700)
				{
					Do("mouse " + at[0] + " " + at[1], "down");
					string[] shown = Screen();
					Do("up");
					return shown;
				}
			}
			Do("wait 0.1");
		}
		throw new TimeoutException("nothing to slice came in view");
	}

	/// <summary>Plays until the screen shows the line, and returns all that the screens showed.</summary>
	public List<string> Until(string line, float seconds = 60)
	{
		List<string> shown = new List<string>();
		for (float waited = 0; waited < seconds; waited += 0.1f)
		{
			string[] screen = Screen();
			shown.AddRange(screen);
			if (screen.Contains(line))
				return shown;
			Do("wait 0.1");
		}
		throw new TimeoutException("never shown: " + line);
	}

	/// <summary>The seconds that the round's clock shows.</summary>
	public static int Clock(IEnumerable<string> shown) =>
		int.Parse(shown.Single(l => l.StartsWith("text ") && l.EndsWith(" sec")).Split(' ')[1]);

	public static void Sql(string sql, params object[] values)
	{
		using MySqlConnection connection = new MySqlConnection(Connection);
		connection.Open();
		MySqlCommand command = new MySqlCommand(sql, connection);
		for (int i = 0; i < values.Length; i++)
			command.Parameters.AddWithValue("@p" + i, values[i]);
		command.ExecuteNonQuery();
	}

	public static List<string> Rows(string sql)
	{
		using MySqlConnection connection = new MySqlConnection(Connection);
		connection.Open();
		using MySqlDataReader reader = new MySqlCommand(sql, connection).ExecuteReader();
		List<string> rows = new List<string>();
		while (reader.Read())
			rows.Add(string.Join(" ", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)));
		return rows;
	}
}
