/*
 * Runs a Google Play billing flow for the single product id held in skuItem. Launch starts
 * billing; when billing is supported, the inventory is queried for that id. An owned purchase
 * grants ad removal, and otherwise the purchase screen is opened; a successful purchase grants it
 * too. Outcomes are left in the public Msg and haveToRestart fields for other code to read, and
 * the handlers are attached only while the component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class Iap : MonoBehaviour {

	public bool haveToRestart;
	
	private string publicKey ="YOUR_GOOGLE_PLAY_PUBLIC_KEY";  
	private string skuItem = "mission1";
	public string Msg=string.Empty;
	
	// Use this for initialization
	public void Launch ()
	{
		Msg=string.Empty;
		haveToRestart=false;
		GoogleIAB.init(publicKey);
	}

	/// <summary>
	/// Subscribing here and removing the handlers in OnDisable keeps one handler per event across
	/// enable cycles.
	/// </summary>
	void OnEnable()
	{
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
	}
	
	
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
	}
	
	void billingSupportedEvent()
	{

		iapRestore();
	}
	
	void billingNotSupportedEvent( string error )
	{
		Msg="Billing not supported";

	}
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{

		bool ihaveit=false;
		for(int i=0;i<purchases.Count;i++){
			
			if(purchases[i].productId==skuItem){
				// Only the Purchased state counts. A cancelled or refunded entry leaves ihaveit
				// false, so a new purchase is started.
				if (purchases[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased){
					ihaveit=true;
					setAchat();
				}else if (purchases[i].purchaseState == GooglePurchase.GooglePurchaseState.Cancelled){
				}else if (purchases[i].purchaseState == GooglePurchase.GooglePurchaseState.Refunded){
				}
			}
		}
		
		// Reached after every successful query, including one with an empty purchase list.
		if(!ihaveit){
			iapBuy();
		}

	}
	
	void queryInventoryFailedEvent( string error )
	{
		Msg="Connection Failed...";

		if(Config.DEBUG) {
			Utils.Log (error);
		}

	}
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		if(purchase.productId==skuItem){
			setAchat();
		}

	}
	
	void purchaseFailedEvent( string error )
	{
		Msg = "Purchase Failed...";
		
		if(Config.DEBUG) {
			Utils.Log (error);
		}		
	}
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		if(Config.DEBUG) {
		Utils.Log ("consumePurchaseSucceededEvent: " + purchase);
		}
	}
	
	void iapBuy(){
		GoogleIAB.purchaseProduct(skuItem);
	}
	
	void iapRestore(){
		string[] skuList = new string[]{skuItem};
		GoogleIAB.queryInventory( skuList );
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void setAchat(){
		if(Config.DEBUG) {
		Utils.Log ("Purchase OK");
		}
		Msg = "Thank you very much !";
		
		// Stores the same mission1 flag that BatchModule writes, then sets NOADS and raises
		// haveToRestart for the code that reads it.
		PlayerPrefs.SetInt ("mission1", 1);
		
		
		Config.NOADS = true;
		haveToRestart= true;
	}
}
