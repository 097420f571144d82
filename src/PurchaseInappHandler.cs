/*
 * Sells coin packs through OpenIAB on the Google Play store and grants coins when a purchase
 * completes. The first instance to run Start becomes a scene-persistent singleton, subscribes to
 * the billing events, maps five product identifiers and starts billing, while later copies destroy
 * themselves. Purchase stores a callback and requests the product chosen by button index. When the
 * purchase succeeds, the handler consumes it and calls successpurchase, which looks up the coin
 * count and hands it to the stored callback or to a ShopCoinController in the scene. The other
 * event handlers only log.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using OnePF;
using UnityEngine.UI;

public class PurchaseInappHandler : MonoBehaviour {

	private UnityEngine.Object lockpurchase = new UnityEngine.Object();
	public static PurchaseInappHandler mInstance = null;
	/// <summary>
	/// Coins granted per product, in the same order as the button indices in Purchase and the cases
	/// in successpurchase.
	/// </summary>
	static int[] shopCoinPrice = {1000,3500,8000,13000,40000};
	/// <summary>
	/// Overwritten by each Purchase call and read when a purchase succeeds; null selects the scene
	/// lookup instead.
	/// </summary>
	private GlobalFunction.IntEvent onSuccessEvent;

	void Start () {
		// A second copy destroys its own GameObject before subscribing, so billing events are
		// never handled twice.
		if (mInstance) {
			Destroy (this.gameObject);
			return;
		} else {
			mInstance = this;
		}

		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

		// Each identifier maps to itself on the Google store; these strings must match those used
		// in Purchase and successpurchase.
		OpenIAB.mapSku("brainbox_product_gmp_099", OpenIAB_Android.STORE_GOOGLE, "brainbox_product_gmp_099");
		OpenIAB.mapSku("brainbox_product_gmp_299", OpenIAB_Android.STORE_GOOGLE, "brainbox_product_gmp_299");
		OpenIAB.mapSku("brainbox_product_gmp_599", OpenIAB_Android.STORE_GOOGLE, "brainbox_product_gmp_599");
		OpenIAB.mapSku("brainbox_product_gmp_999", OpenIAB_Android.STORE_GOOGLE, "brainbox_product_gmp_999");
		OpenIAB.mapSku ("brainbox_product_gmp_2999", OpenIAB_Android.STORE_GOOGLE, "brainbox_product_gmp_2999");

		InitBilling ();
		DontDestroyOnLoad(this.gameObject);
	}

	// unregister OpenIAB event handlers
	void OnDisable() {
		OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	//Billing
	public void InitBilling() {
		// Key to Your Public Key from Google Play (Android) and for iOS use any string.

		string key ="YOUR_GOOGLE_PLAY_PUBLIC_KEY";

		Options options = new Options();
		options.checkInventoryTimeoutMs= 20000;
		options.discoveryTimeoutMs = 10000;
		options.checkInventory = false;
		options.verifyMode = OptionsVerifyMode.VERIFY_ONLY_KNOWN;

		options.prefferedStoreNames = new[] {OpenIAB_Android.STORE_GOOGLE};
		options.availableStoreNames = new string[] {OpenIAB_Android.STORE_GOOGLE};
		options.storeKeys = new Dictionary<string, string>{{OpenIAB_Android.STORE_GOOGLE, key}};
		options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;

		// Transmit options and start the service
		OpenIAB.init(options);
	}

	public void Purchase(GlobalFunction.IntEvent e,int buttonID) {
		Debug.Log ("call purchase");
		onSuccessEvent = e;
		string Sku;
		// Indices 0 to 3 pick the first four products; any other value, including negatives, falls
		// through to the fifth.
		if (buttonID == 0) {
			Sku = "brainbox_product_gmp_099";
		} else if (buttonID == 1) {
			Sku = "brainbox_product_gmp_299";
		} else if (buttonID == 2) {
			Sku = "brainbox_product_gmp_599";
		} else if (buttonID == 3) {
			Sku = "brainbox_product_gmp_999";
		} else {
			Sku = "brainbox_product_gmp_2999";
		}

		// This only starts the flow; the outcome arrives later through purchaseSucceededEvent or
		// purchaseFailedEvent.
		OpenIAB.purchaseProduct(Sku,"");


	}

	private void successpurchase(string Sku){
		// Defaults to the first amount, so an unmatched SKU grants 1000 coins; button 2, for
		// example, buys the third SKU and yields shopCoinPrice[2] = 8000.
		int giveCoin = shopCoinPrice[0];
		switch(Sku){
		case "brainbox_product_gmp_099":
			giveCoin =  shopCoinPrice[0];
			break;
		case "brainbox_product_gmp_299":
			giveCoin =  shopCoinPrice[1];
			break;
		case "brainbox_product_gmp_599":
			giveCoin =  shopCoinPrice[2];
			break;
		case "brainbox_product_gmp_999":
			giveCoin =  shopCoinPrice[3];
			break;
		case "brainbox_product_gmp_2999":
			giveCoin =  shopCoinPrice[4];
			break;
		}

		// Without a callback the coins go to the first ShopCoinController found; if none exists,
		// nothing is granted.
		if (onSuccessEvent == null) {

			ShopCoinController shopcoincontroller = FindObjectOfType(typeof(ShopCoinController)) as ShopCoinController;
			if (shopcoincontroller != null) {
				shopcoincontroller.addCoin(giveCoin);
			}
		} else {
			onSuccessEvent (giveCoin);
		}

	}

	void billingSupportedEvent() {
		Debug.Log("billingSupportedEvent");
	}
	
	void billingNotSupportedEvent(string error) {
		Debug.Log("billingNotSupportedEvent: " + error);
	}
	
	void queryInventorySucceededEvent(Inventory inventory) {
		Debug.Log("queryInventorySucceededEvent: " + inventory);
	}
	
	void queryInventoryFailedEvent(string error) {
		Debug.Log("queryInventoryFailedEvent: " + error);
	}
	
	void purchaseSucceededEvent(Purchase purchase) {
		Debug.Log("purchaseSucceededEvent: " + purchase);
		lock (lockpurchase) {
			// Consumption is requested before granting coins so the product can be bought again;
			// its result is only logged.
			OpenIAB.consumeProduct(purchase);
			successpurchase(purchase.Sku);
		}
	}
	
	void purchaseFailedEvent(int errorCode, string errorMessage) {
		Debug.Log("purchaseFailedEvent: " + errorMessage);
	}
	
	void consumePurchaseSucceededEvent(Purchase purchase) {
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
	}
	
	void consumePurchaseFailedEvent(string error) {
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}
}
