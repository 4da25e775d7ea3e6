/*
 * Drives in-app purchases through the GoogleIAB plug-in as a singleton that survives scene loads.
 * BuyItemTrigger saves the product index and the caller's success and failure callbacks. It then
 * asks the store, or in debug mode answers at once. Store answers come back through the handlers
 * wired in Start, map to a PayItem, and end in PurchaseResult. PurchaseResult calls back, raises
 * OnBillingFinished and resets the saved state. Inventory queries end in RestoreResult instead.
 */
using UnityEngine;

public class PGIAPManager : MonoBehaviour {
	
	public static PGIAPManager m_pIns;
	
	public PAY_CHANNEL payChannel;
	
	//true:跳过真实购买, 完成相应的道具发放逻辑，测试用
	public bool m_DebugMode = false;
	//m_DebugMode=true时，m_DebugIsFailed=true代表购买失败，否则成功
	public bool m_DebugIsFailed = false;
	
	public bool m_ClearData = false;
	
	public delegate void EventResult(params string[] args);
    public static event EventResult OnRestoreFinished;
	public EventResult BillingRequestDelegate;
	public EventResult BillingSuccessDelegate;
	
	public delegate void EventResultNoParam();
    public static event EventResultNoParam OnCannotConnectStore;

	public delegate void EventResultWithPayItemResult(PayItem _payItem, bool _isSucceed); 
	public static event EventResultWithPayItemResult OnBillingStart;
	public static event EventResultWithPayItemResult OnBillingFinished;
	
	private EventResultWithPayItem successCallBack;
	private EventResultWithPayItem failedCallBack;
	
	public PayBase payInfo;
	
	private bool _billingSupported = false;
	
    private int currentPurchaseIndex = -1;
	
	void Awake() {
		m_pIns = this;
		GameObject.DontDestroyOnLoad(gameObject);
		// When set, every PlayerPrefs entry is deleted each time this object wakes.
		if (this.m_ClearData){
			PlayerPrefs.DeleteAll();
		}
	}
	
    void Start () {
		
		// Start replaces any channel set on the component, so the Google catalogue is always used.
		payChannel = PAY_CHANNEL.PC_GOOGLE;
		payInfo = new PayGoogle();
		
		string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		// The plug-in's answers: billing supported, a purchase paid or failed, the owned products (restore).
		GoogleIAB.BillingSupported = () => billingSupported = true;
		GoogleIAB.PurchaseSucceeded = PurchaseSuccess;
		GoogleIAB.PurchaseFailed = (sku) => PurchaseFailed();
		// Restore reports true only if the owned list contains the id at catalogue index 1, which
		// is remove_ad in PayGoogle.
		GoogleIAB.QueryInventorySucceeded = (owned) => RestoreResult(System.Array.IndexOf(owned, payInfo.GetProduct(1).id) >= 0);
		GoogleIAB.init(key);
		GoogleIAB.enableLogging(true); 
	}
	
	public bool billingSupported
    {
        get { return _billingSupported; }
        set { _billingSupported = value; }
    }
	
	public bool canMakePayments() {
		if(this.m_DebugMode){
			return true;
		}
		// When billing is unsupported, OnCannotConnectStore listeners are told before false is
		// returned. billingSupported only turns true through the plug-in's BillingSupported
		// callback.
		if (!_billingSupported){
			if (OnCannotConnectStore != null ){
				OnCannotConnectStore();
			}
		}
		return billingSupported;
	}
	

	public void RequestProductData() {
		Debug.Log("RequestProductData()");
		if (payInfo == null){
			Debug.Log(">>>>> payInfo is null!");
			return;
		}
		//调起商店
		GoogleIAB.queryInventory(payInfo.ProductSkus);
	}
	
	public string GetChannelName(){
		string channelName = string.Empty;
		switch(payChannel){
			case PAY_CHANNEL.PC_GOOGLE:
				channelName = "GOOGLE_STORE";
				break;
			case PAY_CHANNEL.PC_APPLE:
				channelName = "APPLE_STORE";
				break;
			default:
				channelName = "Unknown";
				break;
		}
		Debug.Log("Current Channel Name:" + channelName);
		return channelName;
	}
	
