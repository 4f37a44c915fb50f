/*
 * Keeps one shared game state and moves it to and from PlayerPrefs. LoadOrCreate first empties the
 * horse lists, the player and both counters. It then either builds thirty market horses with
 * CreateHorse and saves them at once, or reads horses 1 to maxId back with LoadHorse, followed by
 * the player. Every horse, new or loaded, is sorted into one of the three group arrays by
 * AddCavalo. SavePlayerPrefs writes each horse under its own "cavaloN_" keys, then the player,
 * numBreeds and maxId. maxId is both the id counter and the count LoadOrCreate reloads, so horse
 * ids must run from 1 to maxId without gaps.
 */
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// The game's state, shared by every scene: the market horses by group, the player, the events and
/// the one being run. It is kept in PlayerPrefs.
/// </summary>
[System.Serializable]
public class GameData
{
	// The key HorseStoreListener sets when the Upgrade Pack is bought.
	public const string HORSEPACK = "horsepack";

	/// <summary>
	/// Made on the first call to GetInstance and never replaced; LoadOrCreate refills this same
	/// object instead of making a new one.
	/// </summary>
	private static GameData instance;

	public bool isFull;
	public bool isRetina;
	public bool isIpad3;
	// 0 training, 1 racing event
	public int fluxoEstado;
	public UserData userData = new UserData();
	public Array cavalosG1 = new Array();
	public Array cavalosG2 = new Array();
	public Array cavalosG3 = new Array();
	public float vitalidadeBase = 0.8f;
	public float resistenciaBase = 70f;
	public float pushMaxBase = 100f;
	public EventoData eventoSel;
	public Array eventos;
	public int numBreeds;
	/// <summary>
	/// Highest id handed out so far. CreateHorse raises it before use, so ids start at 1, and a
	/// reload reads ids 1 to maxId.
	/// </summary>
	public int maxId;

	/// <summary>
	/// One name per starting horse: CreateHorse takes nomes[maxId - 1], so horse 1 is named
	/// Relampago and horse 30 Canela.
	/// </summary>
	private static string[] nomes = {
		"Relampago", "Trovao", "Estrela", "Ventania", "Cometa", "Aurora", "Furacao", "Brisa", "Faisca", "Lua",
		"Tempestade", "Sereia", "Valente", "Princesa", "Bandido", "Rainha", "Corisco", "Esmeralda", "Pampa", "Flecha",
		"Tufao", "Perola", "Gaucho", "Morena", "Sultao", "Jade", "Barao", "Safira", "Dourado", "Canela" };
	/// <summary>
	/// Breed and coat cycle with the id: horse 7 gets racas[7 % 5], Quarter Horse, and texturas[7 %
	/// 6], Baio.
	/// </summary>
	private static string[] racas = { "Thoroughbred", "Arabian", "Quarter Horse", "Appaloosa", "Mustang" };
	private static string[] texturas = { "Alazao", "Baio", "Castanho", "Preto", "Tordilho", "Pampa" };
	// Per group 1, 2, 3: the range of the stat offsets, the value and the points of a new horse.
	private static int[] offsetMin = { -9, -13, -20 };
	/// <summary>
	/// Group 1 offsets lie in -9..-1, group 2 in -13..-10 and group 3 in -20..-14, so stats drop as
	/// the group number grows.
	/// </summary>
	private static int[] offsetMax = { -1, -10, -14 };
	private static int[] valorMin = { 1300, 700, 300 };
	private static int[] valorMax = { 2500, 1200, 600 };
	private static int[] pontosMin = { 200, 100, 0 };
	private static int[] pontosMax = { 300, 190, 90 };

	public static GameData Instance
	{
		get { return GetInstance(); }
	}

	public static GameData GetInstance()
	{
		if (instance == null)
			instance = new GameData();
		return instance;
	}

	/// <summary>
	/// Every horse: group 1, then 2, then 3.
	/// </summary>
	public Array GetCavalos()
	{
		// A new Array on each call, so adding to or removing from the result leaves the three
		// group arrays as they were.
		Array todos = new Array();
		todos.AddRange(cavalosG1);
		todos.AddRange(cavalosG2);
		todos.AddRange(cavalosG3);
		return todos;
	}

