/*
 * When a collider named horse_c enters, this calls SetTrechoFinal on its horse component.
 */
using UnityEngine;

[System.Serializable]
public class TrechoFInal : MonoBehaviour
{

	public void Update ()
	{
	}
	
	public void OnTriggerEnter(Collider car)
	{
		if (car.gameObject.name == "horse_c") {
			horse animalScript = (horse)car.gameObject.GetComponent(typeof(horse));

			animalScript.SetTrechoFinal();
		}
	}
}
