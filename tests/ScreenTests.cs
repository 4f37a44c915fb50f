/*
 * Plays each screen from its own entry point as a user would. Play.Do presses buttons by label,
 * Play.Shows reads what was drawn, and Play.Scene names the loaded scene. After each flow the
 * tests check what the screen saved, reading GameData.Instance and the PlayerPrefs keys GameData
 * writes, so renaming a key or a label breaks them. Most tests begin at Play.Menu. Helpers such as
 * Play.BuyHorse and Play.Lap carry out the buy and race steps that other tests check one by one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each screen of the game, played from its own start as a user plays it.</summary>
public class ScreenTests
{
	[Fact]
	public void Title_StartMakesOrLoadsTheGameAndOpensTheProfile()
	{
		Play.Fresh();
		// Start on a fresh game takes the create branch, giving 30 horses and $650.
		Play.Do("Start");
		Assert.Equal("Scene_SelChar", Play.Scene);
		Assert.Equal(30, GameData.Instance.GetCavalos().length);
		Assert.True(Play.Shows("Money: $650"));
		Play.Player.cash = 100;
		// Saving $100 and restarting with Host.Start makes Start take the load branch and show the
		// saved money.
		GameData.Instance.SaveData();
		Host.Start();
		Play.Do("Start");
		Assert.True(Play.Shows("Money: $100"));
	}

	[Fact]
	public void Profile_EditsAndOkSavesThem()
	{
		Play.Fresh();
		// The right arrow picks uniform 2, and pressing Buttons and On flips them to Tilt and Off.
		// Ok then saves uniforme 2, usaAcceleromter 1 and usashader 0.
		Play.Do("Start", "btnsetaR", "Buttons", "On");
		Assert.True(Play.Shows("Textures/GUI/Jky_S2") && Play.Shows("Tilt") && Play.Shows("Off"));
		Play.Do("More Apps");
		Assert.False(Play.Shows("ok"));
		Play.Do("Ok", "ok");
		Assert.Equal("Scene_Menu", Play.Scene);
		Assert.Equal(2, PlayerPrefs.GetInt("uniforme"));
		Assert.Equal(1, PlayerPrefs.GetInt("usaAcceleromter"));
		Assert.Equal(0, PlayerPrefs.GetInt("usashader"));
	}

	[Fact]
	public void Menu_OpensEveryScreenShowsAdsAndQuits()
	{
		Play.Menu();
		// Each pair is a menu label and the scene it must load; the menu is reloaded before each
		// press.
		foreach (string[] go in new[] { new[] { "Stable", "Scene_Stable" }, new[] { "Buy Horse", "Scene_Purchase" },
			new[] { "Horse Ranking", "Scene_Ranking" }, new[] { "Profile", "Scene_SelChar" },
			new[] { "Training", "Scene_SelectHorse" }, new[] { "Racing Event", "Scene_SelectEvent" } })
		{
			Play.Load("Scene_Menu");
			Play.Do(go[0]);
			Assert.Equal(go[1], Play.Scene);
		}
		// Racing Event was pressed last and leaves fluxoEstado at 1.
		Assert.Equal(1, GameData.Instance.fluxoEstado);
		// With mostraads at 1, the menu shows an interstitial within 30 frames and then clears the
		// flag.
		PlayerPrefs.SetInt("mostraads", 1);
		Play.Load("Scene_Menu");
		Play.Do("More Apps", "wait 30");
		Assert.Contains("Chartboost: showing more apps", Engine.log);
		Assert.Contains("Chartboost: showing interstitial horsesfree", Engine.log);
		Assert.Equal(0, PlayerPrefs.GetInt("mostraads"));
		Assert.False(Host.Run("Quit"));
	}

	[Fact]
	public void Store_ListsRefusesUnpaidAndAPayingStoreDeliversOnce()
	{
		Play.Menu();
		Play.Do("Get Coins");
		Assert.True(Play.Shows("Buy 1200 Coins Pack $0.99") && Play.Shows("Upgrade Pack $1.99"));
		// The store refuses payment by default, so the coin pack fails and cash stays at 650.
		Play.Do("Buy 1200 Coins Pack $0.99");
		Assert.True(Play.Shows("Purchase error: payment not completed (unpaid)"));
		Play.Do("Back");
		Assert.Equal(650f, Play.Player.cash);
		GoogleIAB.SetAcceptsPaymentForTests(true);
		// Once payments are accepted, the pack adds 1200 exactly once: leaving and reopening the
		// store leaves cash at 650 + 1200 = 1850.
		Play.Do("Get Coins", "Buy 1200 Coins Pack $0.99");
		Assert.True(Play.Shows("1200 coins purchased"));
		Play.Do("Back", "Get Coins", "Back");
		Assert.Equal(1850f, Play.Player.cash);
		// The Upgrade Pack sets the GameData.HORSEPACK key.
		Play.Do("Get Coins", "Upgrade Pack $1.99", "Back");
		Assert.True(Play.Shows("Full version enabled."));
		Assert.True(PlayerPrefs.HasKey(GameData.HORSEPACK));
	}

	[Fact]
	public void BuyHorse_BuysTheShownHorseAndSavesIt()
	{
		Play.Menu();
		HorseData shown = (HorseData)GameData.Instance.cavalosG3[0];
		Play.Do("Buy Horse");
		// Buy Horse opens on group 3 at cavalosG3[0]; the value label has two spaces after the
		// colon.
		Assert.True(Play.Shows("Group 3") && Play.Shows(shown.nome) && Play.Shows("Value:  " + shown.valor));
		Play.Do("Buy");
		Assert.Equal("Scene_Menu", Play.Scene);
		// Buying saves the cash less the value and a cavalosPlayer list holding just this id. The
		// horse then drops out of the market screen.
		Assert.Equal(650f - shown.valor, PlayerPrefs.GetFloat("cash"));
		Assert.Equal(shown.id.ToString(), PlayerPrefs.GetString("cavalosPlayer"));
		Play.Do("Buy Horse");
		Assert.False(Play.Shows(shown.nome));
	}

	[Fact]
	public void Stable_ShowsOwnHorsesAndSellsOneAfterConfirmation()
	{
		Play.Menu();
		HorseData first = (HorseData)GameData.Instance.cavalosG2[0], second = (HorseData)GameData.Instance.cavalosG3[0];
		Play.Player.ByHorse(first.id, 0);
		Play.Player.ByHorse(second.id, 0);
		Play.Do("Stable");
		// The stable opens on the first owned horse and shows its sale price from GetValorVenda.
		Assert.True(Play.Shows(first.nome) && Play.Shows("Value: " + first.GetValorVenda()));
		Play.Do("Breeding");
		// Two horses is the free edition's limit, so breeding is refused.
		Assert.True(Play.Shows("Full version required to get more than 2 horses."));
		Play.Do("btnsetaR", "Sell Horse");
		Assert.True(Play.Shows(second.nome) && Play.Shows("You confirm the sale?"));
		Play.Do("Confirm");
		Assert.Equal("Scene_Menu", Play.Scene);
		Assert.False(Play.Player.IdIsHorsePlayer(second.id));
		// Both horses cost 0, so cash is 650 plus the sale price of the second.
		Assert.Equal(650f + second.GetValorVenda(), PlayerPrefs.GetFloat("cash"));
		Play.Do("Stable", "Sell Horse");
		// The last horse cannot be sold.
		Assert.True(Play.Shows("you must keep at least one horse"));
	}

	[Fact]
	public void Breeding_MakesANamedFoalThePlayerOwns()
	{
		Play.Menu();
		// Breeding picks the female first, then the male; the first Next has no name and is
		// refused.
		Play.Do("Stable", "Breeding", "btnsetaR", "Select");
		Assert.True(Play.Shows("Select the Male") && Play.Shows("Male"));
		Play.Do("btnsetaR", "Select", "Next");
		Assert.True(Play.Shows("Invalid name.Tap the name field to edit"));
		Play.Do("type Pingo", "Next", "Confirm");
		Assert.Equal("Scene_Stable", Play.Scene);
		HorseData foal = (HorseData)Play.Player.GetHorses()[0];
		// The foal takes the next id, 31, and is saved under cavalo31_ keys.
		Assert.Equal(31, foal.id);
		Assert.Equal("Pingo", PlayerPrefs.GetString("cavalo31_nome"));
		// The group follows push: above -10 is group 1, above -14 is group 2, and anything else is
		// group 3, so a push of -12 gives group 2.
		Assert.Equal(foal.push > -10 ? 1 : foal.push > -14 ? 2 : 3, foal.grupo);
		HorseData mae = GameData.Instance.GetCavalos().Cast<HorseData>().First(h => h.id == foal.maeId);
		HorseData pai = GameData.Instance.GetCavalos().Cast<HorseData>().First(h => h.id == foal.paiId);
		// The cost is $50 for the first breeding plus 30% of each parent's value, each truncated.
		// Parents worth 700 and 400 leave 650 - 50 - 210 - 120 = 270.
		Assert.Equal(650f - 50 - (int)(mae.valor * 0.3f) - (int)(pai.valor * 0.3f), PlayerPrefs.GetFloat("cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("numBreeds"));
	}

	[Fact]
	public void Ranking_ListsEveryHorseHighestPointsFirst_ThePlayersInGreen()
	{
		Play.Menu();
		HorseData horse = Play.BuyHorse();
		Play.Do("Horse Ranking");
		// Takes label texts up to any '#'. Label 0 is a heading, then each horse gives a name
		// label and a points label, so the points sit at 2, 4, up to 60.
		string[] labels = Engine.drawn.Where(d => d.Item1 == "Label").Select(d => d.Item2.Split('#')[0]).ToArray();
		int[] pontos = Enumerable.Range(0, 30).Select(i => int.Parse(labels[2 + 2 * i])).ToArray();
		Assert.StartsWith("1 ", labels[1]);
		Assert.Equal(pontos.OrderByDescending(p => p), pontos);
		Assert.Equal(GameData.Instance.GetCavalos().Cast<HorseData>().Max(h => h.pontos), pontos[0]);
		string[] green = Engine.drawn.Where(d => d.Item3.Equals(Color.green)).Select(d => d.Item2.Split('#')[0]).ToArray();
		// Only the player's row is green: its name label and its points.
		Assert.Equal(2, green.Length);
		Assert.EndsWith(" " + horse.nome, green[0]);
		Assert.Equal(horse.pontos.ToString(), green[1]);
		// A finger dragged up (touch y grows upward) moves the list up with it.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, 40) } };
		Play.Do("wait 1");
		Input.touches = new Touch[0];
		Assert.Equal(40f, ((Scene_Ranking)Object.FindObjectsOfType(typeof(Scene_Ranking))[0]).scrollVec.y);
	}

	[Fact]
	public void RacingEvent_PagesTheFifteenEventsAndChecksEnter()
	{
		Play.Menu();
		Play.Do("Racing Event");
		// Event 1 lists seven registered horses from group 3; without a horse, Enter is refused.
		Assert.True(Play.Shows("01 First Cup") && Play.Shows("registered horses:") && Play.Shows("7 " + ((HorseData)GameData.Instance.cavalosG3[6]).nome));
		Play.Do("Enter");
		Assert.True(Play.Shows("You need to buy a horse"));
		// Fifteen presses from event 1 still leave event 15 shown.
		for (int i = 0; i < 15; i++)
			Play.Do("btnsetaR");
		Assert.True(Play.Shows("15 National World Cup") && Play.Shows("Prize: $1200"));
		Play.Do("Enter");
		// The last event needs the full edition.
		Assert.True(Play.Shows("This event require Full version."));
	}

	[Fact]
	public void HorseChoice_SelectsTheHorseForTrainingOrTheEvent()
	{
		Play.Menu();
		HorseData horse = Play.BuyHorse();
		Play.Do("Training");
		Assert.True(Play.Shows(horse.nome) && Play.Shows("This horse can get attribute pts. in training"));
		Play.Do("Select");
		Assert.Equal("Scene_Training", Play.Scene);
		Assert.Same(horse, GameData.Instance.eventoSel.cavaloPlayer);
		Play.Load("Scene_Menu");
		Play.Do("Racing Event", "Enter", "Select");
		Assert.Equal("Scene_pista01", Play.Scene);
		Assert.Same(horse, GameData.Instance.eventoSel.cavaloPlayer);
		// The seven rivals wear uniforms 2 to 8.
		Assert.Equal(new object[] { 2, 3, 4, 5, 6, 7, 8 }, GameData.Instance.eventoSel.uniformes.ToArray());
	}

	[Fact]
	public void Race_CountsDownRunsALapAndFinishesFirst()
	{
		Play.Menu();
		HorseData horse = Play.BuyHorse();
		float cash = Play.Player.cash;
		Play.Do("Racing Event", "Enter", "Select");
		// The countdown starts at 3; Play.Lap then runs the horse round.
		Assert.True(Play.Shows("textureContagem3"));
		Play.Lap();
		Assert.True(Play.Shows("Final") && Play.Shows("1: " + horse.nome) && Play.Shows("Results"));
		Assert.Equal(3, GameData.Instance.eventoSel.estado);
		// Winning event 1 leaves cash 60 above its level before entering and adds a win, and the
		// time becomes the event's record.
		Assert.Equal(cash + 60, PlayerPrefs.GetFloat("cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("vitorias"));
		Play.Load("Scene_Menu");
		Play.Do("Racing Event");
		Assert.True(Play.Shows("Record") && Play.Shows(horse.nome));
	}

	[Fact]
	public void Training_RunsALapThenSavesOneAttributePoint()
	{
		Play.Menu();
		HorseData horse = Play.BuyHorse();
		Play.Do("Training", "Select");
		Play.Lap();
		Assert.True(Play.Shows("+1 Point. Select the attribute"));
		Play.Do("Push");
		// Once the point is spent, the attribute buttons disappear, and pushPlus 1 is saved at
		// once.
		Assert.False(Play.Shows("Push"));
		Assert.Equal(1, PlayerPrefs.GetInt("cavalo" + horse.id + "_pushPlus"));
		Play.Do("Menu");
		Assert.Equal("Scene_Results", Play.Scene);
		// Training results show + 0 points.
		Assert.True(Play.Shows("Training Results") && Play.Shows("+ 0"));
	}

	[Fact]
	public void Results_ListsArrivalsWithTimePointsAndPrize()
	{
		Play.Menu();
		HorseData horse = Play.BuyHorse();
		Play.Do("Racing Event", "Enter", "Select");
		Play.Lap();
		Play.Do("Results");
		Assert.True(Play.Shows("01 First Cup Results") && Play.Shows("1: " + horse.nome));
		// The winner's time, + 80 points and a 60.00 prize; eighth place gets + 10.
		Assert.True(Play.Shows(GameUtil.secondsToTime(horse.raceSeconds)) && Play.Shows("+ 80") && Play.Shows("60.00"));
		Assert.True(Play.Shows("8: " + ((HorseData)GameData.Instance.cavalosG3[7]).nome) && Play.Shows("+ 10"));
		Play.Do("OK");
		Assert.Equal("Scene_Menu", Play.Scene);
	}
}
