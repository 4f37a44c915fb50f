/*
 * Shows the title screen: Start stores the display flags in GameData, sets up the ad service and
 * rolls whether ads show, and the Start button loads or creates the save and opens Scene_SelChar.
 */
using UnityEngine;
using System;

[Serializable]
public class Scene_Entering : MonoBehaviour
{
	public Texture2D someTexture;


	public GUISkin customSkin;
	public GUISkin customSkin24;
	public GUISkin customSkin32;

	public void  Start (){

		GameData.GetInstance().isRetina = GameUtil.GetIsRetina();
		GameData.GetInstance().isIpad3 = GameUtil.GetIsPad3();

	ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
	ChartboostAndroid.setImpressionsUseActivities(true);
		
		// Range(1f,10f) is a float, so about five ninths of launches set mostraads to 0 and the
		// rest to 1.
		float live = UnityEngine.Random.Range(1f,10f);
		if(live >= 5)
			PlayerPrefs.SetInt("mostraads",0);
		else
			PlayerPrefs.SetInt("mostraads",1);
	}

	public void  OnGUI (){
		

		
		if(GameData.Instance.isIpad3)
			GUI.skin = customSkin32;
		else
		if(GameData.Instance.isRetina)
			GUI.skin = customSkin24;
		else
			GUI.skin = customSkin;


		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height) ,someTexture);

		// The button's top and height are scaled from screen width, not height.
		if(GUI.Button(new Rect(Screen.width/10*7,(Screen.width/10*1.5f), Screen.width/10*1.5f, (Screen.width/10*1)),"Start")){
			audio.Play();
			GameData.GetInstance().LoadOrCreate();
			UnityEngine.Application.LoadLevel("Scene_SelChar");
		}
		
	}
}
