/*
 * Holds lap timing fields and formats seconds as minutes:seconds:milliseconds; its trigger and GUI
 * handlers are empty.
 */
using UnityEngine;

[System.Serializable]
public class Timer1 : MonoBehaviour {
	public float startTimer;
	public float currentSeconds;
	public int currentlap;
	public float LastSeconds;
	public float BestSeconds;
	public bool corridaIniciada;
	public Font font;
	
	public void Awake()
	{
		
		currentlap = 0; 
		BestSeconds = 999;
		corridaIniciada = false;
	}
	 
	public void OnTriggerEnter(Collider car)
	{
	}
	
	/// <summary>
	/// For t = 75.25, minutes is 1, seconds is 15 and millisecs is 75250 mod 1000 = 250, giving
	/// 01:15:250.
	/// </summary>
	public string secondsToTime(float t)
	{
		int minutes = (int)Mathf.Floor(t/60);
		int seconds = (int)Mathf.Floor(t- minutes*60);
		int millisecs = (int)(t*1000);
		millisecs %= 1000;
		
		return (minutes.ToString("00") + ":" + seconds.ToString("00") + ":" + millisecs.ToString("000"));
	}
	
	public void OnTriggerExit(Collider car)
	{
	}	
	
	public void OnGUI () {
	}
}
