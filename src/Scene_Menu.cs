/*
 * Main menu scene: each frame it picks a GUI skin by display type, draws a full-screen background,
 * and offers Quit, More Apps, an optional ad button and six buttons that load other scenes. Start
 * sets GameData.Instance.isFull from whether the HORSEPACK key exists in PlayerPrefs, and only
 * when that is false can an interstitial be shown. The results scene sets the "mostraads" pref to
 * 1, and ShowInterstitalInvoked clears it only once an ad is actually shown, so each results visit
 * leads to at most one automatic ad. The menu body is hidden while IABControl.showMenu is false.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Scene_Menu : MonoBehaviour
{

	public  GUIStyle guibtn;

	public  GUIStyle guibtn2;

	public  GUISkin customSkin;

	public  Texture2D someTexture;

	public  Texture2D btndel;

	public  Texture2D btnmais;

	public  Texture2D btnsetaL;

	public  Texture2D btnsetaR;

	public  Texture2D gc;

	public  Texture2D uniform;

	public  GUISkin customSkin24;

	public  GUISkin customSkin32;

	/// <summary>
	/// Set while the menu is hidden, so the first frame after IABControl.showMenu turns true
	/// reloads cash from PlayerPrefs once instead of every frame.
	/// </summary>
	private bool lerGrana;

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
		ChartboostAndroid.cacheMoreApps();
		if (!GameData.Instance.isFull)
		{
			int mostraAds = 0;
			if (PlayerPrefs.HasKey("mostraads"))
			{
				mostraAds = PlayerPrefs.GetInt("mostraads");
			}
			if (mostraAds == 1)
			{
				ChartboostAndroid.cacheInterstitial("horsesfree");
				// ShowInterstitalInvoked runs 1.5 s later and shows the ad only if it is cached by
				// then; otherwise nothing is shown and "mostraads" stays 1.
				Invoke("ShowInterstitalInvoked", 1.5f);
			}
		}
	}

	private void ShowInterstitalInvoked()
	{
		if (ChartboostAndroid.hasCachedInterstitial("horsesfree"))
		{
			PlayerPrefs.SetInt("mostraads", 0);
			ChartboostAndroid.showInterstitial("horsesfree");
		}
		// A fresh cache request follows every attempt, whether or not an ad was shown, so a later
		// call can find one ready.
		ChartboostAndroid.cacheInterstitial("horsesfree");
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
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), someTexture);
		if (!IABControl.showMenu)
		{
			lerGrana = true;
		}
		else
		{
			if (lerGrana)
			{
				lerGrana = false;
				if (PlayerPrefs.HasKey("cash"))
				{
					GameData.GetInstance().userData.playerData.cash = PlayerPrefs.GetFloat("cash");
				}
			}
			if (GUI.Button(new Rect((Screen.width * 0.1f), (Screen.height * 0.01f), (Screen.width * 0.09f), (Screen.height * 0.09f)), "Quit"))
			{
				Application.Quit();
			}
			if (GUI.Button(new Rect((Screen.width * 0.2f), (Screen.height * 0.01f), (Screen.width * 0.14f), (Screen.height * 0.09f)), "More Apps"))
			{
				if (ChartboostAndroid.hasCachedMoreApps())
				{
					ChartboostAndroid.showMoreApps();
				}
				ChartboostAndroid.cacheMoreApps();
			}
			// isFull is tested first, so for full-version players this button is never drawn.
			if ((!GameData.Instance.isFull && GUI.Button(new Rect((Screen.width * 0.35f), (Screen.height * 0.01f), (Screen.width * 0.16f), (Screen.height * 0.09f)), "3rd party apps")))
			{
				if (!ChartboostAndroid.hasCachedInterstitial("horsesfree"))
				{
					ChartboostAndroid.cacheInterstitial("horsesfree");
				}
				Invoke("ShowInterstitalInvoked", 1);
			}
			// Screen.width/10 is integer division, so the group origin snaps to tenths. At 800 px
			// wide, grupoX is 80 * 5.2 = 416.
			float grupoX = (Screen.width/10)*5.2f;
			float grupoY = (Screen.height/10)*2.4f;
			GUI.BeginGroup(new Rect((grupoX), (grupoY), (Screen.width/10*4), (Screen.height/10*8)));
			if (GUI.Button(new Rect((Screen.width/10*0), (Screen.height/10*0), (Screen.width/10*4), (Screen.height/10*1)), "Stable "))
			{
				audio.Play();
				Application.LoadLevel("Scene_Stable");
			}
			if (GUI.Button(new Rect((Screen.width/10*0), (Screen.height/10*1), (Screen.width/10*4), (Screen.height/10*1)), "Buy Horse"))
			{
				audio.Play();
				Application.LoadLevel("Scene_Purchase");
			}
			if (GUI.Button(new Rect((Screen.width/10*0), (Screen.height/10*2), (Screen.width/10*4), (Screen.height/10*1)), "Horse Ranking"))
			{
				audio.Play();
				Application.LoadLevel("Scene_Ranking");
			}
			if (GUI.Button(new Rect((Screen.width/10*0), (Screen.height/10*3), (Screen.width/10*4), (Screen.height/10*1)), "Profile"))
			{
				audio.Play();
				Application.LoadLevel("Scene_SelChar");
			}
			if (GUI.Button(new Rect((Screen.width/10*0), (Screen.height/10*4), (Screen.width/10*4), (Screen.height/10*1)), "Training"))
			{
				audio.Play();
				// fluxoEstado is 0 for training here and 1 for a racing event below, set in both
				// cases before the next scene loads.
				GameData.Instance.fluxoEstado = 0;
				Application.LoadLevel("Scene_SelectHorse");
			}
			// This button sits at 5.4 tenths rather than 5, leaving a gap under Training.
			if (GUI.Button(new Rect((Screen.width/10*0), (Screen.height/10*5.4f), (Screen.width/10*4), (Screen.height/10*1)), "Racing Event"))
			{
				audio.Play();
				GameData.Instance.fluxoEstado = 1;
				Application.LoadLevel("Scene_SelectEvent");
			}
			GUI.EndGroup();
		}
	}

	public Scene_Menu()
	{
	}
}
