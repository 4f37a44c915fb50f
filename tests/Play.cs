using System.Linq;
using UnityEngine;
using Xunit;

// The engine and GameData are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the console host, as a user types it.</summary>
public static class Play
{
	/// <summary>No saved game, a store that refuses payment, the title screen.</summary>
	public static void Fresh()
	{
		PlayerPrefs.DeleteAll();
		GoogleIAB.SetAcceptsPaymentForTests(false);
		Engine.quit = false;
		Engine.Hold(null, 0);
		Engine.log.Clear();
		UnityEngine.Random.seed = 7;
		Host.Start();
	}

	/// <summary>A fresh game, through the title and the profile to the menu.</summary>
	public static void Menu()
	{
		Fresh();
		Do("Start", "ok");
	}

	/// <summary>From the menu: buys the first group-3 horse and returns it.</summary>
	public static HorseData BuyHorse()
	{
		Do("Buy Horse", "Buy");
		return (HorseData)Player.GetHorses()[0];
	}

	/// <summary>From the menu: a store that takes payment sells the upgrade pack (the full edition).</summary>
	public static void Upgrade()
	{
		GoogleIAB.SetAcceptsPaymentForTests(true);
		Do("Get Coins", "Upgrade Pack $1.99", "Back");
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	public static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Host.Frames(1);
	}

	/// <summary>After the countdown, one lap of the track: four left turns and back across the line.</summary>
	public static void Lap()
	{
		Do("wait 90", "hold btnTexture3 104", "wait 160", "hold btnTexture3 104", "wait 120",
			"hold btnTexture3 104", "wait 160", "hold btnTexture3 104", "wait 150");
	}

	public static bool Shows(string text)
	{
		return Engine.drawn.Any(d => d.Item2 == text);
	}

	public static string Scene { get { return Application.loadedLevelName; } }
	public static PlayerData Player { get { return GameData.Instance.userData.playerData; } }
	public static horse Racer { get { return GameObject.Find("horse_c").GetComponent<horse>(); } }
}
