/*
 * A component whose per-frame Update is empty.
 */
using UnityEngine;

[System.Serializable]
public class c : MonoBehaviour
{
	public void Update ()
	{
	}
}
