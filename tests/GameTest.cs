using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the README does, in a fresh data folder, with the statics of the game
/// and the engine set back to their start values (their initializers run again), and reads what the game prints.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected static string data = Path.Combine(Path.GetTempPath(), "game-tests");
	StringWriter log = new StringWriter();
	TextWriter console = Console.Out;

	protected GameTest()
	{
		if (Directory.Exists(data)) Directory.Delete(data, true);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		foreach (Type type in typeof(GameController).Assembly.GetTypes().Concat(typeof(Engine).Assembly.GetTypes()).Where(t => !t.Name.Contains('<') && !t.ContainsGenericParameters))
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral && !f.IsInitOnly))
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			if (type.TypeInitializer != null) unsafe { ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())(); }
		}
		Console.SetOut(log);
		Scenes.Register();
	}

	public void Dispose() { Console.SetOut(console); }

	/// <summary>Starts at build scene 0; tutorialWon sets pushGame, config caches the sample ad config.</summary>
	protected void Start(bool tutorialWon = true, bool config = true)
	{
		if (tutorialWon) PlayerPrefs.SetInt("pushGame", 1);
		if (config) File.Copy(Path.Combine(AppContext.BaseDirectory, "data.txt"), Path.Combine(data, "data.txt"));
		Engine.LoadLevel(0);
		Do("wait 0.1");
	}

	/// <summary>From the menu, into a level with play open.</summary>
	protected void StartLevel(string level = "L1")
	{
		Start();
		Do("click Play", "click " + level, "wait 2.5");
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Execute(command);
	}

	protected string Log { get { return log.ToString(); } }

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static TileMapPosition Tile(string name) { return Find(name).GetComponent<TileMapPosition>(); }

	protected string Scene { get { return Log.Split('\n').Last(l => l.StartsWith("scene ")).Trim().Substring(6); } }
}
