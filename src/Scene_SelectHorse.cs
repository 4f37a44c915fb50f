/*
 * Shows the player's owned horses one at a time on a single model and hands the chosen one to the
 * next step. OnGUI loads the horse list on its first call, and SetIdxCorrent then repaints the
 * model with that horse's coat and the player's uniform. Seleciona acts on the shared GameData
 * flow state. In state 0 it builds a training event and loads the training scene. In state 1 it
 * fills the event already selected and loads that event's scene. In state 2 it broadcasts the
 * horse's name, texture and summed stats to every GameObject.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Scene_SelectHorse : MonoBehaviour {
	
	public GUISkin customSkin ;
	public GUISkin customSkin2 ;
	
	public Texture2D btnsetaR;
	public Transform horse1;
	
	private string msg = string.Empty;
	
	private string nome;
     
	private Array playerHorses;
	private int idxCorrent;
	private HorseData hd;
	
	// Use this for initialization
	public void Start ()
	{	
		// Every animation state on the model runs at normal speed, and the model cross-fades to
		// the idle clip.
		foreach (AnimationState state in horse1.animation) {
			state.speed = 1f;
			horse1.animation.CrossFade("idle");
		}
		
		SetShader();
	}
	
	// Update is called once per frame
	public void Update ()
	{
		
	}
	
	public GUISkin customSkin24;
	public GUISkin customSkin32;
		
	public void OnGUI ()
	{
		// The horse list is read on the first GUI pass, and the first horse is shown then.
		if (playerHorses == null)
		{
			Setup();
			SetIdxCorrent(0);
		}
		
		// The skin follows the device flags, and the iPad 3 check takes priority over the Retina
		// check.
		if(GameData.Instance.isIpad3)
			GUI.skin = customSkin32;
		else if(GameData.Instance.isRetina)
			GUI.skin = customSkin24;
		else
			GUI.skin = customSkin;
		
		GUI.Box (new Rect (Screen.width / 10 * 0.5f, Screen.height / 10 * 7.5f, Screen.width / 10 * 9, Screen.height / 10 * 2), string.Empty);

		GUI.Label(new Rect(Screen.width / 10 *0.6f, Screen.height / 10 * 7.1f,Screen.width / 10 * 8.5f, Screen.height / 10 * 1.2f),msg);
		
		GUI.Box (new Rect (Screen.width / 10 * 0.5f, Screen.height / 10 *1, Screen.width / 10 * 3, Screen.height / 10 *1), nome);
		
		// The right arrow advances, and SetIdxCorrent wraps past the end: with three horses, index
		// 2 goes to 3 and back to 0.
		if (GUI.Button (new Rect (Screen.width / 10 * 8.5f,Screen.height / 10 * 6, Screen.width / 10 * 1, Screen.height / 10 * 1.2f), btnsetaR)) {
			this.audio.Play();
			SetIdxCorrent(idxCorrent+1);
				
		}
		
		if (GUI.Button (new Rect (Screen.width / 10 * 7, Screen.height / 10 * 8.1f, Screen.width / 10 * 2, Screen.height / 10 * 1.2f), "Select")) {	
				this.audio.Play();
				Seleciona();

		}
		if (GUI.Button (new Rect (Screen.width / 10 * 1, Screen.height / 10 * 8.1f, Screen.width / 10 * 3, Screen.height / 10 * 1.2f), "Cancel")) {
				this.audio.Play();
				Application.LoadLevel("Scene_Menu");
		}
		
		
	}

	public void Setup()
	{
		playerHorses = GameData.Instance.userData.playerData.GetHorses();
	}
	
	/// <summary>
	/// Only the high side is clamped, so an index above the last horse becomes 0. With no horses
	/// the index becomes -1 and hd is left unchanged; on a first call it stays null, so Seleciona
	/// does nothing.
	/// </summary>
	public void SetIdxCorrent(int aIdx)
	{
		if (playerHorses.length < 1)
		{
			idxCorrent = -1;
			msg = "you need to buy a horse";
		}
		else
		{
			if (aIdx > (playerHorses.length-1))
				idxCorrent = 0;
			else
				idxCorrent = aIdx;

			hd = playerHorses [idxCorrent] as HorseData;
			nome = hd.nome;

			Texture2D textura = (Texture2D)Resources.Load("Textures/Cavalos/" + hd.textura, typeof(Texture2D));
			
			// A horse with paiId 0 gets its texture put straight on the main material; any other
			// horse goes through GameUtil.SetTextureToHorse2.
			if (hd.paiId == 0)
			{
				horse1.FindChild("Cylinder_001").renderer.material.mainTexture = textura;
				
			}
			else
			{
				GameUtil.SetTextureToHorse2(horse1,hd);
			}
			//aumento de uniforme
			if(horse1.FindChild("Cylinder_001").renderer.materials.Length > 1)
			{
				// When the model has a second material, that material takes the jockey uniform
				// texture picked by the player's uniforme number.
				textura =  (Texture2D)Resources.Load("Textures/Jokeys/jk0" + GameData.Instance.userData.playerData.uniforme, typeof(Texture2D));
				horse1.FindChild("Cylinder_001").renderer.materials[1].mainTexture = textura;
			}
			//fim aumento de uniforme
			
			
			
			if (GameData.Instance.fluxoEstado == 0)
			{
				// The message is updated only in flow state 0; in other states it keeps its
				// earlier text.
				int maxAtt = GameUtil.GetMaxAtt(hd);
				int attTotal = GameUtil.GetAttTotal(hd);
				
				if (attTotal < maxAtt)
					msg = "This horse can get attribute pts. in training";
				else
					msg = string.Empty;
			}
		}
	}

	public void Seleciona()
	{
		// Without a shown horse, for example when the player owns none, selecting has no effect.
		if (hd == null)
			return;
		
		if (GameData.Instance.fluxoEstado == 0)
		{
			GameData.Instance.eventoSel = new EventoData();
			GameData.Instance.eventoSel.createTreino(hd);
			
			// aumento de uniforme cria lista
			GameData.Instance.eventoSel.uniformes=  new Array();
			// Builds the list of uniform numbers 1 to 8 except the player's own; with uniforme 3
			// it holds 1, 2, 4, 5, 6, 7, 8.
			for(int contador = 1; contador<9; contador++)
			{
				if(contador!=GameData.Instance.userData.playerData.uniforme)
				{
				GameData.Instance.eventoSel.uniformes.push(contador);
				} 
			} // fim aumento de uniforme
				
			
			
			
			
			
			
			Application.LoadLevel("Scene_Training");
		}
		else if (GameData.Instance.fluxoEstado == 1)
		{
			// Flow state 1 expects eventoSel to be set already; the shown horse is attached to it
			// with posicao set to -1.
			GameData.Instance.eventoSel.cavaloPlayer = hd;
			GameData.Instance.eventoSel.cavaloPlayer.posicao = -1;
			// aumento de uniforme cria lista
			GameData.Instance.eventoSel.uniformes=  new Array();
			// Same uniform list as in the training branch.
			for(int contador = 1; contador<9; contador++)
			{
				if(contador!=GameData.Instance.userData.playerData.uniforme)
			{
				GameData.Instance.eventoSel.uniformes.push(contador);
			} 
		} // fim aumento de uniforme
			
			Application.LoadLevel(GameData.Instance.eventoSel.cena);
		}
		else if (GameData.Instance.fluxoEstado == 2)
		{
			// A horse with a nonzero paiId sends textureBase instead of textura.
			string s = hd.textura;
			if (hd.paiId != 0)
				s = hd.textureBase;

			// Every GameObject gets each message, and DontRequireReceiver lets objects without a
			// matching method ignore it. Stats are sent as base plus bonus, so push 10 and
			// pushPlus 2 send 12.
			foreach (GameObject go in FindObjectsOfType(typeof(GameObject))) {
				go.SendMessage("SetHorseNome",hd.nome,SendMessageOptions.DontRequireReceiver);
				go.SendMessage("SetUniforme",GameData.Instance.userData.playerData.uniforme,SendMessageOptions.DontRequireReceiver);
				go.SendMessage("SetHorseTextura",s,SendMessageOptions.DontRequireReceiver);
				go.SendMessage("SetHorseVita",(hd.vitalidade+hd.vitalidadePlus),SendMessageOptions.DontRequireReceiver);
				go.SendMessage("SetHorseResist",(hd.resistencia+hd.resistenciaPlus),SendMessageOptions.DontRequireReceiver);
				go.SendMessage("SetHorsePush",(hd.push+hd.pushPlus),SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public void SetShader()
	{
		// The usashader preference defaults to 1, and only 0 switches the main material to the
		// Self-Illumin/Diffuse shader. A second material, when present, gets that shader either
		// way.
		int useShader = 1;
		
		if (PlayerPrefs.HasKey("usashader"))
			useShader = PlayerPrefs.GetInt("usashader");
		
		if (useShader == 0)
		{
			
			horse1.FindChild("Cylinder_001").renderer.material.shader = Shader.Find("Self-Illumin/Diffuse");	
		}
		//aumento de uniforme
		if(horse1.FindChild("Cylinder_001").renderer.materials.Length > 1)
			horse1.FindChild("Cylinder_001").renderer.materials[1].shader = Shader.Find("Self-Illumin/Diffuse");
		//aumento de uniforme
	}

	
}
