/*
 * Runs a Google Play in-app store on the menu scene, drawn with immediate-mode GUI. A menu button
 * calls GoogleIAB.init. The resulting billingSupportedEvent queries the inventory.
 * queryInventorySucceededEvent stores the SKU list that GuiStore uses for prices, and it
 * re-applies packs the player already owns. Purchases go through GoogleIAB.purchaseProduct and
 * come back via purchaseSucceededEvent into SetPAck, which records packs and coins in PlayerPrefs.
 * The static IABControl flags are shared with other instances: showMenu switches between menu and
 * store panel, and listenerAdded stops plugin events from being subscribed twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class HorseStoreListener : MonoBehaviour{

	public GUISkin customSkin;
	public GUISkin customSkin22;
	public GUISkin customSkin32;
	
	/// <summary>
	/// Status text drawn under the buttons; handlers overwrite it with a wait notice, an error or
	/// an empty string.
	/// </summary>
	private string msg = "The Upgrade pack enables full version.";
	/// <summary>
	/// True from a plugin request until its answering event arrives; while true GuiStore draws
	/// nothing and the menu's upgrade button stays hidden.
	/// </summary>
	private bool waitingProducts = false;
	/// <summary>
	/// Mirrors whether the HORSEPACK PlayerPrefs key exists; set in Start and switched to true by
	/// SetPAck.
	/// </summary>
	private bool isFull = true;
	private bool isIpad3 = false;
	private bool isRetina = false;
	private int cont = 0;
	
	/// <summary>
	/// Set by SetPAck; when true, GuiStore shows a "purchased" label instead of that pack's buy
	/// button.
	/// </summary>
	public bool COINS1200_Enabled = false;
	public bool COINS2500_Enabled = false;
	public bool COINS4000_Enabled = false;
	public bool COINS5500_Enabled = false;
	
	private bool flagCompra = false;
	/// <summary>
	/// True once billing is supported; it hides the menu's status label and upgrade button.
	/// </summary>
	private bool flagMenuStore = false;
	/// <summary>
	/// Records that GoogleIAB.init succeeded, so Back calls unbindService only after a successful
	/// bind.
	/// </summary>
	private bool flagInit = false;
	
	/// <summary>
	/// Product ids double as PlayerPrefs keys that mark a pack as already applied.
	/// </summary>
	public static string HORSEPACK = "horsepack";
	
	public static string COINS1200 = "horsecoins1200";
	public static string COINS2500 = "horsecoins2500";
	public static string COINS4000 = "horsecoins4000";
	public static string COINS5500 = "horsecoins5500";

	/// <summary>
	/// SKU details from the last successful inventory query; null until then, so GetSkuInfo returns
	/// null and no priced buttons appear.
	/// </summary>
	private List<GoogleSkuInfo> productListReceb;
		
	// The Google Play store's Base64 encoded public key. This is only needed for use with the verifyPuchase
	// method, which can optionally be used for security.
	string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	
	// In-App SKUs that we want to buy 
	string[] skus = new string[] { COINS1200, COINS2500, COINS4000, COINS5500, HORSEPACK };
		
	void Awake(){
		
		gameObject.name = GetType().ToString();
	}
	
	// Use this for initialization
	void Start (){
		
		// Only the key's presence matters; SetPAck stores 1 but the value is never read.
		if (PlayerPrefs.HasKey(HORSEPACK)){
			
			isFull = true;	
		}
		else{
			
			isFull = false;	
		}
		
		isRetina = GetIsRetina();
		isIpad3 = GetIsPad3();
		
		// Resets the shared static state so the entry buttons show each time the scene starts.
		IABControl.showMenu = true;
		IABControl.timeControl = 0f;
	}
	
	void OnEnable (){
	
		// Guard against double subscription, which would run every handler twice per event;
		// OnDisable clears it.
		if(!IABControl.listenerAdded){
		
			IABControl.listenerAdded = true;
			// Listen to all events for illustration purposes

			GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		}
	}
	
	void OnDisable(){
		
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		
		IABControl.listenerAdded = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		
	}
	
	
	void OnGUI() {
		
		// Draws nothing outside "Scene_Menu".
		if(Application.loadedLevelName != "Scene_Menu") return;
		
		// The iPad3 test comes first because any screen over 1024 in both dimensions also passes
		// GetIsRetina.
		if(isIpad3)
		{
			GUI.skin = customSkin32;
		}
		else if(isRetina){
			
			GUI.skin = customSkin22;	
		}
		else{
			
			GUI.skin = customSkin;
		}
		
		if(IABControl.showMenu){
			
			if (GUI.Button(new Rect(Screen.width / 10 * 1.1f, Screen.height / 10 * 5.7f, Screen.width * 0.4f, Screen.height * 0.1f), "Get Coins")) {
				
				msg = "Please wait...";
				waitingProducts = true;
				IABControl.showMenu = false;
				flagCompra = true;
				IABControl.timeControl = 0f;
				// init answers asynchronously with billingSupportedEvent or
				// billingNotSupportedEvent.
				GoogleIAB.init(key);
			}
		}
		
		if(!isFull){
			
			if(!flagMenuStore){
				
				GUI.Label(new Rect(Screen.width / 10 * 0.5f, Screen.height / 10 * 7.9f, Screen.width * 0.9f, Screen.height * 0.2f), msg);
				
				if(!waitingProducts && IABControl.showMenu && GUI.Button(new Rect(Screen.width / 10 * 1.1f, Screen.height / 10 * 6.8f, Screen.width * 0.4f, Screen.height * 0.1f), "Upgrade Pack")){
					
					msg = "Please wait...";	
					waitingProducts = true;
					IABControl.showMenu = false;
					flagCompra = true;
					IABControl.timeControl = 0f;
					GoogleIAB.init(key);
				}
			}
		}
		else{
			
			GUI.Label(new Rect(Screen.width / 10 * 0.5f, Screen.height / 10 * 8.9f, Screen.width * 0.9f, Screen.height * 0.2f), "Full version enabled.");
		}
		
		// With the menu hidden, the store panel replaces it; GuiStore repeats the showMenu test
		// itself.
		if(!IABControl.showMenu){

			GuiStore();	
		}
	}
	
	void GuiStore(){
		
		if(IABControl.showMenu) return;
		if(waitingProducts) return;
		
		GUI.Label(new Rect(Screen.width / 10 * 0.5f, Screen.height / 10 * 7.9f, Screen.width * 0.9f, Screen.height * 0.2f), msg);
		
		string price;
		
		// The upgrade button appears only once the inventory has returned a HORSEPACK entry.
		if(!isFull){
			
			GoogleSkuInfo skuInfo = GetSkuInfo(HORSEPACK);
			
			if(skuInfo != null){
				
				price = "Upgrade Pack " + skuInfo.price;
				if (GUI.Button(new Rect(Screen.width / 10 * 1.1f, Screen.height / 10 * 6.8f, Screen.width * 0.4f, Screen.height * 0.1f), price)) {
					
					waitingProducts = true;
					msg = "Please wait...";
					// The outcome arrives as purchaseSucceededEvent or purchaseFailedEvent, both
					// of which clear waitingProducts.
					GoogleIAB.purchaseProduct(HORSEPACK);
				}
			}
		}
		
		//1200 Coins
		if(COINS1200_Enabled){
			
			GUI.Label(new Rect(Screen.width / 10 * 5.2f, Screen.height / 10 * 2.5f, Screen.width * 0.4f, Screen.height * 0.1f), "1200 coins purchased");
		}
		else{
			
			GoogleSkuInfo skuInfo = GetSkuInfo(COINS1200);
			
			if(skuInfo != null){
				
				price = "Buy 1200 Coins Pack " + skuInfo.price;
				if (GUI.Button(new Rect(Screen.width / 10 * 5.2f, Screen.height / 10 * 2.5f, Screen.width * 0.4f, Screen.height * 0.1f), price)) {
					
					waitingProducts = true;
					msg = "Please wait...";
					GoogleIAB.purchaseProduct(COINS1200);
				}
			}
		}
		
		//2500 Coins
		if(COINS2500_Enabled){
			
			GUI.Label(new Rect(Screen.width / 10 * 5.2f, Screen.height / 10 * 3.6f, Screen.width * 0.4f, Screen.height * 0.1f), "2500 coins purchased");
		}
		else{
			
			GoogleSkuInfo skuInfo = GetSkuInfo(COINS2500);
			
			if(skuInfo != null){
				
				price = "Buy 2500 Coins Pack " + skuInfo.price;
				if (GUI.Button(new Rect(Screen.width / 10 * 5.2f, Screen.height / 10 * 3.6f, Screen.width * 0.4f, Screen.height * 0.1f), price)) {
					
					waitingProducts = true;
					msg = "Please wait...";
					GoogleIAB.purchaseProduct(COINS2500);
				}
			}
		}
		
		//4000 Coins
		if(COINS4000_Enabled){
			
			GUI.Label(new Rect(Screen.width / 10 * 5.2f, Screen.height / 10 * 4.7f, Screen.width * 0.4f, Screen.height * 0.1f), "4000 coins purchased");
		}
		else{
			
			GoogleSkuInfo skuInfo = GetSkuInfo(COINS4000);
			
			if(skuInfo != null){
				
				price = "Buy 4000 Coins Pack " + skuInfo.price;
				if (GUI.Button(new Rect(Screen.width / 10 * 5.2f, Screen.height / 10 * 4.7f, Screen.width * 0.4f, Screen.height * 0.1f), price)) {
					
					waitingProducts = true;
					msg = "Please wait...";
					GoogleIAB.purchaseProduct(COINS4000);
				}
			}
		}
		
		//5500 Coins
		if(COINS5500_Enabled){
			
			GUI.Label(new Rect(Screen.width / 10 * 5.2f, Screen.height / 10 * 5.8f, Screen.width * 0.4f, Screen.height * 0.1f), "5500 coins purchased");
		}
		else{
			
			GoogleSkuInfo skuInfo = GetSkuInfo(COINS5500);
			
			if(skuInfo != null){
				price = "Buy 5500 Coins Pack " + skuInfo.price;
				if (GUI.Button(new Rect(Screen.width / 10 * 5.2f, Screen.height / 10 * 5.8f, Screen.width * 0.4f, Screen.height * 0.1f), price)) {
					
					waitingProducts = true;
					msg = "Please wait...";
					GoogleIAB.purchaseProduct(COINS5500);
				}
			}
		}
		
		// Back restores the menu and releases the billing service only if init had succeeded.
		if(GUI.Button(new Rect(Screen.width / 10 * 5.2f, Screen.height / 10 * 6.9f, Screen.width * 0.4f, Screen.height * 0.09f), "Back")){
			
			msg = string.Empty;
			IABControl.showMenu = true;
			flagMenuStore = false;
			
			if(flagInit){
				
				GoogleIAB.unbindService();
				flagInit = false;
			}
		}
	}
	
	void CallQueryINventory(){
		
		msg = "Please wait, loading products...";
		waitingProducts = true;
		
		// Requests all five SKUs at once; the reply comes through queryInventorySucceededEvent or
		// queryInventoryFailedEvent.
		GoogleIAB.queryInventory(skus);
	}
	
	/// <summary>
	/// Applies one product id. HORSEPACK unlocks the full version. A coin pack adds its amount to
	/// the "cash" float, starting from 650 when no cash is stored (no key: 650+1200 = 1850; cash
	/// 300: 300+1200 = 1500), and then stores the pack key. Because owned packs are re-applied
	/// after every inventory query, that key limits the credit to once per device, while the
	/// Enabled flag is still set on every call. Unknown ids change nothing.
	/// </summary>
	void SetPAck(string aPack){

		if(aPack == HORSEPACK){
			
			PlayerPrefs.SetInt (HORSEPACK, 1);
			isFull = true;
		}
		else if(aPack == COINS1200){
			
			if(!PlayerPrefs.HasKey(COINS1200)){
				
				float coins = 650f;
				if(PlayerPrefs.HasKey("cash")){
					
					coins = PlayerPrefs.GetFloat ("cash");
				}
				
				coins += 1200f;
				PlayerPrefs.SetFloat ("cash", coins);
				
				PlayerPrefs.SetInt (COINS1200, 1);
			}
			
			COINS1200_Enabled = true;
		}
		else if(aPack == COINS2500){
			
			if(!PlayerPrefs.HasKey(COINS2500)){
				
				float coins = 650f;
				if(PlayerPrefs.HasKey("cash")){
					
					coins = PlayerPrefs.GetFloat ("cash");
				}
				
				coins += 2500f;
				PlayerPrefs.SetFloat ("cash", coins);
				
				PlayerPrefs.SetInt (COINS2500, 1);
			}
			
			COINS2500_Enabled = true;
		}
		else if(aPack == COINS4000){
			
			if(!PlayerPrefs.HasKey(COINS4000)){
				
				float coins = 650f;
				if(PlayerPrefs.HasKey("cash")){
					
					coins = PlayerPrefs.GetFloat ("cash");
				}
				
				coins += 4000f;
				PlayerPrefs.SetFloat ("cash", coins);
				
				PlayerPrefs.SetInt (COINS4000, 1);
			}
			
			COINS4000_Enabled = true;
		}
		// Tested separately from the chain above; since the ids differ, at most one branch
		// matches.
		if(aPack == COINS5500){
			
			if(!PlayerPrefs.HasKey(COINS5500)){
				
				float coins = 650f;
				if(PlayerPrefs.HasKey("cash")){
					
					coins = PlayerPrefs.GetFloat ("cash");
				}
				
				coins += 5500f;
				PlayerPrefs.SetFloat ("cash", coins);
				
				PlayerPrefs.SetInt (COINS5500, 1);
			}
			
			COINS5500_Enabled = true;
		}
	}
	
	GoogleSkuInfo GetSkuInfo (string aProductId){
		
		if(productListReceb == null) return null;
		
		foreach(var product in productListReceb){
			
			// Comparison ignores case; the first match is returned.
			if (product.productId.ToLower () == aProductId.ToLower ()){
				
				return product;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// The service is now bound, so flagInit is set before the inventory query.
	/// </summary>
	private void billingSupportedEvent(){
		
		waitingProducts = false;
		flagMenuStore = true;
		IABControl.showMenu = false;
		flagInit = true;
		
		CallQueryINventory();
	}
	
	private void billingNotSupportedEvent( string error ) {
		
		flagMenuStore = false;
		flagInit = false;
		waitingProducts = false;
		msg = " Error:" + error;
		Debug.Log("billingNotSupportedEvent: " + error );
	}
	
	/// <summary>
	/// The parameter skus shadows the field of the same name. The returned purchases are passed
	/// through SetPAck again on every query, which restores flags after a restart without crediting
	/// coins twice.
	/// </summary>
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) {
		
		waitingProducts = false;
		msg = string.Empty;
		
		productListReceb = skus;
		
		if(purchases != null){
			
			foreach(GooglePurchase gp in purchases){
					
				SetPAck(gp.productId);	
			}
		}
	}
	
	private void queryInventoryFailedEvent( string error) {
		
		waitingProducts = false;
		msg = "Error :" + error;
	}
	
	
	private void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature ) {
	}
	
	
	private void purchaseSucceededEvent( GooglePurchase purchase ) {
		
		waitingProducts = false;
		msg = "Purchase completed";
		SetPAck(purchase.productId);
	}
	
	
	private void purchaseFailedEvent( string error) {
		
		waitingProducts = false;
		msg = "Purchase error: " + error;
		Debug.Log("purchaseFailedEvent: " + error);
	}
	
	/// <summary>
	/// True for widths 960 or 640, or when either dimension exceeds 1024; for example, 1136x640
	/// gives true (width over 1024) and 800x480 gives false.
	/// </summary>
	bool GetIsRetina()
	{
		
		if(Screen.width == 960 || Screen.width == 640)
		{
			return true;
				
		}
		else if(Screen.width > 1024 || Screen.height > 1024){
			
			return true;	
		}
		
		return false;
	}
	
	/// <summary>
	/// Both dimensions must exceed 1024: 2048x1536 gives true, 1280x800 gives false.
	/// </summary>
	bool GetIsPad3(){
		
		if(Screen.width > 1024 && Screen.height > 1024){
			
			return true;	
		}
		return false;
	}
}
