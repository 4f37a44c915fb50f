/*
 * Runs the breeding screen as a four-step flow held in estado: pick a female (0), pick a male (1),
 * name the foal (2), then confirm (3). SetGroup fills cavalos with the chosen group's horses of
 * the needed gender. GetDataFromHorse copies the horse at idxCorrent into the display fields and
 * the rent totals. OnGUI's buttons move between horses, groups and steps. From step 2 on,
 * CreateTexture gives the foal its look and Update walks and grows the male model, and confirming
 * runs DoBreed, which rolls the foal from its parents, charges valorTotal and saves.
 */
using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;

[Serializable]
public class Scene_Breed : MonoBehaviour
{
	public Transform modelo;
	public Transform modeloMare;
	public GUISkin customSkin;
	public GUISkin customSkin2;
	public Texture2D someTexture;
	public Texture2D btndel;
	public Texture2D btnmais;
	public Texture2D btnsetaL;
	public Texture2D btnsetaR;
	public Texture2D uniform;
	/// <summary>
	/// Index into cavalos of the horse on show; arrow buttons move it past either end and
	/// GetDataFromHorse wraps it back.
	/// </summary>
	int idxCorrent;
	int idHorse;

	string nome;
	string raca;
	float push;
	float resit;
	float vita;
	float preco;

	string groupLabel = "Group 3";
	int groupSel = 3;

	string groupOp1;
	string groupOp2;

	string msg;


	/// <summary>
	/// Current list of horses to pick from, already filtered by group, gender and ownership in
	/// GetCavalos.
	/// </summary>
	Array cavalos;
	string genero;

	Array playerHorses;

	/// <summary>
	/// Step of the flow: 0 female, 1 male, 2 naming, 3 confirm; SetEstado and OnGUI branch on it.
	/// </summary>
	int estado;

	string msgUp;

	int maxGroup = 3;
	int valorBreed;
	int valorMale;
	int valorFemale;
	int valorTotal;
	string btnOkLabel;
	
	HorseData mare;
	HorseData stallion;

	/// <summary>
	/// The foal being built; its maeId and paiId are filled as each parent is picked, and DoBreed
	/// stores it.
	/// </summary>
	HorseData breedHorse;

	string breedNome = "My Horse";


	public GUISkin customSkin24;
	public GUISkin customSkin32;

	void Awake()
	{
		breedHorse = new HorseData();
		breedHorse.nome = "My Horse";
		breedHorse.genero = 0;

		// Range(0,10) gives 0..9, so values 5..9 make the foal male (genero 1) half the time.
		int x = UnityEngine.Random.Range(0,10);

		if(x >= 5)
			breedHorse.genero = 1;

		// Fee by breeds already done: 0 uses the first-breed price, 1 the base price, 2..7 twice
		// it, 8..19 three times, 20 or more five times; later checks override earlier ones.
		valorBreed = GameUtil.VALOR_BREED;

		if(GameData.Instance.numBreeds == 0)
			valorBreed = GameUtil.VALOR_FIRST_BREED;

		if(GameData.Instance.numBreeds > 1)
			valorBreed = GameUtil.VALOR_BREED*2;

		if(GameData.Instance.numBreeds > 7)
			valorBreed = GameUtil.VALOR_BREED*3;

		if(GameData.Instance.numBreeds > 19)
			valorBreed = GameUtil.VALOR_BREED*5;

		valorMale = 0;
		valorFemale = 0;

		playerHorses = GameData.Instance.userData.playerData.GetHorses();

		// Group 4 ("My Horses") is only reachable when the player owns at least one horse.
		if(playerHorses.length > 0)
			maxGroup = 4;
		else
			maxGroup = 3;

		SetEstado(0);


		idxCorrent	=0;
		
		GetDataFromHorse(1);

		// Random speeds keep the two models from walking in step.
		foreach (AnimationState state in modelo.animation)
		{
			state.speed = UnityEngine.Random.Range(0.2f,1.2f);
		}
		
		foreach (AnimationState state in modeloMare.animation)
		{
			state.speed = UnityEngine.Random.Range(0.2f,1.2f);
		}
		
		modelo.animation.Play("walk");
		modeloMare.animation.Play("walk");
	}

