using System.IO;
using UnityEngine;

/// <summary>
/// The database's connection string, read once from StreamingAssets/database.txt, which ships
/// beside the game, so that no account or password is written into the scripts.
/// </summary>
public static class DatabaseSettings {
	public static readonly string connectionString = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "database.txt")).Trim();
}
