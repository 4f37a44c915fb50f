using UnityEngine;

public class GameUtilC  {
	
	public static float GetValorFromPercent(float aValorMain, float aPercent){
		
		float result = ((aValorMain * aPercent) / 100f);
		return result;
	}
}