	/// <summary>
	/// Loads the saved game, or makes and saves a new one: ten market horses per group and a player
	/// with 650 and no horses.
	/// </summary>
	public void LoadOrCreate()
	{
		// Cleared first so that a second call rebuilds from the saved keys instead of adding to
		// the horses and player already in memory.
		cavalosG1 = new Array();
		cavalosG2 = new Array();
		cavalosG3 = new Array();
		userData = new UserData();
		maxId = 0;
		numBreeds = 0;
		// The maxId key marks a saved game; SavePlayerPrefs writes it last.
		if (!PlayerPrefs.HasKey("maxId"))
		{
			for (int grupo = 1; grupo <= 3; grupo++)
			{
				// i % 2 alternates genero between 0 and 1. The loops hand out ids 1 to 10 to group
				// 1, 11 to 20 to group 2 and 21 to 30 to group 3.
				for (int i = 0; i < 10; i++)
					AddCavalo(CreateHorse(grupo, i % 2));
			}
			// Saved at once, so the next launch takes the load branch.
			SavePlayerPrefs();
			return;
		}
		maxId = PlayerPrefs.GetInt("maxId");
		numBreeds = PlayerPrefs.GetInt("numBreeds");
		// A missing horse key reads back as an empty string or zero, and a grupo of 0 then lands
		// in group 3.
		for (int id = 1; id <= maxId; id++)
			AddCavalo(LoadHorse(id));
		PlayerData p = userData.playerData;
		p.cash = PlayerPrefs.GetFloat("cash");
		p.corridas = PlayerPrefs.GetInt("corridas");
		p.vitorias = PlayerPrefs.GetInt("vitorias");
		p.uniforme = PlayerPrefs.GetInt("uniforme");
		p.usaAcceleromter = PlayerPrefs.GetInt("usaAcceleromter");
		// The ids are stored comma-joined. An empty string splits into one empty entry, which is
		// skipped, so a player with no horses reloads with none. A non-numeric entry makes
		// int.Parse throw.
		foreach (string id in PlayerPrefs.GetString("cavalosPlayer").Split(','))
		{
			if (id != string.Empty)
				p.cavalos.Push(int.Parse(id));
		}
	}

	public void SaveData()
	{
		SavePlayerPrefs();
	}

	/// <summary>
	/// Writes every horse, bred ones included, the player and the counters.
	/// </summary>
	public void SavePlayerPrefs()
	{
		foreach (HorseData h in GetCavalos())
			SaveHorse(h);
		PlayerData p = userData.playerData;
		PlayerPrefs.SetFloat("cash", p.cash);
		PlayerPrefs.SetInt("corridas", p.corridas);
		PlayerPrefs.SetInt("vitorias", p.vitorias);
		PlayerPrefs.SetInt("uniforme", p.uniforme);
		PlayerPrefs.SetInt("usaAcceleromter", p.usaAcceleromter);
		// Joined in purchase order: ids 12 and 5 give "12,5", which LoadOrCreate splits back in
		// the same order.
		PlayerPrefs.SetString("cavalosPlayer", string.Join(",", p.cavalos.ToArray()));
		PlayerPrefs.SetInt("numBreeds", numBreeds);
		PlayerPrefs.SetInt("maxId", maxId);
	}

	private void AddCavalo(HorseData h)
	{
		// Any grupo other than 1 or 2, including 0, goes to group 3.
		if (h.grupo == 1)
			cavalosG1.Push(h);
		else if (h.grupo == 2)
			cavalosG2.Push(h);
		else
			cavalosG3.Push(h);
	}

