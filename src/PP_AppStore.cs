/*
 * App Store wrapper that IxmezoPaymentGate calls when paymentStore is APP_STORE. Its singleton is
 * created lazily the same way as the Play Store wrapper's. Checking a PaymentInfo returns true,
 * while the raw-signature overload returns false.
 */
using UnityEngine;

public class PP_AppStore : MonoBehaviour {
	
	public enum PurchaseState{
		SUCCESS,ERROR,MISSING,FINISH,
		LOCAL_AUTH_SUCCESS,LOCAL_AUTH_FAIL
	}
	
	
	public System.Action<string, string > onPurchaseHandler;
	public bool isLocalAUTH ;
	public string VERSION = "0.11";
	
	#region MonoSingleTon
		// Instance 
		private static PP_AppStore _instance = null;		
	    public static PP_AppStore instance {
	        get {
	            if(_instance == null) {
					// Find Object
	                _instance = (PP_AppStore) FindObjectOfType(typeof(PP_AppStore));
	
	                if(_instance == null) {
						// Create GameObject
	                    GameObject go = new GameObject("PP_AppStore");
             
	                    _instance = go.AddComponent<PP_AppStore>();
						_instance.initStore();
	                }
	            }
	            return _instance;
	        }
	    }
	
		/// <summary>
		/// A component placed in the scene initializes here, then checks whether another copy
		/// already holds the singleton.
		/// </summary>
		void Start(){
			initStore();
			checkInstance();
		}
	
	    void checkInstance() {
	        // Reading instance may assign this object when none is set yet, so only a second copy
	        // logs the error.
	        if(instance != this) {
	            Debug.LogError("PP_AppStore is Duplicated!!\nPlease remove other PP_AppStore.\nPP_AppStore Must Only One Object");
	        }
	    }
	#endregion
	public void initStore(){
	}
	
	
	
	public void buyItem(string itemId,string developPayload = ""){
	}
	
	
	public void restorePurchase()
	{
	}
	
	public void confirmPurchase(string orderID)
	{
	}
	
	public bool checkLocalAuth(string signData,string signature,string publicKey){
		return false;
	}
	
	/// <summary>
	/// Every PaymentInfo passes this check.
	/// </summary>
	public bool checkLocalAuth(PaymentInfo paymentInfo){
		return true;
	}
	
}
