/*
 * Ranking scene: Start copies every horse from the three GameData groups into arCavalos and sorts
 * the list by points, and OnGUI draws it in a scroll view from last to first, so the highest score
 * appears at rank 1. Horses the player owns are drawn in green, touch drags move the scroll
 * position by hand, and OK returns to the menu.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Scene_Ranking : MonoBehaviour
{

	public  GUISkin customSkin;

	public  GUISkin customSkin2;

	private bool iniciado;

	public  Texture2D textureBG;

	private string msg;

	public Vector2 scrollVec;

	public UnityScript.Lang.Array arCavalos;

	public  GUISkin customSkin24;

	public  GUISkin customSkin32;

	public virtual void Start()
	{
		arCavalos = new UnityScript.Lang.Array();
		int i;
		HorseData c;
		for (i = 0; i < GameData.Instance.cavalosG3.length; i++)
		{
			c = (HorseData)(GameData.Instance.cavalosG3[i]);
			arCavalos.Push(c);
		}
		for (i = 0; i < GameData.Instance.cavalosG2.length; i++)
		{
			c = (HorseData)(GameData.Instance.cavalosG2[i]);
			arCavalos.Push(c);
		}
		for (i = 0; i < GameData.Instance.cavalosG1.length; i++)
		{
			c = (HorseData)(GameData.Instance.cavalosG1[i]);
			arCavalos.Push(c);
		}
		// ArrayList.Adapter wraps arCavalos so the sort reorders that list in place, ascending by
		// points through HorseComparer.
		ArrayList.Adapter(arCavalos).Sort(new HorseComparer());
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
		GUI.Label((new Rect(((Screen.width/10)*4f), ((Screen.height/10)*0.1f), ((Screen.width/10)*2), (0.9f)*((Screen.height/10)))), "Rank");
		Rect position = new Rect(((Screen.width/10)*0.1f), ((Screen.height/10)*1.1f), ((Screen.width/10)*9f), ((Screen.height/10)*7));
		// The content height is 0.7 of a screen tenth per horse, matching the row step below; with
		// 20 horses it is 14 tenths, twice the 7-tenth view.
		Rect viewRect = new Rect(0, 0, ((Screen.width/10)*8.5f), ((Screen.height/10)*(arCavalos.length*0.7f)));
		// maxScroll is the largest scroll offset. When the content is shorter than the view, it is
		// negative, and the clamp then pins the scroll position to that negative value.
		float maxScroll = viewRect.height - position.height;
		scrollVec = GUI.BeginScrollView(position, scrollVec, viewRect);
		HorseData cHorse = null;
		int linha = 0;
		string text;
		// Walking from the end of the ascending list puts the highest points at the top; linha
		// counts rows from 0 there, giving the displayed rank linha + 1.
		for (int i = arCavalos.length - 1; i >= 0; i--)
		{
			cHorse = (HorseData)arCavalos[i];
			if (GameData.Instance.userData.playerData.IdIsHorsePlayer(cHorse.id))
			{
				GUI.contentColor = Color.green;
			}
			else
			{
				GUI.contentColor = Color.white;
			}
			text = (linha + 1).ToString();
			GUI.Label(new Rect(0, ((Screen.height/10)*(linha*0.7f)), ((Screen.width/10)*4f), ((Screen.height/10)*0.7f)), text + " " + cHorse.nome);
			GUI.Label(new Rect(((Screen.width/10)*4.2f), ((Screen.height/10)*(linha*0.7f)), ((Screen.width/10)*2), (0.7f)*((Screen.height/10))), cHorse.pontos.ToString());
			linha++;
		}
		foreach (Touch cptouch in Input.touches)
		{
			if (cptouch.phase == TouchPhase.Moved)
			{
				// A touch drag scrolls the list directly. Touch y grows upward, so adding the drag
				// makes the list follow the finger, and the offset is clamped to 0..maxScroll.
				scrollVec.y = scrollVec.y + cptouch.deltaPosition.y;
				if (scrollVec.y < 0)
				{
					scrollVec.y = 0;
				}
				if (scrollVec.y > maxScroll)
				{
					scrollVec.y = maxScroll;
				}
			}
		}
		GUI.EndScrollView();
		if (GUI.Button(new Rect(((Screen.width/10)*4.5f), ((Screen.height/10)*8.5f), ((Screen.width/10)*1.5f), (1.5f)*((Screen.height/10))), "OK"))
		{
			audio.Play();
			Application.LoadLevel("Scene_Menu");
		}
	}

	/// <summary>
	/// Returns a negative number when a has fewer points, zero on a tie and a positive number
	/// otherwise, which makes the sort ascending.
	/// </summary>
	public static int Compare(HorseData a, HorseData b)
	{
		return a.pontos - b.pontos;
	}

	/// <summary>
	/// Adapts the static Compare to the non-generic IComparer that ArrayList.Sort takes.
	/// </summary>
	private class HorseComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return Scene_Ranking.Compare((HorseData)x, (HorseData)y);
		}
	}

	public Scene_Ranking()
	{
		scrollVec = Vector2.zero;
	}
}