	private HorseData CreateHorse(int grupo, int genero)
	{
		// Index into the per-group tables; a grupo outside 1 to 3 throws IndexOutOfRangeException.
		int g = grupo - 1;
		maxId++;
		HorseData h = new HorseData();
		h.id = maxId;
		h.nome = nomes[maxId - 1];
		h.raca = racas[maxId % racas.Length];
		h.textura = texturas[maxId % texturas.Length];
		h.textureBase = h.textura;
		h.genero = genero;
		h.grupo = grupo;
		// Random.Range on ints excludes its max, hence the + 1: group 2 draws from -13 to -10
		// inclusive.
		h.push = Random.Range(offsetMin[g], offsetMax[g] + 1);
		h.resistencia = Random.Range(offsetMin[g], offsetMax[g] + 1);
		h.vitalidade = Random.Range(offsetMin[g], offsetMax[g] + 1);
		h.valor = Random.Range(valorMin[g], valorMax[g] + 1);
		// Points are whole tens. Group 2 draws 10..19 and multiplies by 10, giving 100 to 190;
		// group 3 gives 0 to 90.
		h.pontos = Random.Range(pontosMin[g] / 10, pontosMax[g] / 10 + 1) * 10;
		return h;
	}

	private void SaveHorse(HorseData h)
	{
		// Key prefix such as "cavalo7_". LoadHorse reads the same names, so a field added here
		// must also be read there.
		string k = "cavalo" + h.id + "_";
		PlayerPrefs.SetString(k + "nome", h.nome);
		PlayerPrefs.SetString(k + "raca", h.raca);
		PlayerPrefs.SetString(k + "textura", h.textura);
		PlayerPrefs.SetString(k + "textureBase", h.textureBase);
		PlayerPrefs.SetInt(k + "genero", h.genero);
		PlayerPrefs.SetInt(k + "grupo", h.grupo);
		PlayerPrefs.SetFloat(k + "push", h.push);
		PlayerPrefs.SetFloat(k + "resistencia", h.resistencia);
		PlayerPrefs.SetFloat(k + "vitalidade", h.vitalidade);
		PlayerPrefs.SetInt(k + "valor", h.valor);
		PlayerPrefs.SetInt(k + "corVar", h.corVar);
		PlayerPrefs.SetInt(k + "paiId", h.paiId);
		PlayerPrefs.SetInt(k + "maeId", h.maeId);
		PlayerPrefs.SetInt(k + "pontos", h.pontos);
		PlayerPrefs.SetInt(k + "pushPlus", h.pushPlus);
		PlayerPrefs.SetInt(k + "vitalidadePlus", h.vitalidadePlus);
		PlayerPrefs.SetInt(k + "resistenciaPlus", h.resistenciaPlus);
	}

	private HorseData LoadHorse(int id)
	{
		string k = "cavalo" + id + "_";
		// Fields that SaveHorse does not write keep whatever a new HorseData starts with.
		HorseData h = new HorseData();
		h.id = id;
		h.nome = PlayerPrefs.GetString(k + "nome");
		h.raca = PlayerPrefs.GetString(k + "raca");
		h.textura = PlayerPrefs.GetString(k + "textura");
		h.textureBase = PlayerPrefs.GetString(k + "textureBase");
		h.genero = PlayerPrefs.GetInt(k + "genero");
		h.grupo = PlayerPrefs.GetInt(k + "grupo");
		h.push = PlayerPrefs.GetFloat(k + "push");
		h.resistencia = PlayerPrefs.GetFloat(k + "resistencia");
		h.vitalidade = PlayerPrefs.GetFloat(k + "vitalidade");
		h.valor = PlayerPrefs.GetInt(k + "valor");
		h.corVar = PlayerPrefs.GetInt(k + "corVar");
		h.paiId = PlayerPrefs.GetInt(k + "paiId");
		h.maeId = PlayerPrefs.GetInt(k + "maeId");
		h.pontos = PlayerPrefs.GetInt(k + "pontos");
		h.pushPlus = PlayerPrefs.GetInt(k + "pushPlus");
		h.vitalidadePlus = PlayerPrefs.GetInt(k + "vitalidadePlus");
		h.resistenciaPlus = PlayerPrefs.GetInt(k + "resistenciaPlus");
		return h;
	}
}
