/*
 * Horse shop scene: shows one horse for sale at a time from one of three GameData groups, with its
 * computed stats on a walking model, and lets the player step through horses, switch group and
 * buy. The constructor starts on group 3; Awake calls GetDataFromHorse, which finds cavalos null,
 * loads that group through SetGroup, and skips forward past any horse the player already owns. The
 * arrow buttons change idxCorrent before calling GetDataFromHorse, so that method does the
 * wrapping and skipping, and a purchase goes through PlayerData.ByHorse, GameData.SaveData and a
 * return to the menu.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Scene_Purchase : MonoBehaviour
{

	public  Transform modelo;

	public  GUISkin customSkin;

	public  GUISkin customSkin2;

	public  Texture2D someTexture;

	public  Texture2D btndel;

	public  Texture2D btnmais;

	public  Texture2D btnsetaL;

	public  Texture2D btnsetaR;

	public  Texture2D uniform;

	private int idxCorrent;

	private int idHorse;

	private string nome;

	private string raca;

	private float push = 0f;

	private float resit = 0f;

	private float vita = 0f;

	private float preco = 0f;

	private string groupLabel;

	private int groupSel;

	private string groupOp1;

	private string groupOp2;

	private string msg;

	private UnityScript.Lang.Array cavalos;

	private string genero;

	public  GUISkin customSkin24;

	public  GUISkin customSkin32;

	public virtual void Awake()
	{
		idxCorrent = 0;
		GetDataFromHorse(1);
		foreach (AnimationState state in modelo.animation)
		{
			state.speed = 1f;
		}
		modelo.animation.Play("walk");
		SetShader();
	}

	public virtual void Start()
	{
		if (PlayerPrefs.HasKey(GameData.HORSEPACK))
		{
			GameData.Instance.isFull = true;
		}
		else
		{
			GameData.Instance.isFull = false;
		}
	}

	/// <summary>
	/// Wraps out-of-range groups, so 0 becomes 3 and 4 becomes 1, then selects that group's horse
	/// list, resets the index to the first horse and stores the other two group numbers as strings.
	/// </summary>
	public virtual void SetGroup(int aGroup)
	{
		groupSel = aGroup;
		if (groupSel < 1)
		{
			groupSel = 3;
		}
		else
		{
			if (groupSel > 3)
			{
				groupSel = 1;
			}
		}
		groupLabel = "Group " + groupSel;
		if (groupSel == 3)
		{
			cavalos = GameData.Instance.cavalosG3;
			idxCorrent = 0;
			groupOp1 = "2";
			groupOp2 = "1";
		}
		else
		{
			if (groupSel == 2)
			{
				cavalos = GameData.Instance.cavalosG2;
				idxCorrent = 0;
				groupOp1 = "3";
				groupOp2 = "1";
			}
			else
			{
				if (groupSel == 1)
				{
					cavalos = GameData.Instance.cavalosG1;
					idxCorrent = 0;
					groupOp1 = "3";
					groupOp2 = "2";
				}
			}
		}
	}

	/// <summary>
	/// Loads the horse at idxCorrent into the display fields, wrapping the index at both ends; when
	/// the player already owns that horse it steps by dir and tries again, so dir also decides
	/// which way owned horses are skipped. Example with four horses: from index 0 the left arrow
	/// makes it -1, which wraps to 3, and if horse 3 is owned the next try is index 2.
	/// </summary>
	public virtual void GetDataFromHorse(int dir)
	{
		msg = string.Empty;
		if (cavalos == null)
		{
			SetGroup(3);
		}
		if (idxCorrent > cavalos.length - 1)
		{
			idxCorrent = 0;
		}
		if (idxCorrent < 0)
		{
			idxCorrent = cavalos.length - 1;
		}
		HorseData cHorse = (HorseData)cavalos[idxCorrent];
		if (GameData.Instance.userData.playerData.IdIsHorsePlayer(cHorse.id))
		{
			idxCorrent = idxCorrent + dir;
			GetDataFromHorse(dir);
		}
		else
		{
			idHorse = cHorse.id;
			nome = cHorse.nome;
			raca = cHorse.raca;
			push = cHorse.push;
			resit = cHorse.resistencia;
			vita = cHorse.vitalidade;
			preco = cHorse.valor;
			genero = "Male";
			if (cHorse.genero == 0)
			{
				genero = "Female";
			}
			// Each horse stat is added to 100 and passed with the matching GameData base value to
			// GameUtil.GetValorFromPercent; vitality alone is then multiplied by 100 for display.
			vita = GameUtil.GetValorFromPercent(GameData.Instance.vitalidadeBase, 100 + vita) * 100;
			resit = GameUtil.GetValorFromPercent(GameData.Instance.resistenciaBase, 100 + resit);
			push = GameUtil.GetValorFromPercent(GameData.Instance.pushMaxBase, 100 + push);
			Texture2D cTexture = (Texture2D)Resources.Load("Textures/Cavalos/" + cHorse.textura, typeof(Texture2D));
			// A paiId of 0 selects SetTextureToHorse2, and any other value selects
			// SetTextureToHorse, to dress the model.
			if (cHorse.paiId == 0)
			{
				GameUtil.SetTextureToHorse2(modelo, cHorse);
			}
			else
			{
				GameUtil.SetTextureToHorse(modelo, cHorse);
			}
		}
	}

	public virtual void OnGUI()
	{
		if (GameData.Instance.isIpad3)
		{
			GUI.skin = customSkin32;
		}
		else
		{
			if (GameData.Instance.isRetina)
			{
				GUI.skin = customSkin24;
			}
			else
			{
				GUI.skin = customSkin;
			}
		}
		GUI.Box(new Rect((Screen.width/10*0.5f), (Screen.height/10*8), (Screen.width/10*9), (Screen.height/10*2)), string.Empty);
		GUI.Box(new Rect((Screen.width/10*0.5f), (Screen.height/10*0.5f), (Screen.width/10*3), (Screen.height/10*5)), string.Empty);
		GUI.Box(new Rect((Screen.width/10*0.7f), (Screen.height/10*8.7f), (Screen.width/10*2), (Screen.height/10*1)), groupLabel);
		GUI.Label((new Rect(((Screen.width/10)*0.7f), ((Screen.height/10)*0.7f), ((Screen.width/10)*3), (1.1f)*((Screen.height/10)))), nome);
		GUI.Label((new Rect(((Screen.width/10)*0.7f), ((Screen.height/10)*1.75f), ((Screen.width/10)*3), (0.9f)*((Screen.height/10)))), genero);
		GUI.Box(new Rect((Screen.width/10*7), (Screen.height/10*0.5f), (Screen.width/10*3), (Screen.height/10*1)), "Money: $" + GameData.Instance.userData.playerData.cash);
		if (GUI.Button(new Rect((Screen.width/10*2.7f), (Screen.height/10*8.7f), (Screen.width/10*2), (Screen.height/10*1)), btnsetaR))
		{
			audio.Play();
			// Steps the group downward (3, 2, 1, then back to 3) and loads that group's first
			// unowned horse.
			SetGroup(groupSel - 1);
			GetDataFromHorse(1);
		}
		GUI.Label((new Rect(((Screen.width/10)*3.5f), ((Screen.height/10)*7.8f), ((Screen.width/10)*5.5f), (1.2f)*((Screen.height/10)))), msg);
		if (GUI.Button(new Rect((Screen.width/10*5.3f), (Screen.height/10*8.7f), (Screen.width/10*1.8f), (Screen.height/10*1)), "Cancel"))
		{
			audio.Play();
			Application.LoadLevel("Scene_Menu");
		}
		if (GUI.Button(new Rect((Screen.width/10*7.4f), (Screen.height/10*8.7f), (Screen.width/10*1.8f), (Screen.height/10*1)), "Buy"))
		{
			// Checks run in this order and stop at the first failure: a player without the full
			// version who already owns more than one horse is refused, then the price must not
			// exceed cash, then anyone owning five or more horses is refused.
			if (!GameData.Instance.isFull && GameData.Instance.userData.playerData.GetNumHorses() > 1)
			{
				msg = "Full version required to buying another horse.";
			}
			else
			{
				if (preco > GameData.Instance.userData.playerData.cash)
				{
					msg = "You need more money.";
				}
				else
				{
					if (GameData.Instance.userData.playerData.GetNumHorses() > (5 - 1))
					{
						msg = "The limit is 5 horses";
					}
					else
					{
						audio.Play();
						// The purchase is saved through GameData.SaveData before the menu loads.
						GameData.Instance.userData.playerData.ByHorse(idHorse, preco);
						GameData.Instance.SaveData();
						Application.LoadLevel("Scene_Menu");
					}
				}
			}
		}
		if (GUI.Button(new Rect((Screen.width/10*7), (Screen.height/10*6.5f), (Screen.width/10*1), (Screen.height/10*1.2f)), btnsetaL))
		{
			audio.Play();
			idxCorrent--;
			GetDataFromHorse(-1);
		}
		if (GUI.Button(new Rect((Screen.width/10*8.5f), (Screen.height/10*6.5f), (Screen.width/10*1), (Screen.height/10*1.2f)), btnsetaR))
		{
			audio.Play();
			idxCorrent++;
			GetDataFromHorse(1);
		}
		GUI.BeginGroup(new Rect((Screen.width/10*0.5f), (Screen.height/10*2.5f), (Screen.width/10*4), (Screen.height/10*7)));
		GUI.Box(new Rect((Screen.width/10*0), (Screen.height/10*0), (Screen.width/10*3), (Screen.height/10*1)), string.Empty + raca);
		GUI.Box(new Rect((Screen.width/10*0), (Screen.height/10*1), (Screen.width/10*3), (Screen.height/10*1)), "Push:  " + push);
		GUI.Box(new Rect((Screen.width/10*0), (Screen.height/10*2), (Screen.width/10*3), (Screen.height/10*1)), "Vital.:  " + vita);
		GUI.Box(new Rect((Screen.width/10*0), (Screen.height/10*3), (Screen.width/10*3), (Screen.height/10*1)), "Resist:  " + resit);
		GUI.Box(new Rect((Screen.width/10*0), (Screen.height/10*4), (Screen.width/10*3), (Screen.height/10*1)), "Value:  " + preco);
		GUI.EndGroup();
	}

	public virtual void SetShader()
	{
	}

	public Scene_Purchase()
	{
		groupLabel = "Group 3";
		groupSel = 3;
	}
}
