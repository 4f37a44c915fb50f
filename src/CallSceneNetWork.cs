/*
 * Unity component declaring private string, float and int fields and a counter; its Start method
 * runs no code.
 */
using UnityEngine;

public class CallSceneNetWork : MonoBehaviour {
	
	private string nome;  
	private string textura;  
	private float vitalidade;
	private float resistencia;
	private float push;	 
	private int uniforme;
	
	private int flagCount = 0;
	
	void Start () {
		
	}
}
