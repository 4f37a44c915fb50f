/*
 * Runs the stable screen: up to five horse models stand in a row, the view slides between them, a
 * panel shows the stats of the one in focus, and buttons sell, breed or leave. OnGUI fills the
 * model list and calls SetHorses on its first pass. The arrow buttons change idxCorrent and set
 * isMoving, and Update then slides this object along x to the target model and calls
 * SetHorseCorrent to load that horse's stats. Selling takes two presses, driven by estadoUI
 * through SetEstado. The first press asks for confirmation and relabels the buttons; the second
 * sells, saves and returns to the menu.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Scene_Stable : MonoBehaviour {
	
	public GUISkin customSkin;
	public GUISkin customSkin2 ;
	
	public Texture2D someTexture;
	public Texture2D btndel;
	public Texture2D btnmais;
	public Texture2D btnsetaL;
	public Texture2D btnsetaR;
	
	public Texture2D uniform;

	public Transform horse1;
	public Transform horse2;
	public Transform horse3;
	public Transform horse4;
	public Transform horse5;

	/// <summary>
	/// The five model transforms in slot order; slot i shows playerHorses[i].
	/// </summary>
	private Array cavalos;
	/// <summary>
	/// The horse whose stats are shown; it is null when the slot in focus has no horse.
	/// </summary>
	private HorseData cavaloCorrent;
	private int idxCorrent;
	private Vector3 posTarget;
	private bool  isMoving;
	
	private Array playerHorses;
	
	/// <summary>
	/// The height of horse1 at setup; every shown model is put back at this y.
	/// </summary>
	private float yOriginal;
	
	//campos dos cavalos
	private int idHorse;
	private string nome;
	private string raca;
	private float push;
	private float resit;
	private float vita;
	private float preco;
	/// <summary>
	/// 0 is the normal screen and 1 is waiting for sale confirmation; it is set only through
	/// SetEstado.
	/// </summary>
	private int estadoUI;
	private string btnSellLabel = "Sell Horse";
	private string btnOkLabel = "Ok" ;

	private string msg;

	public Scene_Stable()
	{
		btnSellLabel = "Sell Horse";
		btnOkLabel = "Ok" ;
	}

	// Use this for initialization
	public void Awake ()
	{
		
		SetShader();
		
	}
	
	// Use this for initialization
	public void Start ()
	{
		// The full version is marked whenever the HORSEPACK preference key exists, whatever its
		// value.
		if(PlayerPrefs.HasKey(GameData.HORSEPACK))
		{
			GameData.Instance.isFull = true;
		}
		else
		{
			GameData.Instance.isFull = false;
		}
	}
	
	// Update is called once per frame
	public void Update ()
	{
		
		if(isMoving)
		{
			// Moves at 20 units per second toward the target model and stops about 0.3 units short
			// of its x, from either side. For a target at x 10 approached from 5, it stops once
			// past 9.7, and the horse's stats load only then.
			Transform targetTransform = cavalos[idxCorrent] as Transform;	
			
			float speed = 20;

			if (transform.position.x > targetTransform.position.x)
				speed = -20;

			Vector3 pos = transform.position;
			pos.x = transform.position.x + speed * Time.deltaTime;
			transform.position = pos;

			if (speed > 0)
			{
				if (transform.position.x > (targetTransform.position.x-0.3f))
				{
					
					isMoving = false;
					SetHorseCorrent(idxCorrent);
				}
			}
			else
			{
				if (transform.position.x < (targetTransform.position.x-0.3f))
				{
					SetHorseCorrent(idxCorrent);
					isMoving = false;
					
				}
			}

		}
	}
	
	public GUISkin customSkin24;
	public GUISkin customSkin32;
	
	public void OnGUI ()
	{
		if(GameData.Instance.isIpad3)
			GUI.skin = customSkin32;
		else if(GameData.Instance.isRetina)
			GUI.skin = customSkin24;
		else
			GUI.skin = customSkin;
		
		// On the first GUI pass the models are gathered in slot order and placed before anything
		// is drawn.
		if (cavalos == null)
		{
			msg = string.Empty;

			isMoving = false;
			cavalos = new Array();
			cavalos.push(horse1);
			cavalos.push(horse2);
			cavalos.push(horse3);
			cavalos.push(horse4);
			cavalos.push(horse5);

			SetHorses();
		}
		
		GUI.Box (new Rect(Screen.width / 10 * 0.1f,  Screen.height / 10 * 7.5f, Screen.width/10 * 9,  Screen.height / 10 * 2), string.Empty);
		GUI.Box (new Rect(Screen.width / 10 * 0.1f,  Screen.height / 10*0.5f, Screen.width * 0.22f, Screen.height /10 * 5), string.Empty);
		GUI.Box (new Rect(Screen.width / 10 * 7f,  Screen.height / 10*0.5f, Screen.width/10 * 3,  Screen.height / 10 * 1), "Money: $" + GameData.Instance.userData.playerData.cash);
		GUI.Box (new Rect(Screen.width / 10 * 0.1f,  Screen.height / 10*0.5f, Screen.width * 0.22f,  Screen.height / 10 * 1), nome);
		
		GUI.Label(new Rect(Screen.width /10 * 0.2f, Screen.height / 10 * 7.4f, Screen.width /10 * 9f, Screen.height / 10 * 1.2f),msg);
		
		if(GUI.Button(new Rect(Screen.width /10 *7,Screen.height /10 *  8.3f,Screen.width /10 *  2,Screen.height / 10 * 1.2f), btnOkLabel))
		{ 
				this.audio.Play();
			
			// In the normal state Ok leaves for the menu; in the confirm state it sells the horse
			// in focus, saves and then leaves.
			if (estadoUI == 0)
			{
				Application.LoadLevel("Scene_Menu");
				
			}
			else
			{
				if (cavaloCorrent != null)
				{
					GameData.Instance.userData.playerData.SellHorse(cavaloCorrent);
					GameData.Instance.SaveData();
				
					Application.LoadLevel("Scene_Menu");
				}
			}

		}
		if(GUI.Button(new Rect(Screen.width /10 *0.8f,Screen.height /10 *8.3f,Screen.width /10 *3,Screen.height / 10 * 1.2f), btnSellLabel))
		{
			this.audio.Play();
			
			if (estadoUI == 0)
			{
				// The sale is refused when no horse is in focus or when it would leave the player
				// with none. Only otherwise does the screen switch to the confirm state. In the
				// confirm state this button acts as Cancel.
				if (cavaloCorrent == null)
				{
					msg = "Horse is not selected";
					
				}
				else if (GameData.Instance.userData.playerData.GetNumHorses() < 2)
				{
					msg = "you must keep at least one horse";
				}
				else
				{
					msg = "You confirm the sale?";
					SetEstado(1);
				}
			}
			else
			{
				SetEstado(0);
			}
		}
		if (estadoUI == 0)
		{
			if (GUI.Button(new Rect(Screen.width /10 * 3.9f, Screen.height /10 *8.3f,Screen.width /10 *3,Screen.height / 10 * 1.2f), "Breeding"))
			{
				// Without the full version, breeding is blocked once the player owns two or more
				// horses.
				if ((!GameData.Instance.isFull) && (GameData.Instance.userData.playerData.GetNumHorses() > 1))
					msg = "Full version required to get more than 2 horses.";
				else
					Application.LoadLevel("Scene_Breed");
			}
		}
			
		if (GUI.Button (new Rect (Screen.width /10 *7, Screen.height / 10 * 5.5f,Screen.width /10 * 1, Screen.height / 10 * 1.2f), btnsetaL))
		{
			this.audio.Play();
			// Left stops at slot 0 and right at slot 4, whatever the number of owned horses, and
			// an empty slot shows no stats.
			if (idxCorrent > 0)
			{	
				idxCorrent--;
				isMoving = true;
			}
		}
		if(GUI.Button (new Rect (Screen.width /10 * 8.5f, Screen.height / 10 *5.5f,Screen.width /10 *1, Screen.height / 10 * 1.2f), btnsetaR))
		{
			this.audio.Play();
			if (idxCorrent < 4)
			{
				idxCorrent ++;
				isMoving = true;
			}
		}
		
		// Stats are drawn inside this group, so the rectangles below are relative to it. A bonus
		// value appears in green beside its stat when it is above zero.
		GUI.BeginGroup (new Rect(Screen.width / 10 * 0.1f, Screen.height / 10 * 2.5f,Screen.width * 0.23f, Screen.height/10 * 6));
		
		if (cavaloCorrent != null)
		{
			GUI.Box(new Rect(Screen.width /10 * 0, Screen.height /10 * 0, Screen.width * 0.22f, Screen.height / 10 * 1), string.Empty + raca);
			GUI.Box(new Rect(Screen.width /10 * 0, Screen.height /10 * 1, Screen.width * 0.22f, Screen.height / 10 * 1), "Push: " + push);
			if (cavaloCorrent.pushPlus > 0)
			{
				GUI.contentColor = Color.green;
				GUI.Label(new Rect (110, Screen.height /10 *1, 40, Screen.height / 10 * 1), "+" + cavaloCorrent.pushPlus);
				GUI.contentColor = Color.white;
			}
			GUI.Box(new Rect(Screen.width /10 * 0,  Screen.height /10 * 2, Screen.width * 0.22f, Screen.height / 10 * 1), "Vital.: " + vita);
			if (cavaloCorrent.vitalidadePlus > 0)
			{
				GUI.contentColor = Color.green;
				GUI.Label(new Rect (110, Screen.height /10 *2, 40, Screen.height / 10 * 1), "+" + cavaloCorrent.vitalidadePlus);
				GUI.contentColor = Color.white;
			}
			GUI.Box(new Rect(Screen.width /10 * 0, Screen.height /10 * 3, Screen.width * 0.22f, Screen.height /10 * 1), "Resist:" + resit);
			if (cavaloCorrent.resistenciaPlus > 0)
			{
				GUI.contentColor = Color.green;
				GUI.Label(new Rect (110, Screen.height /10 *3, 40, Screen.height / 10 * 1), "+" + cavaloCorrent.resistenciaPlus);
				GUI.contentColor = Color.white;
			}
			GUI.Box(new Rect(Screen.width /10 * 0, Screen.height /10 * 4, Screen.width * 0.22f, Screen.height /10 * 1), "Value: " + preco);
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// All five models are lifted to y 1000 to hide them. Each slot with an owned horse is then
	/// brought back to horse1's original height, textured and animated. Slots past the horse count
	/// stay hidden.
	/// </summary>
	public void SetHorses()
	{
		playerHorses = GameData.Instance.userData.playerData.GetHorses();

		Texture2D tex;
		HorseData ht;
		
		yOriginal = horse1.position.y;
		
		int ypos = 1000;
				
		horse1.position = new Vector3(horse1.position.x, ypos, horse1.position.z);
		horse2.position = new Vector3(horse2.position.x, ypos, horse2.position.z);
		horse3.position = new Vector3(horse3.position.x, ypos, horse3.position.z);
		horse4.position = new Vector3(horse4.position.x, ypos, horse4.position.z);
		horse5.position = new Vector3(horse5.position.x, ypos, horse5.position.z);
		
		// Clears the focus before moving it to the first horse, so with no horses nothing stays
		// selected.
		SetHorseCorrent(-1);
		
		if (playerHorses.length > 0)
		{
			horse1.position = new Vector3(horse1.position.x, yOriginal, horse1.position.z);
			SetHorseCorrent(0);
			ht = playerHorses [0] as HorseData;
			
			tex = (Texture2D)Resources.Load("Textures/Cavalos/" + ht.textura, typeof(Texture2D));			
			
			// Here a paiId of 0 uses SetTextureToHorse2, and any other value uses
			// SetTextureToHorse.
			if (ht.paiId == 0)
				GameUtil.SetTextureToHorse2(horse1,ht);
			else
				GameUtil.SetTextureToHorse(horse1,ht);	

			SetAnimation(horse1);		
		}
		
		if (playerHorses.length > 1)
		{
			horse2.position = new Vector3(horse2.position.x, yOriginal, horse2.position.z);

			ht = playerHorses [1] as HorseData;

			tex = (Texture2D)Resources.Load("Textures/Cavalos/" + ht.textura, typeof(Texture2D));
			
			
			if (ht.paiId == 0)
				GameUtil.SetTextureToHorse2(horse2,ht);
			else
				GameUtil.SetTextureToHorse(horse2,ht);
			
			SetAnimation(horse2);
		}
		
		if (playerHorses.length > 2)
		{
			horse3.position = new Vector3(horse3.position.x, yOriginal, horse3.position.z);
			
			ht = playerHorses [2] as HorseData;
			
			
			tex = (Texture2D)Resources.Load("Textures/Cavalos/" + ht.textura, typeof(Texture2D));
			
			
			if (ht.paiId == 0)
				GameUtil.SetTextureToHorse2(horse3,ht);
			else
				GameUtil.SetTextureToHorse(horse3,ht);

			SetAnimation(horse3);
		}
		
		if (playerHorses.length > 3)
		{
			horse4.position = new Vector3(horse4.position.x, yOriginal, horse4.position.z);
			
			ht = playerHorses [3] as HorseData;
			
			
			tex = (Texture2D)Resources.Load("Textures/Cavalos/" + ht.textura, typeof(Texture2D));
			
			
			if (ht.paiId == 0)
				GameUtil.SetTextureToHorse2(horse4,ht);
			else
				GameUtil.SetTextureToHorse(horse4,ht);
			
			SetAnimation(horse4);
		}
		
		if (playerHorses.length > 4)
		{
			horse5.position = new Vector3(horse5.position.x, yOriginal, horse5.position.z);
			
			ht = playerHorses [4] as HorseData;
			
			
			tex = (Texture2D)Resources.Load("Textures/Cavalos/" + ht.textura, typeof(Texture2D));
			
			
			if (ht.paiId == 0)
				GameUtil.SetTextureToHorse2(horse5,ht);
			else
				GameUtil.SetTextureToHorse(horse5,ht);
			
			SetAnimation(horse5);
		}

	}
	
	/// <summary>
	/// Resets to the normal state and clears every shown field first, so an index below 0 or past
	/// the last horse leaves an empty panel. Otherwise each raw attribute becomes a display value
	/// through GameUtil.GetValorFromPercent, using the GameData base value and 100 plus the
	/// attribute. Vitality is then multiplied by 100, and Value comes from GetValorVenda.
	/// </summary>
	public void SetHorseCorrent(int aIdx)
	{
		SetEstado(0);
		
		cavaloCorrent = null;
		
		idHorse = 0;
		nome = string.Empty;
		raca = string.Empty;
		push = 0;
		resit = 0;
		vita = 0;
		preco = 0;
		
		if (aIdx < 0) return;
		if (aIdx > (playerHorses.length-1)) return;
		
		cavaloCorrent = playerHorses [aIdx] as HorseData;
		idHorse = cavaloCorrent.id;
		nome = cavaloCorrent.nome;
		
		raca = cavaloCorrent.raca;
		
		push = cavaloCorrent.push;
		resit = cavaloCorrent.resistencia;
		vita = cavaloCorrent.vitalidade;
		preco = cavaloCorrent.GetValorVenda();
		
		vita = GameUtil.GetValorFromPercent(GameData.Instance.vitalidadeBase , (100 + vita) ) * 100;
		resit = GameUtil.GetValorFromPercent(GameData.Instance.resistenciaBase , (100 + resit) );
		push =	GameUtil.GetValorFromPercent(GameData.Instance.pushMaxBase , (100 + push) );

		int maxAtt = GameUtil.GetMaxAtt(cavaloCorrent);
		int attTotal = GameUtil.GetAttTotal(cavaloCorrent);
		
		// This message is set after SetEstado has cleared msg, so it survives the reset.
		if (attTotal < maxAtt)
			msg = "This horse can get attribute pts. in training";
		else
			msg = string.Empty;
	}
	
	public void SetEstado(int aEstado)
	{
		// Only state 0 clears msg, so the confirmation prompt set just before SetEstado(1) stays
		// on screen.
		estadoUI = aEstado;
		
		if (estadoUI == 0)
		{
			msg = string.Empty;
			btnSellLabel = "Sell Horse";
			btnOkLabel = "Ok" ;
		}
		else
		{
			btnSellLabel = "Cancel";
			btnOkLabel = "Confirm" ;
		}
		
	}
	
	public void SetAnimation(Transform aHorse)
	{
		foreach (AnimationState state in aHorse.animation) {
			// Each state gets a random speed between 0.5 and 1.7, so the models idle at differing
			// speeds.
			state.speed = Random.Range(0.5f,1.7f);
			aHorse.animation.CrossFade("idle");
			
		}
	}
	
	public void SetShader()
	{
		int useShader = 1;
		
		if (PlayerPrefs.HasKey("usashader"))
			useShader = PlayerPrefs.GetInt("usashader");
	}
}
