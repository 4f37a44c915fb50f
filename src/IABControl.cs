using UnityEngine;

/// <summary>
/// Store state shared by the menu and HorseStoreListener: whether the menu shows (the store hides
/// it) and whether the billing listeners are subscribed.
/// </summary>
public class IABControl {
	
	public static bool showMenu = true;
	public static float timeControl = 0f;
	public static bool listenerAdded = false;
}