	public void  SetEstado (int aEstado){
		estado = aEstado;
		// The cylinder is shown again on every step change and hidden only in steps 2 and 3.
		modeloMare.FindChild("Cylinder_001").renderer.active = true;
		if(aEstado == 0){
			msgUp = "Select the Female";
			btnOkLabel = "Select";


			// Starts on the player's own horses; SetGroup falls back to group 3 if none match.
			SetGroup(4);
		}
		else if(aEstado == 1){
			msgUp = "Select the Male";
			btnOkLabel = "Select";

			SetGroup(4);
			// Without own horses SetGroup(4) wraps to a market group without showing its first male.
			GetDataFromHorse(1);
		}
		else if(aEstado == 2){
			msgUp = string.Empty;
			btnOkLabel = "Next";

			GetDataFromHorse(1);

			modeloMare.FindChild("Cylinder_001").renderer.active = false;
			
			foreach (AnimationState state in modelo.animation)
			{
				state.speed = 0.8f;
				modelo.animation.CrossFade("run");
			}

			// Places the male model far back at z 90 so Update can walk it forward to z 0.6.
			Vector3 pos = modelo.position;
			pos.z = 90;
			pos.x = 2;
			modelo.position = pos;

			Vector3 scale = modelo.localScale;
			scale.z = 100;
			scale.y = 100;
			scale.x = 60;
			modelo.localScale = scale;

			modeloMare.FindChild("Cylinder_001").renderer.active = false;

			CreateTexture();
		}
		else if(aEstado == 3){
			msgUp = string.Empty;
			btnOkLabel = "Confirm";
			modeloMare.FindChild("Cylinder_001").renderer.active = false;
		}

	}

	public void SetGroup(int aGroup){

		groupSel = aGroup;
		// Wraps the group number, so going below 1 gives maxGroup and going above maxGroup gives
		// 1.
		if(groupSel < 1)
			groupSel = maxGroup;
		if(groupSel > maxGroup)
			groupSel = 1;

		groupLabel = "Group "+groupSel;

		if(groupSel == 3){
			cavalos = GameData.Instance.cavalosG3;
			// Step 0 wants females, every later step males.
			if(estado == 0)
				cavalos = GetCavalos(cavalos,false);
			else 
				cavalos = GetCavalos(cavalos,true);
			
			idxCorrent = 0;
			
			groupOp1 = "2";
			groupOp2 = "1";
		}
		
		if(groupSel == 2){
			cavalos = GameData.Instance.cavalosG2;
			if(estado == 0)
				cavalos = GetCavalos(cavalos,false);
			else 
				cavalos = GetCavalos(cavalos,true);
			
			idxCorrent = 0;
			
			groupOp1 = "3";
			groupOp2 = "1";
		}
		
		if(groupSel == 1){
			cavalos = GameData.Instance.cavalosG1;
			if(estado == 0)
				cavalos = GetCavalos(cavalos,false);
			else 
				cavalos = GetCavalos(cavalos,true);
			
			idxCorrent = 0;
			
			groupOp1 = "3";
			groupOp2 = "2";
		}

		if(groupSel == 4){
			idxCorrent = 0;
			if(estado == 0)
				cavalos = GetCavalos(playerHorses,false);
			else 
				cavalos = GetCavalos(playerHorses,true);
			
			// With no matching own horses the call recurses into group 3, which sets its own label
			// and list.
			if(cavalos.length < 1)
				SetGroup(3);
			else
				groupLabel = "My Horses";

			idxCorrent = 0;
			
			GetDataFromHorse(1);
			
			
			
		}

	}
	


	/// <summary>
	/// Builds a new list of horses of one gender from aArray; aMales true keeps genero 1, false
	/// keeps genero 0. Outside group 4 it drops any horse the player owns, so only market horses
	/// can be rented.
	/// </summary>
	public Array GetCavalos(Array aArray, bool aMales){
		
		HorseData cavalo = null;
		
		Array cavalos = new Array();
		
		for (int i = 0; i < aArray.length; i++) {
			cavalo = aArray[i] as HorseData;
			
			if(groupSel != 4 && GameData.Instance.userData.playerData.IdIsHorsePlayer(cavalo.id))
			{
				continue;
			}
			
			if(aMales){
				if(cavalo.genero == 1)
					cavalos.Push(cavalo);
			}else if(cavalo.genero == 0)
				cavalos.Push(cavalo);
		}
		
		return cavalos;
	}
	
