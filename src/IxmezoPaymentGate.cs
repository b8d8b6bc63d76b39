/*
 * Routes purchase calls to the Play Store or App Store wrapper selected by paymentStore, and
 * receives native results as JSON through onPaymetComplete. setPaymentStore, or paymentInit, must
 * run before any buy, finish or restore call. It fetches the wrapper and creates the purchase
 * list, and any other store value falls through every switch with no effect. Purchases parsed from
 * buy and restore results are kept in that list, deduplicated by orderId, for the lookup methods.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;


public class IxmezoPaymentGate : MonoBehaviour {
	
	public enum PAYMENT_STORE{
		TSTORE, GOOGLE_PLAY_STORE,
		KAKAO, APP_STORE
	}
	
	public enum PAYMENT_REQUEST{
		REQ_MISSING_PURCHASE,REQ_BUY_ITEM,REQ_FINISH_ITEM
	}
	
	public enum PROCESS{
		INIT,REQUEST_PAYMENT
	}
	
	public PAYMENT_STORE paymentStore;
	
	/// <summary>
	/// Stays null until paymentInit runs, so lookups and callbacks before that point throw.
	/// </summary>
	private  List<PaymentInfo> missingPurchaseList;
	
	public System.Action<PaymentHandlerInfo> onPaymentHandler;
	
	private PP_PlayStore playStore;
	private PP_AppStore appStore;	
	
	#region MonoSingleTon
		// Instance 
		private static IxmezoPaymentGate _instance = null;		
	    public static IxmezoPaymentGate instance {
	        get {
	            if(_instance == null) {
					// Find Object
	                _instance = (IxmezoPaymentGate) FindObjectOfType(typeof(IxmezoPaymentGate));
	
	                if(_instance == null) {
						// Create GameObject
	                    GameObject go = new GameObject();
						go.name = "IxmezoPaymentGate";
	                    _instance = go.AddComponent<IxmezoPaymentGate>();
						// Parenting under IxmezoGate makes getPath return, for example,
						// 'IxmezoGate/IxmezoPaymentGate'. PP_PlayStore registers that path with
						// the native billing plugin as its listener.
						go.transform.parent = IxmezoGate.instance.transform ;
	                }
	            }
	            return _instance;
	        }
	    }
	#endregion
	
	public void setPaymentStore(PAYMENT_STORE store){
		paymentStore = store;
		paymentInit ();		
	}
	
	public  void paymentInit(){
		switch(paymentStore){
		case PAYMENT_STORE.GOOGLE_PLAY_STORE: playStore = PP_PlayStore.instance;
			break;
		case PAYMENT_STORE.APP_STORE:	appStore = PP_AppStore.instance;
			break;
		}
		// Replacing the list drops every purchase tracked before a store change.
		missingPurchaseList = new List<PaymentInfo>();
	}
	
	public void buyItem(string itemID, string developPayload = ""){
		switch(paymentStore){
		case PAYMENT_STORE.GOOGLE_PLAY_STORE: playStore.buyItem(itemID,developPayload);
			break;
		case PAYMENT_STORE.APP_STORE:	appStore.buyItem(itemID,string.Empty);
			break;
		}
	}
	
	/// <summary>
	/// A Google purchase without an orderId is confirmed by its product SKU instead.
	/// </summary>
	public void finishItem(PaymentInfo pi){
		switch(paymentStore){
		case PAYMENT_STORE.GOOGLE_PLAY_STORE: 
				if(string.IsNullOrEmpty(pi.orderId)){
					playStore.confirmPurchaseBySKU(pi.productId);
				}else{
					playStore.confirmPurchase(pi.orderId);
				}
			break;
		case PAYMENT_STORE.APP_STORE:	appStore.confirmPurchase(pi.orderId);
			break;
		}
	}
	
	public void finishItem(string orderID){
		switch(paymentStore){
		case PAYMENT_STORE.GOOGLE_PLAY_STORE: 
				playStore.confirmPurchase(orderID);
			break;
		case PAYMENT_STORE.APP_STORE:	appStore.confirmPurchase(orderID);
			break;
		}
	}
		
	public void reqMissingItems(){
		switch(paymentStore){
		case PAYMENT_STORE.GOOGLE_PLAY_STORE: playStore.restorePurchase();
			break;
		case PAYMENT_STORE.APP_STORE:	appStore.restorePurchase();
			break;
		}
	}
	
	/// <summary>
	/// Any store other than the two handled reports false.
	/// </summary>
	public bool checkLocalAuth(PaymentInfo paymentInfo){
		switch(paymentStore){
		case PAYMENT_STORE.GOOGLE_PLAY_STORE: return playStore.checkLocalAuth(paymentInfo);
		case PAYMENT_STORE.APP_STORE:	return appStore.checkLocalAuth(paymentInfo);
		}
		return false;
	}
	
	/// <summary>
	/// Walks up the parents to the root, prefixing each name followed by a slash.
	/// </summary>
	public string getPath(){
		string path = name;
		Transform tran = transform;
		while (tran.parent != null) {
			tran = tran.parent;
			path = tran.name + "/" + path;
		}
       return path;
    }
	
	
		
	// receive callBack
	#region ReceiveCallBack
	
	
	public void onPaymetComplete(string result){
		
		// If the JSON omits request, it stays at PaymentHandlerInfo's default, REQ_BUY_ITEM.
		PaymentHandlerInfo info = JsonReader.Deserialize<PaymentHandlerInfo>(result) ;
		if(info.isSuccess){
			// A restore result replaces the tracked set, so purchases it does not list are dropped
			// before the new ones are added.
			if(PAYMENT_REQUEST.REQ_MISSING_PURCHASE == info.request){
				missingPurchaseList.Clear();
			}
			if(info.payments != null){
				foreach(PaymentInfo pi in info.payments){
					// For Google purchases, init fills orderId and productId from purchaseData;
					// deduplication and the lookups depend on those fields.
					pi.init();
					if( PAYMENT_REQUEST.REQ_BUY_ITEM == info.request
						||  PAYMENT_REQUEST.REQ_MISSING_PURCHASE == info.request){
						addMissingPurchaseList(pi);
					}
				}
			}
		}
		
		// The handler also fires on failure, in which case the list is left untouched.
		if(null !=  onPaymentHandler){
			onPaymentHandler(info);
		}
	}
	
	/// <summary>
	/// Returns the first tracked match, or null when there is none; the orderId lookup below works
	/// the same way.
	/// </summary>
	public PaymentInfo getPaymentInfoByProductId(string prodructId){
		foreach(PaymentInfo pi in missingPurchaseList){
			if(pi.productId == prodructId){
				return pi;
			}
		}
		return null;
	}
	public PaymentInfo getPaymentInfoByOrderId(string orderId){
		foreach(PaymentInfo pi in missingPurchaseList){
			if(pi.orderId == orderId){
				return pi;
			}
		}
		return null;
	}
	
	public PaymentInfo[] getMissingPurchase(){
		return missingPurchaseList.ToArray();
	}
	
	/// <summary>
	/// Skips a purchase whose orderId equals one already tracked. Two null orderIds also count as
	/// equal, so only the first of them is kept.
	/// </summary>
	private void addMissingPurchaseList(PaymentInfo pi){
		foreach(PaymentInfo p in missingPurchaseList){
			if( p.orderId == pi.orderId ){
				return;
			}
		}
		missingPurchaseList.Add(pi);
	}
	
	#endregion	
}
