/*
 * Unlocks the full game either through a license server check or through an in-app purchase on
 * Android, and stores the result under the PersistentData key "PurchasedFullGame". TryAutoUnlock,
 * CheckPromoCode and PurchaseFullGame all start the RequestLicense coroutine, which needs the URL
 * that Start builds, so Start must have run first. When PurchaseFullGame has set shouldPurchase,
 * the coroutine ends by calling StartPurchase, whatever the license reply was. StartPurchase
 * subscribes handlers to GoogleIABManager events, and each handler that ends the store flow calls
 * CleanupStore, which removes those handlers and the spinner. License and store unlocks both go
 * through ActivatePurchase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PurchaseController : MonoBehaviour {
	protected string freeAppMessage = string.Empty;
	protected const string PRODUCT_ID = "full_game";
	protected static string LICENSE_URL;
	protected bool isPurchased;
	protected GameObject spinner;
	[SerializeField]protected GameObject spinnerPrefab;
	protected WWW request;
	/// <summary>
	/// Set only by PurchaseFullGame and cleared by StartPurchase; RequestLicense checks it as its
	/// last step to chain into the store purchase.
	/// </summary>
	protected bool shouldPurchase;

	void Start () {
		// For this version type the game counts as purchased from the start; the flag is written
		// before isPurchased is read below, so it takes effect on this run.
		if(Game.VERSION_TYPE == Game.VersionType.SMARTPASS_UBINURI) {
			PersistentData.SetInt("PurchasedFullGame", 1);
		}
		
		// The system language is escaped so a name with spaces cannot break the query string;
		// RequestLicense appends "&code=..." to this URL.
		LICENSE_URL = "http://lorvario.example/neonzone/api/license.php?api=4&language="+WWW.EscapeURL(Application.systemLanguage.ToString());
		isPurchased = PersistentData.GetInt("PurchasedFullGame") == 1;
	}
	
	public void TryAutoUnlock()
	{
		// Once unlocked, no license request is made from here.
		if(isPurchased) {
			return;
		}
		
		StartCoroutine(RequestLicense(string.Empty));
	}
	
	public void CheckPromoCode(string code)
	{
		// RequestLicense destroys this spinner when the reply arrives or the wait runs out.
		if(spinner == null) {
			spinner = (GameObject)Instantiate(spinnerPrefab);
		}
		
		StartCoroutine(RequestLicense(code));
	}
	
	protected IEnumerator RequestLicense(string code)
	{
		if(request != null) {
			yield return 0;
		}
		
		// An empty code means an automatic check; timeouts and empty replies are only reported
		// when a code was given.
		if (code != string.Empty) {
			request = new WWW(LICENSE_URL+"&code="+WWW.EscapeURL(code));
		} else {
			request = new WWW(LICENSE_URL);
		}
		
		// A fixed 2 seconds plus up to about 4 seconds of polling every 0.1 s, so the reply is
		// handled roughly 2 to 6 seconds after the request starts.
		yield return new WaitForSeconds(2);
		
		float startTime = Time.time;
		while (!request.isDone && (Time.time-startTime) <= 4) {
   		 	yield return new WaitForSeconds(0.1f);
		}
		
		if(spinner != null) {
			Destroy(spinner);
		}
		
		// On timeout the pending request is disposed; an automatic check fails without a message.
		if(!request.isDone) {
			request.Dispose();
			if (code != string.Empty) {
				Notification.Notify(Translate.TranslateString("Cannot reach license server"), 3.5f);
			}
		}
		else if(request.error != null) {
			Notification.Notify(Translate.TranslateString("Cannot reach license server"), 3.5f);
			Debug.Log("Request error: " + request.error);
        } else if (request.text != string.Empty) {
			// The reply is split on ';'. Example: "42;Welcome" unlocks and later shows "Welcome",
			// "0;Invalid code" only shows "Invalid code", and a reply with no ';' is reported as
			// invalid.
			string[] reply = request.text.Split(';');
			
			if(reply.Length >= 2) {
				if(reply[0].Trim() == "42") {
					freeAppMessage = reply[1].Trim();
					// ActivatePurchase reloads the main menu and the server message follows 2
					// seconds later; Invoke calls by method name, so renaming FreeAppADayMessage
					// breaks it.
					ActivatePurchase();
					Invoke("FreeAppADayMessage", 2);
				}
				else if(reply[1].Trim() != string.Empty) {
					Notification.Notify(reply[1].Trim(), 3.5f);
				}
			}
			else
			{
				Notification.Notify(Translate.TranslateString("Server response invalid"), 3.5f);
			}
		} else if (code != string.Empty) {
			Notification.Notify(Translate.TranslateString("Cannot reach license server"), 3.5f);
		}
		
		// Runs after every outcome above, including a successful license unlock.
		if (shouldPurchase) {
			StartPurchase();
		}
	}
	
	/// <summary>
	/// Persists the unlock before updating the in-memory flag and reloading the main menu.
	/// </summary>
	protected void ActivatePurchase()
	{
		PersistentData.SetInt("PurchasedFullGame", 1);
		isPurchased = true;
		LoadMainMenu();
	}
	
	public bool IsPurchased()
	{
		return isPurchased;
	}
	
	protected void FreeAppADayMessage()
	{
		Notification.Notify(freeAppMessage, 20, true);
	}
	
	protected void StoreFailedMessage()
	{
		Notification.Notify(Translate.TranslateString("Purchase failed. Check connection."), 3.5f);
	}
	
	protected void PurchaseCompleteMessage()
	{
		Notification.Notify(Translate.TranslateString("Full game unlocked."), 3.5f);
	}
	
	protected void PurchaseRestoredMessage()
	{
		Notification.Notify(Translate.TranslateString("Purchase restored."), 3.5f);
	}
	
	protected void PurchaseFailedMessage()
	{
		Notification.Notify(Translate.TranslateString("Purchase not completed."), 3.5f);
	}
	
	protected void LoadMainMenu()
	{
		// Needs a scene object named "rootScene" with RootSceneScript; "mainMenu" is loaded
		// through its fading, additive load.
		GameObject rootScene = GameObject.Find("rootScene");
		RootSceneScript rootSceneScript = rootScene.GetComponent<RootSceneScript>();
		rootSceneScript.LoadNewLevel("mainMenu", true);
	}
	
	public void PurchaseFullGame()
	{
		shouldPurchase = true;
		StartCoroutine(RequestLicense(string.Empty));
	}
	
	protected void StartPurchase()
	{
		shouldPurchase = false;
		
		if(spinner == null) {
			spinner = (GameObject)Instantiate(spinnerPrefab);
		}
		
		// Handlers are added before the platform check, so CleanupStore, called on each success
		// and failure path, finds matching handlers to remove.
		GoogleIABManager.billingSupportedEvent += BillingSupported;
		GoogleIABManager.billingNotSupportedEvent += BillingNotSupported;
		GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailed;
		GoogleIABManager.purchaseSucceededEvent += PurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
		
		//Editor check
		if(Application.platform != RuntimePlatform.Android) {
			Notification.Notify(Translate.TranslateString("You have to run on device to purchase"), 3.5f, true);
			CleanupStore();
			return;
		}
		
		// From here the subscribed handlers carry the flow: BillingSupported queries inventory,
		// QueryInventorySucceeded restores or buys, and the purchase events finish it.
		GoogleIAB.setAutoVerifySignatures(true);
		GoogleIAB.init(Game.STORE_KEY);
	}
	
	private void BillingSupported()
	{
		//Query product info
		string[] skus = { PRODUCT_ID };
		// Only the single full-game product is queried, so the inventory handler looks for just
		// that id.
		GoogleIAB.queryInventory(skus);
	}
	
	private void BillingNotSupported(string error)
	{
		Debug.Log("BillingNotSupported. Store returned: " + error);
		CleanupStore();
		Invoke("StoreFailedMessage", 1);
	}
	
	private void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		//Check purchases
		foreach(GooglePurchase purchase in purchases)
		{
			// An already owned product is restored without buying again; CleanupStore runs first
			// so no later store event reaches these handlers.
			if(purchase.productId == PRODUCT_ID) {
                CleanupStore();
                Invoke("PurchaseRestoredMessage", 2);
                ActivatePurchase();
				return;
			}
		}
		
		//Check if product is available. Then purchase if available
		foreach(GoogleSkuInfo sku in skus)
		{
			if(sku.productId == PRODUCT_ID) {
				// The store handlers stay subscribed here; PurchaseSucceeded or PurchaseFailed
				// cleans up afterwards.
				GoogleIAB.purchaseProduct(sku.productId);
				return;
			}
		}
		
		// Reached when the store lists neither a purchase nor the product.
		Debug.Log("Product ID not available in store.");
		CleanupStore();
		Invoke("StoreFailedMessage", 1);
	}
	
	private void QueryInventoryFailed(string error)
	{
		Debug.Log("QueryInventoryFailed. Store returned: " + error);
		CleanupStore();
		Invoke("StoreFailedMessage", 1);
	}
	
	private void PurchaseSucceeded(GooglePurchase purchase)
	{
		CleanupStore();
		Invoke("PurchaseCompleteMessage", 1);
		ActivatePurchase();
	}
	
	private void PurchaseFailed(string error)
	{
		CleanupStore();
		Invoke("PurchaseFailedMessage", 1);
	}
	
	/// <summary>
	/// Removing a C# event handler that is not subscribed has no effect, so this can run on any
	/// path.
	/// </summary>
	private void CleanupStore()
	{
		if(spinner != null) {
			Destroy(spinner);
		}
		
		GoogleIABManager.billingSupportedEvent -= BillingSupported;
		GoogleIABManager.billingNotSupportedEvent -= BillingNotSupported;
		GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailed;
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
	}
}