	public void BuyItemTrigger(int typeIndex, EventResultWithPayItem success, // 与下面PurchaseResult中对应
	                                          EventResultWithPayItem failed) { 
		if (!canMakePayments()){
			Debug.Log("BuyItemTrigger : can't payment!");
			return;
		}
		
		Debug.Log("BuyItemTrigger: typeIndex=" + typeIndex);
		
		PayItem item = payInfo.GetProduct(typeIndex);
		if (item == null){
			Debug.Log("BuyItemTrigger: typeIndex=" + typeIndex + ", product is null.");
			return;
		}
				
		item.CreateOrderID();
		// The index and callbacks are kept for the store's answer, which arrives later through
		// PurchaseSuccess or PurchaseFailed. A new purchase made before that answer overwrites
		// them.
		currentPurchaseIndex = typeIndex;
		successCallBack = success;
		failedCallBack = failed;
		
		if (OnBillingStart != null)
			OnBillingStart(item, false);
		
		if(m_DebugMode){
			if (m_DebugIsFailed){
				PurchaseResult(false, item);
			} else {
				PurchaseResult(true, item);
			}
		} else {
			//调起商店
			GoogleIAB.purchaseProduct(item.id);
		}
	}
	
    public void RestoreResult(bool _isSuccess) {
		// This also clears the pending purchase index, so a PurchaseFailed arriving afterwards
		// finds no product and only logs.
		currentPurchaseIndex = -1;
        if (OnRestoreFinished != null) {
            OnRestoreFinished(_isSuccess.ToString());
        }
    }
	
	//from callback
	public void PurchaseSuccess(GooglePurchase purchase){
		Debug.LogError("PurchaseSuccess" +
				"  OrderId:" + purchase.orderId + 
				" ;PurchaseTime :" + purchase.purchaseTime);
		PurchaseSuccess(purchase.productId);
	}
	
	//from callback
	private void PurchaseSuccess(string productId){
		if(productId == string.Empty || payInfo == null){
			Debug.Log("PurchaseSuccess productId:" + productId +
					", payInfo:" + payInfo);
			PurchaseResult(false,null);
			return;
		}
		
		PayItem pItem=null;
		// Linear search by id. pItem is reset to null after each miss, so it is non-null after the
		// loop only on a match; for example, productId gems2 stops at index 5.
		for (int i=0; i < payInfo.itemList.Count; i++) {
			pItem = payInfo.itemList[i];
			if (pItem != null && pItem.id != string.Empty && pItem.id.Equals(productId)) {
				break;
			}
			pItem = null;
		}
		
		if (pItem != null) {
			PurchaseResult(true,pItem);
		} else {
			PurchaseFailed();
		}
	}
	public void RestoreProduct(EventResultWithPayItem success,	EventResultWithPayItem failed) {
		if (!canMakePayments()){
			return;
		}
		RequestProductData();
	}
	
	//from callback
	public void PurchaseFailed(){
		if (payInfo == null){
			Debug.Log("PurchaseFailed  payInfo is null.");
			PurchaseResult(false,null);
			return;
		}
		// The failed product is found from the index saved by BuyItemTrigger. An index of -1
		// yields null from GetProduct.
		PayItem product = payInfo.GetProduct(currentPurchaseIndex);
		Debug.Log("PurchaseFailed: currentPurchaseIndex:" + currentPurchaseIndex);
		PurchaseResult(false,product);
		
	}
	
	public void PurchaseResult(bool result, PayItem product){
		if (product != null) {
			
			
			
			Debug.Log("Unity PurchaseResult:" + result + ",product:" + product.id);
			
			// The caller's callbacks fire only if both were given. The static OnBillingFinished
			// event fires either way.
			if (successCallBack != null && failedCallBack != null) {
				if (result) {
					successCallBack(product);
				} else {
					failedCallBack(product);
				}
			}
			
			if (OnBillingFinished != null)
				OnBillingFinished(product, result);
			
			// Clears the order id that CreateOrderID set. The saved purchase state below is reset
			// even when product is null.
			product.orderId = string.Empty;
		} else {
			Debug.Log("Unity PurchaseResult:" + result + ",product is null!");
		}
		
		currentPurchaseIndex = -1;
		successCallBack = null;
		failedCallBack = null;
	}
}
