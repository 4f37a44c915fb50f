using UnityScript.Lang;

/// <summary>
/// The player: money, races, profile choices and the ids of the owned horses.
/// </summary>
[System.Serializable]
public class PlayerData
{
	public float cash = 650f;
	public int corridas;
	public int vitorias;
	public int uniforme = 1;
	// 0 buttons, 1 tilt
	public int usaAcceleromter;
	public Array cavalos = new Array();

	public int GetNumHorses()
	{
		return cavalos.length;
	}

	/// <summary>
	/// The owned horses, found in GameData's groups, in the order they were bought.
	/// </summary>
	public Array GetHorses()
	{
		Array horses = new Array();
		foreach (int id in cavalos)
		{
			foreach (HorseData c in GameData.Instance.GetCavalos())
			{
				if (c.id == id)
					horses.Push(c);
			}
		}
		return horses;
	}

	public bool IdIsHorsePlayer(int aId)
	{
		return cavalos.Contains(aId);
	}

	public void ByHorse(int aId, float aPreco)
	{
		cavalos.Push(aId);
		cash = cash - aPreco;
	}

	/// <summary>
	/// The horse goes back to the market and the player gets its sale value.
	/// </summary>
	public void SellHorse(HorseData aHorse)
	{
		cavalos.Remove(aHorse.id);
		cash = cash + aHorse.GetValorVenda();
	}
}
