/*
 * Tests the game rules directly on GameData, PlayerData, EventoData and GameUtil, and drives a few
 * screens through Play to check their refusals. GameData.Instance is static and PlayerPrefs
 * persists, so every test starts from Play.Fresh, NewGame or Play.Menu before touching them.
 * NewGame rebuilds the market through LoadOrCreate. Saved flattens a horse so it can be compared
 * across a save and reload. Race prepares a loaded event with the player's horse and a race time
 * set. Screen tests press labelled buttons with Play.Do and read what was drawn with Play.Shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the screens rest on.</summary>
public class RuleTests
{
	/// <summary>
	/// The assertions that use this expect LoadOrCreate to take its create branch, giving ids 1 to
	/// 30.
	/// </summary>
	private static GameData NewGame()
	{
		Play.Fresh();
		GameData.Instance.LoadOrCreate();
		return GameData.Instance;
	}

	/// <summary>
	/// Joins the id and every field SaveHorse writes, so equal strings mean a horse came back field
	/// for field.
	/// </summary>
	private static string Saved(HorseData h)
	{
		return string.Join("|", h.id, h.nome, h.raca, h.genero, h.grupo, h.push, h.resistencia, h.vitalidade, h.valor,
			h.textura, h.textureBase, h.corVar, h.paiId, h.maeId, h.pontos, h.pushPlus, h.vitalidadePlus, h.resistenciaPlus);
	}

	[Fact]
	public void NewGame_HoldsTenHorsesPerGroupAndAPoorPlayer_AndReloadsTheSame()
	{
		GameData g = NewGame();
		Assert.Equal(Enumerable.Range(1, 30), g.GetCavalos().Cast<HorseData>().Select(h => h.id).OrderBy(i => i));
		// Rows mirror GameData's tables for groups 1 to 3: offset min and max, value min and max,
		// points min and max. Only push is checked against the offsets.
		int[][] ranges = { new[] { -9, -1, 1300, 2500, 200, 300 }, new[] { -13, -10, 700, 1200, 100, 190 }, new[] { -20, -14, 300, 600, 0, 90 } };
		UnityScript.Lang.Array[] grupos = { g.cavalosG1, g.cavalosG2, g.cavalosG3 };
		for (int i = 0; i < 3; i++)
		{
			HorseData[] horses = grupos[i].Cast<HorseData>().ToArray();
			int[] r = ranges[i];
			Assert.Equal(10, horses.Length);
			Assert.All(horses, h => Assert.True(h.grupo == i + 1 && h.push >= r[0] && h.push <= r[1] && h.valor >= r[2] && h.valor <= r[3] && h.pontos >= r[4] && h.pontos <= r[5]));
			Assert.Equal(new[] { 0, 1 }, horses.Select(h => h.genero).Distinct().OrderBy(x => x));
		}
		PlayerData p = g.userData.playerData;
		Assert.True(p.cash == 650 && p.uniforme == 1 && p.usaAcceleromter == 0 && p.GetNumHorses() == 0);
		((HorseData)g.cavalosG2[3]).pushPlus = 2;
		p.ByHorse(((HorseData)g.cavalosG2[3]).id, 100);
		p.vitorias = 4;
		g.numBreeds = 2;
		// Captured as strings because LoadOrCreate builds new HorseData objects, so references
		// cannot be compared.
		string[] before = g.GetCavalos().Cast<HorseData>().Select(Saved).ToArray();
		g.SavePlayerPrefs();
		g.LoadOrCreate();
		Assert.Equal(before, g.GetCavalos().Cast<HorseData>().Select(Saved));
		p = g.userData.playerData;
		Assert.True(p.cash == 550 && p.vitorias == 4 && g.numBreeds == 2 && g.maxId == 30);
		// Requires GetHorses to resolve owned ids to the very objects held in the group arrays.
		Assert.Same(g.cavalosG2[3], p.GetHorses()[0]);
	}

	[Fact]
	public void ByHorseAndSellHorse_MoveTheHorseAndTheMoney()
	{
		GameData g = NewGame();
		PlayerData p = g.userData.playerData;
		HorseData a = (HorseData)g.cavalosG1[0], b = (HorseData)g.cavalosG3[0];
		p.ByHorse(b.id, 300);
		p.ByHorse(a.id, 100);
		// 650 - 300 - 100 = 250, and GetHorses keeps purchase order, with b before a.
		Assert.Equal(250f, p.cash);
		Assert.Equal(new object[] { b, a }, p.GetHorses().ToArray());
		p.SellHorse(b);
		Assert.False(p.IdIsHorsePlayer(b.id));
		// Selling pays 70% of valor and leaves the horse in its market group.
		Assert.Equal(250f + b.valor * 0.7f, p.cash);
		Assert.Contains(b, g.cavalosG3.Cast<HorseData>());
	}

	[Fact]
	public void LoadEvent_RegistersTheFirstSevenRunnersNotOwned()
	{
		GameData g = NewGame();
		// Owning cavalosG2[1] removes it from the field. The runners are therefore the first seven
		// group 2 horses other than index 1, and pontuacaoMedia is the integer mean of their
		// points.
		g.userData.playerData.ByHorse(((HorseData)g.cavalosG2[1]).id, 0);
		EventoData e = new EventoData();
		e.createEvento("evt06", "06 World Sand Cup", "Pista02", "Scene_pista02", 48, 240, 1, 2);
		e.LoadEvent();
		HorseData[] runners = g.cavalosG2.Cast<HorseData>().Where((h, i) => i != 1).Take(7).ToArray();
		Assert.Equal(runners, e.cavalos.Cast<HorseData>());
		Assert.Equal(runners, e.ordemVolta.Cast<HorseData>());
		Assert.Equal(runners.Sum(h => h.pontos) / 7, e.pontuacaoMedia);
		Assert.Equal(string.Empty, e.nomeMelhorTempo);
	}

	/// <summary>
	/// evt02 charges a fee of 24 and pays 120 to the winner, as the cash checks below show. The
	/// player's horse and its time are set after LoadEvent.
	/// </summary>
	private static EventoData Race(GameData g, HorseData mine, float seconds)
	{
		EventoData e = new EventoData();
		e.createEvento("evt02", "02 Spring Racing", "Pista02", "Scene_pista02", 24, 120, 2, 3);
		e.LoadEvent();
		e.cavaloPlayer = mine;
		mine.raceSeconds = seconds;
		return e;
	}

	[Fact]
	public void CavaloEnd_OrdersArrivalsAndSettlesPointsPrizesFeeAndRecord()
	{
		GameData g = NewGame();
		PlayerData p = g.userData.playerData;
		HorseData mine = (HorseData)g.cavalosG3[9];
		p.ByHorse(mine.id, 0);
		EventoData e = Race(g, mine, 50);
		HorseData rival = (HorseData)e.cavalos[3];
		int[] pontos = e.cavalos.Cast<HorseData>().Select(h => h.pontos).ToArray();
		// The rival completes lap 2 first, so ordemVolta starts with the rival, then mine, and
		// voltaCorrente follows to 2.
		rival.currentLap = 2;
		e.CavaloCompletaVolta(rival);
		mine.currentLap = 2;
		e.CavaloCompletaVolta(mine);
		Assert.Equal(new object[] { rival, mine }, e.ordemVolta.GetRange(0, 2).ToArray());
		Assert.Equal(2, e.voltaCorrente);
		// Ending mine finishes the race at estado 3. Mine comes first, then the lap leader, then
		// the others in cavalos order. They get 80 down to 10 points and prizes of 120, 60, 30 and
		// 0, and the points are added to each horse's total.
		e.CavaloEnd(mine);
		Assert.Equal(3, e.estado);
		Assert.Equal(new object[] { mine, rival, e.cavalos[0] }, e.ordemChegada.GetRange(0, 3).ToArray());
		Assert.Equal(new[] { 80, 70, 60, 50, 40, 30, 20, 10 }, e.ordemChegada.Cast<HorseData>().Select(h => h.pontosEvento));
		Assert.Equal(new[] { 120f, 60f, 30f, 0f }, e.ordemChegada.Cast<HorseData>().Take(4).Select(h => h.premio));
		Assert.Equal(pontos[3] + 70, rival.pontos);
		// 650 - 24 + 120 = 746, saved to PlayerPrefs at once.
		Assert.True(p.cash == 650 - 24 + 120 && p.corridas == 1 && p.vitorias == 1);
		Assert.Equal(746f, PlayerPrefs.GetFloat("cash"));
		// The second event loads mine's 50-second record; its 70 seconds here does not replace it.
		e = Race(g, mine, 70);
		Assert.True(e.nomeMelhorTempo == mine.nome && e.melhorTempo == 50);
		// Second place pays 60, so cash is 746 - 24 + 60 = 782, and no win is counted.
		e.CavaloEnd((HorseData)e.cavalos[0]);
		e.CavaloEnd(mine);
		Assert.True(mine.posicao == 2 && mine.premio == 60 && p.cash == 746 - 24 + 60 && p.vitorias == 1);
		Assert.Equal(50f, e.melhorTempo);
	}

	[Fact]
	public void CavaloEnd_InTrainingGivesNoPointsPrizeOrRecord()
	{
		GameData g = NewGame();
		HorseData mine = (HorseData)g.cavalosG3[0];
		int pontos = mine.pontos;
		EventoData e = new EventoData();
		// A training run ends at estado 3 in place 1 but pays no points or prize, counts no race
		// and saves no record key.
		e.createTreino(mine);
		e.CavaloEnd(mine);
		Assert.True(e.estado == 3 && mine.posicao == 1 && mine.pontosEvento == 0 && mine.premio == 0 && mine.pontos == pontos);
		Assert.True(g.userData.playerData.cash == 650 && g.userData.playerData.corridas == 0);
		Assert.False(PlayerPrefs.HasKey("treino_nomeMelhorTempo"));
	}

	[Fact]
	public void GameUtil_CapsAttributesShiftsColoursAndFormatsTime()
	{
		GameData g = NewGame();
		HorseData h = (HorseData)g.cavalosG3[0];
		h.pushPlus = 2;
		h.resistenciaPlus = 1;
		// With pushPlus 2 and resistenciaPlus 1 the total is 3. The test pins this group 3 horse's
		// caps at 6 per attribute and 9 overall.
		Assert.True(GameUtil.GetAttTotal(h) == 3 && GameUtil.GetMaxAttIndividual(h) == 6 && GameUtil.GetMaxAtt(h) == 9);
		// The loaded resource has red at 1, so -30 yields 0.7 in red and blue and +30 keeps green
		// at 1. The check below shows the resource itself is left unchanged.
		Texture2D darker = GameUtil.MudaTextura(h.textureBase, -30), lighter = GameUtil.MudaTextura(h.textureBase, 30);
		Assert.All(darker.GetPixels(), c => Assert.True(System.Math.Abs(c.r - 0.7f) < 1e-5 && System.Math.Abs(c.b - 0.7f) < 1e-5));
		Assert.All(lighter.GetPixels(), c => Assert.Equal(1f, c.g));
		Texture2D original = (Texture2D)Resources.Load("Textures/Cavalos/" + h.textureBase, typeof(Texture2D));
		Assert.All(original.GetPixels(), c => Assert.Equal(1f, c.r));
		// 75.5 seconds reads as 1 minute, 15 seconds and 500 milliseconds.
		Assert.Equal("01:15:500", GameUtil.secondsToTime(75.5f));
		Assert.Contains(GameUtil.GetTextureRandom(), g.GetCavalos().Cast<HorseData>().Select(c => c.textura));
	}

	[Fact]
	public void BuyHorse_RefusesWithoutMoneyPastTheFreeEditionAndPastFiveHorses()
	{
		Play.Menu();
		// Buy Horse opens on group 3. Two right arrows reach group 1, whose values of 1300 and up
		// exceed the 650 in hand.
		Play.Do("Buy Horse", "btnsetaR", "btnsetaR", "Buy");
		Assert.True(Play.Shows("Group 1") && Play.Shows("You need more money."));
		Play.Player.ByHorse(((HorseData)GameData.Instance.cavalosG1[0]).id, 0);
		Play.Player.ByHorse(((HorseData)GameData.Instance.cavalosG1[1]).id, 0);
		// With two horses owned, the free edition refuses a third. After Upgrade, only the
		// five-horse limit applies.
		Play.Do("Cancel", "Buy Horse", "Buy");
		Assert.True(Play.Shows("Full version required to buying another horse."));
		Play.Do("Cancel");
		Play.Upgrade();
		Play.Player.cash = 9999;
		for (int i = 2; i < 5; i++)
			Play.Player.ByHorse(((HorseData)GameData.Instance.cavalosG1[i]).id, 0);
		Play.Do("Buy Horse", "Buy");
		Assert.True(Play.Shows("The limit is 5 horses"));
		Assert.Equal(5, Play.Player.GetNumHorses());
	}

	[Fact]
	public void Breeding_PricesByTierAndRefusesBadNamesAndShortMoney()
	{
		Play.Menu();
		// Each pair is a numBreeds value and the price label it must show: 0 gives $50, 1 gives
		// $150, 2 gives $300, 8 gives $450 and 20 gives $750.
		foreach (string[] tier in new[] { new[] { "0", "breed 1:$50" }, new[] { "1", "Breed:$150" }, new[] { "2", "Breed:$300" }, new[] { "8", "Breed:$450" }, new[] { "20", "Breed:$750" } })
		{
			GameData.Instance.numBreeds = int.Parse(tier[0]);
			Play.Load("Scene_Breed");
			Assert.True(Play.Shows(tier[1]), tier[1]);
		}
		GameData.Instance.numBreeds = 0;
		Play.Load("Scene_Breed");
		// Picks a female and a male, then tries an empty name, then a blank one, and finally a
		// good name with too little money; no foal is made.
		Play.Do("btnsetaR", "Select", "btnsetaR", "Select", "type", "Next");
		Assert.True(Play.Shows("Invalid name.Tap the name field to edit"));
		Engine.typed = " ";
		Play.Do("wait 1", "Next");
		Assert.True(Play.Shows("Invalid name.Tap the name field to edit"));
		Play.Player.cash = 10;
		Play.Do("type Pingo", "Next");
		Assert.True(Play.Shows("You need more money."));
		Assert.Equal(0, Play.Player.GetNumHorses());
	}

	[Fact]
	public void RacingEvent_EnterRefusesShortMoneyInTheFullEdition()
	{
		Play.Menu();
		Play.BuyHorse();
		Play.Upgrade();
		Play.Player.cash = 10;
		// In the full edition, event 2 costs 24, which is more than 10, so the screen stays on
		// Scene_SelectEvent.
		Play.Do("Racing Event", "btnsetaR", "Enter");
		Assert.True(Play.Shows("02 Spring Racing") && Play.Shows("You need more money."));
		Assert.Equal("Scene_SelectEvent", Play.Scene);
	}

	[Fact]
	public void Race_LapCountsOnlyAfterTheFarSide_AndTheRailCutsThePush()
	{
		Play.Menu();
		Play.BuyHorse();
		Play.Do("Racing Event", "Enter", "Select", "wait 90", "wait 60");
		Transform t = GameObject.Find("horse_c").transform;
		Assert.True(t.position.z > 0 && Play.Shows("Lap :1/1") && !Play.Shows("Final"));
		Play.Do("hold btnTexture1 60");
		float push = Play.Racer.push;
		// Placed on the spot the test treats as the rail; one frame there must cut push by more
		// than 49.
		t.position = new Vector3(-150, 0, -60);
		Host.Frames(1);
		Assert.True(Play.Racer.push < push - 49);
		// A lap counts only when the horse reaches the far side before crossing back near the
		// start, as these three positions do.
		t.position = new Vector3(-350, 0, -150);
		Host.Frames(1);
		t.position = new Vector3(20, 0, -1);
		Host.Frames(2);
		Assert.True(Play.Shows("Final") && Play.Shows("Results"));
	}

	[Fact]
	public void Race_TipShowsOnTheLastLapOnly_AndLeaveChargesTheFee()
	{
		Play.Menu();
		Play.BuyHorse();
		Play.Upgrade();
		float cash = Play.Player.cash;
		Play.Do("Racing Event", "btnsetaR", "Enter", "Select", "wait 90");
		Transform t = GameObject.Find("horse_c").transform;
		// The tip texture shows only on the last lap, so here on lap 1 it stays hidden.
		t.position = new Vector3(100, 0, -55);
		Host.Frames(2);
		Assert.False(Play.Shows("textureTipK"));
		t.position = new Vector3(-350, 0, -150);
		Host.Frames(1);
		t.position = new Vector3(20, 0, -1);
		Host.Frames(2);
		Assert.True(Play.Shows("Lap :2/2"));
		t.position = new Vector3(100, 0, -55);
		Host.Frames(2);
		Assert.True(Play.Shows("textureTipK"));
		// Leaving mid-race returns to the menu with the 24 fee charged and no prize.
		Play.Do("Leave");
		Assert.Equal("Scene_Menu", Play.Scene);
		Assert.Equal(cash - 24, PlayerPrefs.GetFloat("cash"));
	}
}
