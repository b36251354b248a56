using UnityEngine;

public class GameBillingManagerExample : MonoBehaviour {



	//Because Google Play is required base 64 public key to access inapps

	public const string BOMB_TIME 	= "bombtime";
	public const string FULL_GAME 	= "fullversion";
	public const string IMMORTALITY = "immortal";


	public const string base64EncodedPublicKey = "Google Play developer account public key";

	/// <summary>
	/// Products and listeners are registered before loadStore, so the setup-finished event is never
	/// missed.
	/// </summary>
	public static void init() {

		//Defying inapps to plugin
		AndroidInAppPurchaseManager.instance.addProduct (BOMB_TIME);
		AndroidInAppPurchaseManager.instance.addProduct (FULL_GAME);
		AndroidInAppPurchaseManager.instance.addProduct (IMMORTALITY);

		
		//Fires when product succsesly purchased
		AndroidInAppPurchaseManager.instance.addEventListener ("on_product_purchased", OnProductPurchased);

		//Fires when product succsesly consumed
		AndroidInAppPurchaseManager.instance.addEventListener ("on_product_consumed", OnProductConsumed);

		AndroidInAppPurchaseManager.instance.addEventListener ("on_billing_setup_finished", OnBillingConnected);


		//We activate it by calling loadStroe() method, loadStore method takes 64 encoded public key as colone parameter
		AndroidInAppPurchaseManager.instance.loadStore (base64EncodedPublicKey);

	}



	public static void purchase(string SKU) {
		AndroidInAppPurchaseManager.instance.purchase (SKU);
	}


	public static void consume(string SKU) {
		AndroidInAppPurchaseManager.instance.consume(SKU);
	}

	//--------------------------------------
	// EVENTS
	//--------------------------------------

	private static bool _isInited = false;
	public static bool isInited {get{ return _isInited;}}

	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {

		switch(purchase.SKU) {
			//Plugin logic for BOMB_TIME
		case BOMB_TIME:
			// BOMB_TIME is consumed at once so it can be bought again, and its goods are granted
			// in the consume handler.
			consume(BOMB_TIME);

			//Plugin logic for FULL_VERSION 
		break;
		case FULL_GAME:
			PlayerPrefs.SetInt(FULL_GAME, 1);
		break;
			//Plugin logic for IMMORTALITY
		case IMMORTALITY:
			PlayerPrefs.SetInt(IMMORTALITY, 1);
			PlayerPrefs.SetInt("immortal_enabled", 1);
		break;
		}


	}


	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {

		switch(purchase.SKU) {
			//Plugin logic for BOMB_TIME
		case BOMB_TIME:

			// The first grant sets 30 bombs, 15 superbombs and 300 time, and later grants add to
			// them, so two grants give 60, 30 and 600.
			if(!PlayerPrefs.HasKey("totalbombs")) {
				PlayerPrefs.SetInt("totalbombs", 30);
				PlayerPrefs.SetInt("totalsuperbombs", 15);
				PlayerPrefs.SetInt("totaltime", 300);
			} else {
				PlayerPrefs.SetInt("totalbombs",  PlayerPrefs.GetInt("totalbombs") + 30);
				PlayerPrefs.SetInt("totalsuperbombs", PlayerPrefs.GetInt("totalsuperbombs") + 15);
				PlayerPrefs.SetInt("totaltime",  PlayerPrefs.GetInt("totaltime") + 300);
			}
			
		break;
		}
		
		
	}

	//Fires when product succsesly purchased
	private static void OnProductPurchased(CEvent e) {
		BillingResult result =  e.data as BillingResult;
		// Failed results grant nothing.
		if(result.isSuccess) {
			OnProcessingPurchasedProduct(result.purchase);
		}
	}

	//Fires when product succsesly consumed
	private static void OnProductConsumed(CEvent e) {
		BillingResult result =  e.data as BillingResult;
		if(result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		}
		
	}



	//Fires when billing connected
	//That means that active and working
	private static void OnBillingConnected(CEvent e) {
		BillingResult result = e.data as BillingResult;
		// The listener removes itself so that setup is handled only once.
		AndroidInAppPurchaseManager.instance.removeEventListener ("on_billing_setup_finished", OnBillingConnected);

		if(result.isSuccess)  {
			AndroidInAppPurchaseManager.instance.addEventListener ("on_retrieve_produc_finished", OnRetriveProductsFinised);
			AndroidInAppPurchaseManager.instance.retrieveProducDetails();

		}
	}


	//Fires when all products properties are retrieved
	private static void OnRetriveProductsFinised(CEvent e) {
		BillingResult result = e.data as BillingResult;
		AndroidInAppPurchaseManager.instance.removeEventListener ("on_retrieve_produc_finished", OnRetriveProductsFinised);

		if(result.isSuccess) {
			UpdateStoreData();
			// isInited turns true only after the store has connected and product details have
			// loaded.
			_isInited = true;
		}
	}

	public static void UpdateStoreData() {
		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(BOMB_TIME)) {
			// A BOMB_TIME still in the inventory was not consumed, so it is consumed now and
			// granted through the consume handler.
			consume(BOMB_TIME);
		}
		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(FULL_GAME)) {
			PlayerPrefs.SetInt(FULL_GAME, 1);

		}

		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(IMMORTALITY)) {
			PlayerPrefs.SetInt(IMMORTALITY, 1);
			// A restored purchase keeps the player's saved toggle and defaults to off, while a new
			// purchase turns it on.
			if(!PlayerPrefs.HasKey("immortal_enabled")) {
				PlayerPrefs.SetInt("immortal_enabled", 0);
			}
		}
	}

}
