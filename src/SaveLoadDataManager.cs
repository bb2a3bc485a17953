using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the whole game in one JSON file under persistentDataPath.
/// </summary>
public static class SaveLoadDataManager
{
	static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "gamemodes.json"); }
	}

	public static void SaveData(GameModes gameModes)
	{
		File.WriteAllText(FilePath, GameModes.CreateToJSON(gameModes));
	}

	/// <summary>
	/// The saved game, or null when there is none yet.
	/// </summary>
	public static GameModes LoadData()
	{
		if (!File.Exists(FilePath))
		{
			return null;
		}
		return GameModes.CreateFromJSON(File.ReadAllText(FilePath));
	}
}
