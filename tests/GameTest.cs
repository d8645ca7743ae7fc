using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as the example joins it, on a fresh start with its own PlayerPrefs folder.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// A fresh folder per test keeps one test's prefs out of the next; Dispose deletes it.
	/// </summary>
	readonly string data = Path.Combine(Path.GetTempPath(), "deerhunt-" + Guid.NewGuid().ToString("N"));
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter Log = new StringWriter();

	/// <summary>
	/// Output goes to Log so tests can read it; Dispose restores the console.
	/// </summary>
	protected GameTest() { Console.SetOut(Log); }

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(data))
			Directory.Delete(data, true);
	}

	protected void Start(int notification = -1, bool online = true)
	{
		// Set before Game.Start, so the first scene already sees the network state.
		Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		Game.Start(data, notification);
		// Seeded after Start, so the random draws from here on repeat on every run.
		UnityEngine.Random.InitState(1);
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Game.Do(line);
	}

	protected static string Screen { get { return Game.Screen(); } }
	protected static int Int(string key) { return PlayerPrefs.GetInt(key); }
	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	// From the main menu: the seasons, Spring, and its newest open level played.
	protected static void PlaySpring()
	{
		Do("click ButtonClickActions.actionOfButton play_to_levels", "click LevelSelection.selectSeason spring", "click PlayModes.PlayGame", "wait 1");
	}

	// Level 1 of Spring started from the main menu; the first hunt opens with the sensitivity hint.
	protected void Hunt(bool online = true)
	{
		Start(online: online);
		PlaySpring();
	}

	// Level 1 of Spring won with a score of 50.
	protected void Win(bool online = true)
	{
		Hunt(online);
		Do("click PopUp.PopUpAction", "click GamePlayController.addScoreBonus 50 10", "click GamePlayController.getTarget 2", "wait 2.5");
	}
}
