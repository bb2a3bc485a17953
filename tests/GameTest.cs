using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, with its own save folder, and runs the start's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected const string Throw = "swipe 540 300 640 700";
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "bottleflip-" + Guid.NewGuid());

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
		Console.SetOut(log);
		Program.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(dataPath, true);
	}

	/// <summary>Runs the commands and gives what the game wrote meanwhile.</summary>
	protected string Run(params string[] commands)
	{
		int from = log.GetStringBuilder().Length;
		foreach (string command in commands)
		{
			Program.Do(command);
		}
		return log.ToString().Substring(from);
	}

	protected void Play(int mode)
	{
		Run("tap _btnOpen_BackChangeMode", "tap _btnSelectMode " + mode, "tap _btnPlay", "wait 0.5");
	}

	/// <summary>A throw that lands upright on the object, and the landing judged.</summary>
	protected void Win(string ground)
	{
		Run(Throw, "wait 0.3", "hit " + ground, "wait 1.2");
	}

	protected static GameModes Game
	{
		get { return InitializeGame.instance._gameMode; }
	}

	protected static ModesDetail Mode(ModelID id)
	{
		return Game.Modes.Find(m => m.ModesID == id);
	}

	protected static GameObject Find(string name)
	{
		return PlayerLoop.Find(name);
	}

	protected static string Text(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	protected static Transform Bottle
	{
		get { return GameObject.FindGameObjectWithTag("Bottle").transform; }
	}

	protected GameModes Saved()
	{
		return GameModes.CreateFromJSON(File.ReadAllText(Path.Combine(dataPath, "gamemodes.json")));
	}
}
