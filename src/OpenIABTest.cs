/*
 * Runs in-app purchases through the OpenIAB plugin for two store items: a consumable and an
 * ad-removal item. Handlers are attached to OpenIABEventManager while the component is enabled.
 * Start maps both SKUs to Google Play and sets the "MuestraPubli" ad flag to 1 if it has never
 * been saved. If a purchase is requested before billing is ready, the SKU is kept in _Producto and
 * OpenIAB.init is called; billingSupportedEvent then sets the ready flag and starts that pending
 * purchase. Results are logged, stored in _label and saved to PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using OnePF;

// Documentation: https://github.com/onepf/OpenIAB/wiki/Unity3d-plugin-integration

public class OpenIABTest : MonoBehaviour {
	/// <summary>
	/// Consumable item: a successful purchase sets the "CompraPx" pref, and the item is then
	/// consumed.
	/// </summary>
	private const string SKU_COMPRAPX = "px_50000"; // 50.000 Px
	/// <summary>
	/// Its purchase sets "MuestraPubli" to 0, so later premium requests do nothing.
	/// </summary>
	private const string SKU_PREMIUM = "no_ads"; // Remove Ads

	/// <summary>
	/// SKU requested before billing was ready; billingSupportedEvent reads it and sets it back to
	/// null once it starts that purchase.
	/// </summary>
	private string _Producto;

	/// <summary>
	/// Only billingSupportedEvent sets this, so if billing is not supported it stays false and each
	/// purchase request calls Inicializa again.
	/// </summary>
	private bool _isInitialized;
	/// <summary>
	/// Last status text from the event handlers; OnGUI is empty, so this text is never drawn.
	/// </summary>
	private string _label = string.Empty;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable stops the static events from calling a
	/// disabled component.
	/// </summary>
	void OnEnable() {
		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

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

	void Start() {
		// The store SKU and the app SKU are the same string for both items.
		OpenIAB.mapSku(SKU_PREMIUM, OpenIAB_Android.STORE_GOOGLE, SKU_PREMIUM);
		OpenIAB.mapSku(SKU_COMPRAPX, OpenIAB_Android.STORE_GOOGLE, SKU_COMPRAPX);

		//Muestra o nó la publicidad
		if(!PlayerPrefs.HasKey("MuestraPubli"))
		{PlayerPrefs.SetInt("MuestraPubli",1);}
		

	}

	public void CompraPremium()
	{
		// Premium is offered only while "MuestraPubli" is 1; once it is 0, both branches do
		// nothing.
		if(!_isInitialized)
		{
			if(PlayerPrefs.GetInt("MuestraPubli")==1)
			{
				Inicializa(SKU_PREMIUM);
			}
		}else{

			if(PlayerPrefs.GetInt("MuestraPubli")==1)
			{
				// The query and the purchase both start asynchronously; their results arrive
				// through the event handlers below.
				OpenIAB.queryInventory(new string[]{SKU_PREMIUM});
				OpenIAB.purchaseProduct(SKU_PREMIUM,string.Empty);
			}

		}



	}

	public void CompraPx()
	{
		Debug.Log("Compra px50000");
		if(!_isInitialized)
		{
			Inicializa(SKU_COMPRAPX);
		}else{
				OpenIAB.queryInventory(new string[]{SKU_COMPRAPX});
				OpenIAB.consumeProduct(Purchase.CreateFromSku(SKU_COMPRAPX));
				OpenIAB.purchaseProduct(SKU_COMPRAPX, string.Empty);
		}
	}

	public void Inicializa(string Producto)
	{
		var googlePublicKey = "GOOGLE_PLAY_PUBLIC_KEY_PLACEHOLDER";
		// The SKU is stored before the early return, so a second call while init is pending
		// replaces the pending item.
		_Producto = Producto;
		//---Evita la segunda inicialización
		if(_isInitialized)
		{return;}
		var options = new Options();
		options.checkInventoryTimeoutMs = 20000; // Increase inventory check timeout to 20 seconds as transactions check for GooglePlay can take long time.
		options.discoveryTimeoutMs = 10000; // Increase timeout of store searching to 10 seconds
		options.checkInventory = false; // Do not check if the user own any items when the app starts
		options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING; // Verify user's purchases against the store public key.
		options.prefferedStoreNames = new [] {OpenIAB_Android.STORE_GOOGLE}; // prefer Google Play
		options.storeKeys = new Dictionary<string, string> {{ OpenIAB_Android.STORE_GOOGLE, googlePublicKey }};
		// Init reports back through billingSupportedEvent or billingNotSupportedEvent.
		OpenIAB.init(options);
	}


	void OnGUI() {
	}
	
	void billingSupportedEvent() {
		// Stops the pending purchase from running twice if the event is raised again.
		if(_isInitialized)
		{return;}

		_isInitialized = true;
		Debug.Log("billingSupportedEvent");

		OpenIAB.queryInventory( new [] {SKU_COMPRAPX, SKU_PREMIUM});

		if(_Producto!=null)
		{


			// Example: after CompraPremium with ads shown, _Producto is "no_ads", so this branch
			// buys it and sets _Producto to null. The consumable check below is then false.
			if(_Producto==SKU_PREMIUM)
			{
				if(PlayerPrefs.GetInt("MuestraPubli")==1)
				{

					OpenIAB.queryInventory( new [] {SKU_PREMIUM});
					OpenIAB.purchaseProduct(SKU_PREMIUM, string.Empty);
					_Producto=null;
				}
			}

			if(_Producto==SKU_COMPRAPX)
			{
				OpenIAB.queryInventory( new [] {SKU_COMPRAPX});
				OpenIAB.consumeProduct(Purchase.CreateFromSku(SKU_COMPRAPX));
				OpenIAB.purchaseProduct(SKU_COMPRAPX, string.Empty);
				_Producto=null;
			}
		}
	}

	void billingNotSupportedEvent(string error) {
		Debug.Log("billingNotSupportedEvent: " + error);
	}
	
	void queryInventorySucceededEvent(Inventory inventory) {
		Debug.Log("queryInventorySucceededEvent: " + inventory);

		if(inventory!=null)
		{
			_label = inventory.ToString();
		}
	}
	
	void queryInventoryFailedEvent(string error) {
		Debug.Log("queryInventoryFailedEvent: " + error);
		_label = error;
	}
	
	void purchaseSucceededEvent(Purchase purchase) {
		Debug.Log("purchaseSucceededEvent: " + purchase.Sku);
		_label = "purchaseSucceededEvent: " + purchase.Sku;

		if(purchase.Sku==SKU_COMPRAPX)
		{
			PlayerPrefs.SetInt("CompraPx",1);
		}

		if(purchase.Sku==SKU_PREMIUM)
		{
			// The premium item also sets "CompraPx" to 1, so either purchase sets that flag.
			PlayerPrefs.SetInt("CompraPx",1);
			PlayerPrefs.SetInt("MuestraPubli",0);

			// Calls "OcultaTodos" on the "Menu" component of that object, but only if the object
			// is found in the scene.
			if(GameObject.Find("publicidadadmob"))
			{
				GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");
			}
		}

		// Consume item
		if(purchase.Sku==SKU_COMPRAPX)
		{
			// Consuming the consumable lets it be bought again; the premium item is never
			// consumed.
			OpenIAB.consumeProduct(purchase);
		}
	}
	
	/// <summary>
	/// errorCode is ignored; only the message is logged and stored.
	/// </summary>
	void purchaseFailedEvent(int errorCode, string errorMessage) {
		Debug.Log("purchaseFailedEvent: " + errorMessage);
		_label = errorMessage;
	}

	void consumePurchaseSucceededEvent(Purchase purchase) {
		_label = "consumePurchaseSucceededEvent: " + purchase.Sku;
		Debug.Log("consumePurchaseSucceededEvent: " + purchase.Sku);
	}
	
	void consumePurchaseFailedEvent(string error) {
		Debug.Log("consumePurchaseFailedEvent: " + error);
		_label = "Consume Failed: " + error;

	}
}
