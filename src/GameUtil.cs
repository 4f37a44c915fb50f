using UnityEngine;
using UnityScript.Lang;

public class GameUtil  {
	
	// Breeding prices: the first breed, then the base that later tiers multiply.
	public const int VALOR_FIRST_BREED = 50;
	public const int VALOR_BREED = 150;
	
	public static float GetValorFromPercent(float aValorMain, float aPercent){
		
		float result = ((aValorMain * aPercent) / 100f);
		return result;
	}
	
	public static bool GetIsRetina(){
		
		if(Screen.width == 960 || Screen.width == 640){
			
			return true;
		}
		else if(Screen.width > 1024 || Screen.height > 1024){
			
			return true;
		}
		
		return false;
	}
	
	public static bool GetIsPad3(){
		
		if(Screen.width > 1024 && Screen.height > 1024){
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 75.5 gives "01:15:500", as Timer1 does.
	/// </summary>
	public static string secondsToTime(float t){
		
		int minutes = (int)Mathf.Floor(t/60);
		int seconds = (int)Mathf.Floor(t- minutes*60);
		int millisecs = (int)(t*1000);
		millisecs %= 1000;
		
		return (minutes.ToString("00") + ":" + seconds.ToString("00") + ":" + millisecs.ToString("000"));
	}
	
	public static int GetAttTotal(HorseData aHorse){
		
		return aHorse.pushPlus + aHorse.vitalidadePlus + aHorse.resistenciaPlus;
	}
	
	// Weaker groups can earn more points in training: 2 per attribute and 3 in all for each group number.
	public static int GetMaxAttIndividual(HorseData aHorse){
		
		return 2 * aHorse.grupo;
	}
	
	public static int GetMaxAtt(HorseData aHorse){
		
		return 3 * aHorse.grupo;
	}
	
	/// <summary>
	/// One of the textures the market horses are drawn with.
	/// </summary>
	public static string GetTextureRandom(){
		
		Array texturas = new Array();
		foreach(HorseData cavalo in GameData.Instance.GetCavalos()){
			
			if(cavalo.paiId == 0)
				texturas.Push(cavalo.textura);
		}
		return (string)texturas[Random.Range(0, texturas.length)];
	}
	
	/// <summary>
	/// A copy of the horse texture with each colour channel shifted by corVar percent.
	/// </summary>
	public static Texture2D MudaTextura(string aTextureBase, int aCorVar){
		
		Texture2D original = (Texture2D)Resources.Load("Textures/Cavalos/" + aTextureBase, typeof(Texture2D));
		Texture2D textura = new Texture2D(original.width, original.height);
		Color[] pixels = original.GetPixels();
		float variacao = aCorVar / 100f;
		
		for(int i = 0; i < pixels.Length; i++){
			
			pixels[i].r = System.Math.Clamp(pixels[i].r + variacao, 0f, 1f);
			pixels[i].g = System.Math.Clamp(pixels[i].g + variacao, 0f, 1f);
			pixels[i].b = System.Math.Clamp(pixels[i].b + variacao, 0f, 1f);
		}
		textura.SetPixels(pixels);
		textura.Apply();
		return textura;
	}
	
	public static void SetTextureToHorse2(Transform aModelo, HorseData aHorse){
		
		Texture2D textura = (Texture2D)Resources.Load("Textures/Cavalos/" + aHorse.textura, typeof(Texture2D));
		aModelo.FindChild("Cylinder_001").renderer.material.mainTexture = textura;
	}
	
	/// <summary>
	/// Bred horses wear their own colour variant, made once from textureBase and corVar.
	/// </summary>
	public static void SetTextureToHorse(Transform aModelo, HorseData aHorse){
		
		if(aHorse.textureBreed == null)
			aHorse.textureBreed = MudaTextura(aHorse.textureBase, aHorse.corVar);
		aModelo.FindChild("Cylinder_001").renderer.material.mainTexture = aHorse.textureBreed;
	}
}
