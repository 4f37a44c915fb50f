using UnityEngine;

/// <summary>
/// One horse, in the market or the player's. push, resistencia and vitalidade are percent offsets
/// over GameData's base values; the *Plus points are earned in training.
/// </summary>
[System.Serializable]
public class HorseData
{
	public int id;
	public string nome = string.Empty;
	public string raca = string.Empty;
	// 0 female, 1 male
	public int genero;
	public int grupo;
	public float push;
	public float resistencia;
	public float vitalidade;
	public int valor;
	public string textura = string.Empty;
	public string textureBase = string.Empty;
	public Texture2D textureBreed;
	public int corVar;
	public int paiId;
	public int maeId;
	public int pontos;
	public int pushPlus;
	public int vitalidadePlus;
	public int resistenciaPlus;

	//-----per race
	public int posicao;
	public int pontosEvento;
	public float premio;
	public float raceSeconds;
	public int currentLap;
	public float startTimer;
	public float LastSeconds;
	public float BestSeconds;
	public float currentSeconds;

	/// <summary>
	/// A horse sells for 70% of its value.
	/// </summary>
	public float GetValorVenda()
	{
		return valor * 0.7f;
	}
}
