using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// A race: an event of the list (tipo 1) or a training run (tipo 0). It holds the runners, the lap
/// order, the arrivals and the event's record, and settles points, prizes and the fee at the end.
/// </summary>
[System.Serializable]
public class EventoData
{
	public string id = string.Empty;
	public string nome = string.Empty;
	public string textureBG = string.Empty;
	public string cena = string.Empty;
	public int custo;
	public int premio;
	public int voltas;
	public int grupo;
	// 1 event, 0 training
	public int tipo;
	// 0 countdown, 1 running, 3 over
	public int estado;
	public int voltaCorrente = 1;
	public int pontuacaoMedia;
	public string nomeMelhorTempo = string.Empty;
	public float melhorTempo;
	public Array cavalos = new Array();
	public Array ordemVolta = new Array();
	public Array ordemChegada = new Array();
	public Array uniformes = new Array();
	public HorseData cavaloPlayer;

	public void createEvento(string aId, string aNome, string aTextureBG, string aCena, int aCusto, int aPremio, int aVoltas, int aGrupo)
	{
		id = aId;
		nome = aNome;
		textureBG = aTextureBG;
		cena = aCena;
		custo = aCusto;
		premio = aPremio;
		voltas = aVoltas;
		grupo = aGrupo;
		tipo = 1;
	}

	/// <summary>
	/// One lap alone with the horse on the training track.
	/// </summary>
	public void createTreino(HorseData aHorse)
	{
		id = "treino";
		nome = "Training";
		cena = "Scene_Training";
		voltas = 1;
		tipo = 0;
		cavaloPlayer = aHorse;
	}

	/// <summary>
	/// Reads the record and registers the runners: the first seven horses of the event's group that
	/// the player does not own.
	/// </summary>
	public void LoadEvent()
	{
		if (PlayerPrefs.HasKey(id + "_nomeMelhorTempo"))
		{
			nomeMelhorTempo = PlayerPrefs.GetString(id + "_nomeMelhorTempo");
			melhorTempo = PlayerPrefs.GetFloat(id + "_melhorTempo");
		}
		Array grupoCavalos = GameData.Instance.cavalosG3;
		if (grupo == 1)
			grupoCavalos = GameData.Instance.cavalosG1;
		else if (grupo == 2)
			grupoCavalos = GameData.Instance.cavalosG2;
		cavalos = new Array();
		int soma = 0;
		foreach (HorseData c in grupoCavalos)
		{
			if (cavalos.length == 7 || GameData.Instance.userData.playerData.IdIsHorsePlayer(c.id))
				continue;
			c.currentLap = 1;
			c.raceSeconds = 0;
			cavalos.Push(c);
			soma += c.pontos;
		}
		ordemVolta = new Array();
		ordemVolta.AddRange(cavalos);
		ordemChegada = new Array();
		if (cavalos.length > 0)
			pontuacaoMedia = soma / cavalos.length;
	}

	/// <summary>
	/// The horse has completed a lap: it moves ahead of the runners that have completed fewer.
	/// </summary>
	public void CavaloCompletaVolta(HorseData aHorse)
	{
		voltaCorrente = aHorse.currentLap;
		ordemVolta.Remove(aHorse);
		int idx = 0;
		while (idx < ordemVolta.length && ((HorseData)ordemVolta[idx]).currentLap >= aHorse.currentLap)
			idx++;
		ordemVolta.Insert(idx, aHorse);
	}

	/// <summary>
	/// The horse arrives. When it is the player's the race is over: the others follow in lap order
	/// with no time, and the event settles points, prizes, the fee, the record and saves the game.
	/// </summary>
	public void CavaloEnd(HorseData aHorse)
	{
		Chegada(aHorse);
		if (aHorse != cavaloPlayer)
			return;
		foreach (HorseData c in ordemVolta)
		{
			if (!ordemChegada.Contains(c))
				Chegada(c);
		}
		estado = 3;
		PlayerData player = GameData.Instance.userData.playerData;
		for (int i = 0; i < ordemChegada.length; i++)
		{
			HorseData c = (HorseData)ordemChegada[i];
			c.pontosEvento = 0;
			c.premio = 0;
			if (tipo == 0)
				continue;
			c.pontosEvento = 10 * (ordemChegada.length - i);
			c.pontos += c.pontosEvento;
			if (i < 3)
				c.premio = premio / (float)(1 << i);
		}
		if (tipo == 1)
		{
			player.cash = player.cash - custo + cavaloPlayer.premio;
			player.corridas++;
			if (cavaloPlayer.posicao == 1)
				player.vitorias++;
			if (nomeMelhorTempo == string.Empty || cavaloPlayer.raceSeconds < melhorTempo)
			{
				nomeMelhorTempo = cavaloPlayer.nome;
				melhorTempo = cavaloPlayer.raceSeconds;
				PlayerPrefs.SetString(id + "_nomeMelhorTempo", nomeMelhorTempo);
				PlayerPrefs.SetFloat(id + "_melhorTempo", melhorTempo);
			}
		}
		GameData.Instance.SaveData();
	}

	private void Chegada(HorseData aHorse)
	{
		ordemChegada.Push(aHorse);
		aHorse.posicao = ordemChegada.length;
	}
}