	public void  GetDataFromHorse ( int dir  ){

		msg = "";

		if(cavalos == null)
			SetGroup(3);

		// Wraps the index: with 3 horses, 3 becomes 0 and -1 becomes 2.
		if(idxCorrent > (cavalos.length-1))
			idxCorrent = 0;
		
		if(idxCorrent < 0)
			idxCorrent = (cavalos.length-1);

		HorseData cavalo = cavalos[idxCorrent] as HorseData;

		// In the naming step the foal itself is shown instead of a listed horse.
		if(estado == 2)
			cavalo = breedHorse;

		idHorse = cavalo.id;
		
		nome 	= cavalo.nome;
		raca 	= cavalo.raca;
		push 	= cavalo.push;
		resit	= cavalo.resistencia;
		vita 	= cavalo.vitalidade;
		preco 	= cavalo.valor;

		// Own horses cost nothing to use; market horses rent at 30% of their value, e.g. 1000
		// gives 300.
		if(groupSel == 4)
			preco = 0;
		else
		preco = preco *0.3f;

		// Only the parent being picked in this step updates its rent, so the other total stays
		// fixed.
		if(estado == 0)
			valorFemale = (int)preco;
		else if(estado == 1)
			valorMale = (int)preco;

		CalculeTotal();
		
		genero = "Male";
		if(cavalo.genero == 0)
			genero = "Female";

		// Stats are stored as offsets and passed as 100 plus the offset against the game-wide
		// base, e.g. push -10 passes 90.
		vita = GameUtil.GetValorFromPercent(GameData.Instance.vitalidadeBase,(100+vita))*100;
		resit = GameUtil.GetValorFromPercent(GameData.Instance.resistenciaBase,(100+resit));
		push = GameUtil.GetValorFromPercent(GameData.Instance.pushMaxBase,(100+push));

		Texture2D horseTexture = (Texture2D)Resources.Load("Textures/Cavalos/"+cavalo.textura, typeof(Texture2D)); // uses the Resources folder
		
		if(estado == 0)
			GameUtil.SetTextureToHorse2(modeloMare,cavalo);
		else if(estado == 1)
			GameUtil.SetTextureToHorse2(modelo,cavalo);

		// Remembers the picked parent and links its id into the foal.
		if(estado == 0){
			mare = cavalo;
			breedHorse.maeId = mare.id;
		}
		else if(estado == 1){
			stallion = cavalo;
			breedHorse.paiId = stallion.id;
		}
		

	}


	public void  Update (){


		// Runs only from the naming step on, after SetEstado(2) has moved and shrunk the model.
		if(estado >= 2){

		// At 30 units per second the walk from z 90 takes about three seconds, then the model
		// idles.
		if( modelo.position.z <= 0.6f){
			foreach (AnimationState state in modelo.animation)
			{
				state.speed = 0.8f;
				modelo.animation.CrossFade("idle");
			}
		}else{
			Vector3 pos = modelo.position;
			pos.z -= (30 * Time.deltaTime);
			modelo.position = pos;
		}

		// Each axis grows 10 units per second up to 170: y and z from 100 take about seven
		// seconds, x from 60 about eleven.
		if(modelo.localScale.z < 170){
			Vector3 scale = modelo.localScale;
			scale.z += (10 * Time.deltaTime);
			modelo.localScale = scale;
		}
		if(modelo.localScale.y < 170){
			Vector3 scale = modelo.localScale;
			scale.y += (10 * Time.deltaTime);
			modelo.localScale = scale;
		}
		if(modelo.localScale.x < 170){
			Vector3 scale = modelo.localScale;
			scale.x += (10 * Time.deltaTime);
			modelo.localScale = scale;
		}
		}

	}

