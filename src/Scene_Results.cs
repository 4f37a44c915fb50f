/*
 * Race results scene: lists the selected event's finishers in arrival order with time, score and
 * prize, highlights the player's horse in green, and returns to the menu on OK. Awake also sets
 * the "mostraads" pref to 1, which the menu scene reads to show an interstitial on its next start.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Scene_Results : MonoBehaviour
{

	public  GUISkin customSkin;

	public  GUISkin customSkin2;

	public  Texture2D textureBG;

	private string msg;

	private float playerTime;

	private int timeSent;

	public  GUISkin customSkin24;

	public  GUISkin customSkin32;

	public virtual void Awake()
	{
		playerTime = 0f;
		timeSent = 0;
		PlayerPrefs.SetInt("mostraads", 1);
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
		if (textureBG != null)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), textureBG);
		}
		float larguraGrupo = (Screen.width/10*9.8f);
		float alturaGrupo = (Screen.height/10)*8;
		// All rows are placed in tenths of the group size rather than the screen, so the table
		// scales with larguraGrupo and alturaGrupo.
		GUI.BeginGroup(new Rect((((Screen.width/10))*0.5f), (((Screen.height/10))*0.1f), larguraGrupo, alturaGrupo));
		GUI.contentColor = Color.yellow;
		Color backgroundColor = GUI.backgroundColor;
		// Only the alpha is lowered, to 0.3; GUI.backgroundColor stays changed for everything
		// drawn after it in this OnGUI call, including the OK button.
		backgroundColor.a = 0.3f;
		GUI.backgroundColor = backgroundColor;
		GUI.Box(new Rect(0f, 0f, larguraGrupo, alturaGrupo), string.Empty);
		GUI.Label(new Rect((larguraGrupo/10)*2, (alturaGrupo/10)*0.1f, (larguraGrupo/10)*6, (alturaGrupo/10)*0.8f), GameData.Instance.eventoSel.nome + " Results");
		HorseData cHorse = null;
		float linhaY = 0.9f;
		int colocacao;
		GUI.Label(new Rect((larguraGrupo/10)*0, (alturaGrupo/10)*linhaY, (larguraGrupo/10)*3f, (alturaGrupo/10)*0.8f), " Horse ");
		GUI.Label(new Rect((larguraGrupo/10)*3, (alturaGrupo/10)*linhaY, (larguraGrupo/10)*2.4f, (alturaGrupo/10)*0.8f), " Time ");
		GUI.Label(new Rect((larguraGrupo/10)*5.5f, (alturaGrupo/10)*linhaY, (larguraGrupo/10)*2.4f, (alturaGrupo/10)*0.8f), " Score ");
		GUI.Label(new Rect((larguraGrupo/10)*7.5f, (alturaGrupo/10)*linhaY, (larguraGrupo/10)*2.4f, (alturaGrupo/10)*0.8f), " Prize ");
		for (int i = 0; i < GameData.Instance.eventoSel.ordemChegada.length; i++)
		{
			cHorse = (HorseData)(GameData.Instance.eventoSel.ordemChegada[i]);
			if (cHorse.id == GameData.Instance.eventoSel.cavaloPlayer.id)
			{
				// playerTime keeps the raceSeconds of the player's horse as the rows are drawn.
				playerTime = cHorse.raceSeconds;
				GUI.contentColor = Color.green;
			}
			else
			{
				GUI.contentColor = Color.white;
			}
			colocacao = i + 1;
			// The title and header use rows 0.1 and 0.9, so finishers start at 2 tenths and step
			// by 0.8: the third finisher (i = 2) sits at 3.6.
			linhaY = i*0.8f + 2;
			GUI.Label(new Rect((larguraGrupo/10)*0, (alturaGrupo/10)*linhaY, (larguraGrupo/10)*3f, (alturaGrupo/10)*0.8f), string.Empty + colocacao + ": " + cHorse.nome);
			// Every finisher gets a time label; one that arrived with no time shows "-".
			GUI.Label(new Rect((larguraGrupo/10)*3, (alturaGrupo/10)*linhaY, (larguraGrupo/10)*2.4f, (alturaGrupo/10)*0.8f), secondsToTime(cHorse.raceSeconds));
			GUI.Label(new Rect((larguraGrupo/10)*5.5f, (alturaGrupo/10)*linhaY, (larguraGrupo/10)*2.4f, (alturaGrupo/10)*0.8f), "+ " + cHorse.pontosEvento);
			GUI.Label(new Rect((larguraGrupo/10)*7.5f, (alturaGrupo/10)*linhaY, (larguraGrupo/10)*2.4f, (alturaGrupo/10)*0.8f), cHorse.premio.ToString("0.00"));
		}
		GUI.EndGroup();
		if (GUI.Button(new Rect((Screen.width/10*4.5f), (Screen.height/10*8.5f), (Screen.width/10*1.5f), (Screen.height/10*1.5f)), "OK"))
		{
			audio.Play();
			Application.LoadLevel("Scene_Menu");
		}
	}

	/// <summary>
	/// Formats seconds as minutes:seconds:milliseconds with two, two and three digits. Example:
	/// 75.4 gives minutes 1, seconds 15 and 75400 % 1000 = 400, so "01:15:400".
	/// </summary>
	public virtual string secondsToTime(float t)
	{
		string result;
		if (t == 0)
		{
			result = "-";
		}
		else
		{
			int minutes = (int)Mathf.Floor(t/60);
			int seconds = (int)Mathf.Floor(t - minutes*60);
			int millisecs = (int)(t*1000);
			millisecs = millisecs%1000;
			result = minutes.ToString("00") + ":" + seconds.ToString("00") + ":" + millisecs.ToString("000");
		}
		return result;
	}

	public Scene_Results()
	{
	}
}
