using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine and empty prefs, plays through the host's own scenes and
/// command reading, and reads what the game printed and the state it left.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Engine.Reset();
		Store.pays = false;
		RobotSelection.SelectionIndex = 0;
		UiManager.showEarnCoinPanel = false;
		Console.SetOut(output);
	}

	public void Dispose() => Console.SetOut(console);

	protected string Printed => output.ToString();
	protected void ClearPrinted() => output.GetStringBuilder().Clear();

	protected static void Run(params string[] commands)
	{
		foreach (var command in commands)
			Host.Run(command);
	}

	/// <summary>Starts the game with these prefs saved on the device.</summary>
	protected static void Start(params (string key, int value)[] prefs)
	{
		foreach (var (key, value) in prefs)
			PlayerPrefs.SetInt(key, value);
		Host.Start();
	}

	/// <summary>From the menu to the robot shop with that level chosen.</summary>
	protected static void ToCharacterSelection(int level = 0)
	{
		Run("MyMainMenu.OnPlay");
		for (int i = 0; i < level; i++)
			Run("LevelSelectionManager.ArrowNext");
		Run("LevelSelectionManager.Next", "wait 0.1");
	}

	protected static void ToGameplay(int level = 0)
	{
		ToCharacterSelection(level);
		Run("UI.Select", "wait 0.1");
	}

	protected static GameObject Obj(string name) => Engine.Objects.First(o => o.name == name);
	protected static bool Active(string name) => Obj(name).activeInHierarchy;
	protected static string Text(string name) => Obj(name).GetComponent<Text>().text;
	protected static T Find<T>() => Engine.Objects.SelectMany(o => o.GetComponents<T>()).First();
	protected static int Pref(string key) => PlayerPrefs.GetInt(key);
}