	public void  OnGUI (){

		// Skin by display: iPad 3 first, then retina, else the default.
		if(GameData.Instance.isIpad3)
			GUI.skin = customSkin32;
		else
		if(GameData.Instance.isRetina)
			GUI.skin = customSkin24;
		else
			GUI.skin = customSkin;

		GUI.Label(new Rect(Screen.width/10*0.5f, (Screen.height/10*0), (Screen.width/10*4), (Screen.height/10*1.1f)), msgUp);

		if(estado == 2){
			GUI.Label(new Rect(Screen.width*0.69f,Screen.height/10*7, Screen.width*0.09f, (Screen.height*0.09f)), "Name");
			breedNome = GUI.TextField ( new Rect(Screen.width*0.79f,Screen.height/10*7, Screen.width*0.2f, (Screen.height*0.09f)) , breedNome );
			breedHorse.nome = breedNome;
		}

		GUI.Box(new Rect(Screen.width/10*0.1f, (Screen.height/10)*8, (Screen.width/10*94),( Screen.height/10*2)), "");
		
		GUI.Box(new Rect(Screen.width/10*0.1f, (Screen.height/10)*1.1f, (Screen.width/10*3),( Screen.height/10*5)), "");

		if(estado < 2)
			GUI.Box(new Rect(Screen.width/10*0.6f, (Screen.height/10)*8.7f, Screen.width/10*2.1f,( Screen.height/10*1)), groupLabel );

		GUI.Label( new Rect(Screen.width/10*0.3f, (Screen.height/10)*1.1f, (Screen.width/10*3), (Screen.height/10*1.1f)), nome);
		GUI.Label( new Rect(Screen.width/10*0.3f, (Screen.height/10)*2.35f, (Screen.width/10*3),( Screen.height/10*0.9f)), genero);

		GUI.Box(new Rect(Screen.width/10*6.9f, (Screen.height/10)*0.1f, Screen.width/10*3.1f,( Screen.height/10*1)), "Money:$"+GameData.Instance.userData.playerData.cash);
		
		string breedVlTXt = "Breed:$";
		// The first breed shows its own label, matching the special price set in Awake.
		if(GameData.Instance.numBreeds == 0)
			breedVlTXt = "breed 1:$";

		GUI.Box(new Rect(Screen.width/10*6.9f, (Screen.height/10)*1.2f, Screen.width/10*3.1f,( Screen.height/10*1)), breedVlTXt+valorBreed );
		
		GUI.Box(new Rect(Screen.width/10*6.9f, (Screen.height/10)*2.3f, Screen.width/10*3.1f,( Screen.height/10*1)), "F. rent:$"+valorFemale );
		
		GUI.Box(new Rect(Screen.width/10*6.9f, (Screen.height/10)*3.4f, Screen.width/10*3.1f,( Screen.height/10*1)), "M. rent:$"+valorMale );
		
		GUI.Box(new Rect(Screen.width/10*6.9f, (Screen.height/10)*4.5f, Screen.width/10*3.1f, (Screen.height/10*1)), "Total :$"+valorTotal );
		
		if(estado < 2){
		
		// Steps the group down by one, wrapping from 1 to maxGroup, then shows the new list's
		// horse.
		if(GUI.Button(new Rect(Screen.width/10*2.7f, (Screen.height/10)*8.7f, (Screen.width/10*2), (Screen.height/10*1)),btnsetaR)){
			audio.Play();
			SetGroup(groupSel-1);
			GetDataFromHorse(1);
		}
		}

		GUI.Label(new Rect(Screen.width/10*1.5f, (Screen.height/10)*7.8f,(Screen.width/10*7.5f), (Screen.height/10*1.2f)), msg);
		
		if(GUI.Button(new Rect((Screen.width/10)*5.3f, (Screen.height/10)*8.7f, (Screen.width/10*1.8f), (Screen.height/10*1)),"Cancel")){
			audio.Play();
			Application.LoadLevel("Scene_Menu");
		}

		if(GUI.Button(new Rect((Screen.width/10)*7.4f, (Screen.height/10)*8.7f, (Screen.width/10*1.8f), (Screen.height/10*1)),btnOkLabel)){

				// Money and horse-count checks gate every step, not just the final confirm.
				if(valorTotal > (GameData.Instance.userData.playerData.cash)){
					msg = "You need more money.";

				}else if(GameData.Instance.userData.playerData.GetNumHorses() > 4){

					// Reached when the player already owns 5 or more horses.
					msg = "The limit is 5 horses";
					Debug.Log(" num cavalos:"+GameData.Instance.userData.playerData.GetNumHorses());
				}else{

					audio.Play();

				if(estado == 0){
					SetEstado(1);
				}else
				if(estado == 1){
						SetEstado(2);
					}else
					if(estado == 2){

						// Naming step: both parents must be set and the name must differ from the
						// default, empty and a single space.
						if(mare == null){
							msg = "Female not defined"; 
							return;
						}

						else if(stallion == null){
							msg= "Male not defined";
							return;
						}
						else if(breedHorse.nome == "My Horse"){
							msg= "Invalid name.Tap the name field to edit";
							return;
						}
						else if(breedHorse.nome == ""){
							msg= "Invalid name.Tap the name field to edit";
							return;
						}
						else if(breedHorse.nome == " "){
							msg= "Invalid name.Tap the name field to edit";
							return;
						}
						else{
							// Reloads the foal's fields before the confirm step.
							GetDataFromHorse(1);
							SetEstado(3);
						}

					}else
					if(estado == 3){

						this.DoBreed();
						Application.LoadLevel("Scene_Stable");
						
						
					}
				}
				
				
			}
		
		if(estado<2){
		
		// Arrows only change idxCorrent; GetDataFromHorse then wraps it and updates the model and
		// rents.
		if(GUI.Button(new Rect((Screen.width/10)*7, (Screen.height/10*6.5f), (Screen.width/10*1), (Screen.height/10*1.2f)),btnsetaL)){
			audio.Play();
			idxCorrent -= 1;
			GetDataFromHorse(-1);
		}
		if(GUI.Button(new Rect((Screen.width/10)*8.5f, (Screen.height/10*6.5f), (Screen.width/10*1), (Screen.height/10*1.2f)),btnsetaR)){
			audio.Play();
			idxCorrent += 1;
			GetDataFromHorse(1);
		}
		}

		GUI.BeginGroup(new Rect((Screen.width/10)*0.1f, (Screen.height/10*3.1f), (Screen.width/10*4),( Screen.height/10*7)));
		GUI.Box(new Rect(Screen.width/10*0, (Screen.height/10*0), (Screen.width/10*3),( Screen.height/10*1)), ""+raca );
		
		// The foal's stats stay hidden as "???" until DoBreed rolls them.
		if(estado < 2)
		{

			GUI.Box(new Rect(Screen.width/10*0, (Screen.height/10*1), (Screen.width/10*3),( Screen.height/10*1)), "Push: "+push );

			GUI.Box(new Rect(Screen.width/10*0, (Screen.height/10*2), (Screen.width/10*3),( Screen.height/10*1)), "Vital.: "+vita );

			GUI.Box(new Rect(Screen.width/10*0, (Screen.height/10*3), (Screen.width/10*3),( Screen.height/10*1)), "Resist: "+resit );
			
			GUI.Box(new Rect(Screen.width/10*0, (Screen.height/10*4), (Screen.width/10*3),( Screen.height/10*1)), "Value: "+preco );
			
		}
		else{

			GUI.Box(new Rect(Screen.width/10*0, (Screen.height/10*1), (Screen.width/10*3),( Screen.height/10*1)), "Push: ???" );
			
			GUI.Box(new Rect(Screen.width/10*0, (Screen.height/10*2), (Screen.width/10*3),( Screen.height/10*1)), "Vital.: ??? " );
			
			GUI.Box(new Rect(Screen.width/10*0, (Screen.height/10*3), (Screen.width/10*3),( Screen.height/10*1)), "Resist: ???" );
			
			GUI.Box(new Rect(Screen.width/10*0, (Screen.height/10*4), (Screen.width/10*3),( Screen.height/10*1)), "Value: ???" );
		}

		GUI.EndGroup();
	}

	void CalculeTotal(){
		// Breed fee plus both rents; called whenever a rent changes.
		valorTotal = valorBreed+valorFemale+valorMale;
	}
	
	void CreateTexture(){
		
		// Range(0,11) gives 0..10, so the breed comes from the male for 6..10 (5 in 11) and from
		// the female otherwise.
		int x = UnityEngine.Random.Range(0,11);
		if(x >5){
			breedHorse.textureBase = stallion.textura;
			breedHorse.raca = stallion.raca;
		}else{
			breedHorse.textureBase = mare.textura;
			breedHorse.raca = mare.raca;
		}
		
		breedHorse.textureBase = GameUtil.GetTextureRandom();
		breedHorse.textura = breedHorse.textureBase;
		
		// Range(-1,61) gives -1..60, so corVar lands in -31..30; 0 is replaced by 4 below.
		breedHorse.corVar = UnityEngine.Random.Range(-1,61)-30;
		
		if(breedHorse.corVar == 0)
			breedHorse.corVar = 4;
		breedHorse.textureBreed = GameUtil.MudaTextura(breedHorse.textureBase,breedHorse.corVar);
		breedHorse.textura = breedHorse.textureBase;
		
		GameUtil.SetTextureToHorse(modelo, breedHorse);
	}

	void DoBreed(){




		if(mare == null){
			msg = "Female not defined"; 
		}else if(stallion == null){
			msg= "Male not defined";

		}else{
			
		int x = 300;
		int v = 0;
		
		// The new id is one past the highest used, and maxId is moved to it once stored.
		int id = GameData.Instance.maxId+1;
		breedHorse.id = id;
		
		// Value starts at 300 and adds a share of each parent's value, with each share's percent
		// drawn from 20..69.
		v = UnityEngine.Random.Range(20,70);
		x = (int)(x + GameUtil.GetValorFromPercent(mare.valor,v));
		
		v = UnityEngine.Random.Range(20,70);
		x = (int)(x +GameUtil.GetValorFromPercent(stallion.valor,v));
		
		breedHorse.valor = x;
		
		
		// Each stat copies one parent chosen by a coin flip, then drops: push by 1..8, vitalidade
		// by 0..6, resistencia by 1..9.
		v = UnityEngine.Random.Range(1,9) - 9;
		
		if(UnityEngine.Random.Range(0,10) >= 5)
			x = (int)(stallion.push+v);
		else
			x = (int)(mare.push+v);
		
		breedHorse.push = x;
		
		
		v = UnityEngine.Random.Range(2,9) - 8;
		
		if(UnityEngine.Random.Range(0,10) >= 5)
			x = (int)(stallion.vitalidade+v);
		else
			x = (int)(mare.vitalidade+v);
		
		breedHorse.vitalidade = x;
		
		
		v = UnityEngine.Random.Range(0,9) - 9;
		
		if(UnityEngine.Random.Range(0,10) >= 5)
			x = (int)(stallion.resistencia+v);
		else
			x = (int)(mare.resistencia+v);
		
		breedHorse.resistencia = x;
		
		// Push above -10 goes to group 1, above -14 to group 2, else group 3; e.g. -12 lands in
		// group 2.
		if(breedHorse.push > -10)
		{
			breedHorse.grupo = 1;
			GameData.Instance.cavalosG1.Push(breedHorse);
		}
		else if(breedHorse.push > -14)
		{
			breedHorse.grupo = 2;
			GameData.Instance.cavalosG2.Push(breedHorse);
		}
		else
		{
			breedHorse.grupo = 3;
			GameData.Instance.cavalosG3.Push(breedHorse);
		}
		// Charges the full total shown on screen.
		GameData.Instance.userData.playerData.ByHorse(breedHorse.id, this.valorTotal);
	
		GameData.Instance.maxId = breedHorse.id;
		// Raising numBreeds makes later breeds cost more through the tiers in Awake.
		GameData.Instance.numBreeds++;
		
		GameData.Instance.SavePlayerPrefs();
		
		
	}
	}
	
	
}
