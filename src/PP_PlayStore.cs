/*
 * Wraps the Android billing plugin for Google Play. initStore fetches the plugin once, registers
 * IxmezoPaymentGate's hierarchy path as the receiver of results, and starts billing; after that,
 * buy, restore and confirm calls pass straight through. checkLocalAuth verifies a purchase
 * signature locally against googlePublicKey using SecurityData.
 */
using UnityEngine;
using JsonFx.Json;

public class PP_PlayStore : MonoBehaviour {
	
	public enum PurchaseState{
		SUCCESS,ERROR,MISSING,FINISH,
		LOCAL_AUTH_SUCCESS,LOCAL_AUTH_FAIL
	}
	
	
	public System.Action<string, string > onPurchaseHandler;
	public bool isLocalAUTH ;
	private AndroidJavaObject iabObj;
	public string VERSION = "0.13";
	/// <summary>
	/// Base64 key read by the PaymentInfo overload of checkLocalAuth. While it is empty, every
	/// local check fails.
	/// </summary>
	public string googlePublicKey = string.Empty;
	
	
	#region MonoSingleTon
		// Instance 
		private static PP_PlayStore _instance = null;		
	    public static PP_PlayStore instance {
	        get {
	            if(_instance == null) {
					// Find Object
	                _instance = (PP_PlayStore) FindObjectOfType(typeof(PP_PlayStore));
	
	                if(_instance == null) {
						// Create GameObject
	                    GameObject go = new GameObject("PP_PlayStore");
	                    _instance = go.AddComponent<PP_PlayStore>();
						// A created instance initializes here, while a scene instance initializes
						// in Start.
						_instance.initStore();
	                }
	            }
	            return _instance;
	        }
	    }
	
		void Start(){
			initStore();
			checkInstance();
		}
	
	    void checkInstance() {
	        if(instance != this) {
	            Debug.LogError("PP_PlayStore is Duplicated!!\nPlease remove other PP_PlayStore.\nPP_PlayStore Must Only One Object");
	        }
	    }
	#endregion
	public void initStore(){
		// Makes a repeated call, such as from the getter and then Start, return early.
		if(null != iabObj){
			return;
		}
		AndroidJavaClass iab = new AndroidJavaClass("com.ixmezo.billing.PlayStorePlugin");
		iabObj = iab.CallStatic<AndroidJavaObject>("getInstance") ;
		// Results go to IxmezoPaymentGate rather than this object. Reading its instance here may
		// also create it under IxmezoGate.
		iabObj.Call("setListenerObjct",IxmezoPaymentGate.instance.getPath());
		iabObj.Call ("initPaymentPlayStore");
	}
	
	public void buyItem(string itemId,string developPayload = ""){
		iabObj.Call("googlePurchaseItem",itemId,developPayload);
	}
	
	public void restorePurchase()
	{
		iabObj.Call ("restoreGoogleInAppPurchase");
	}
	
	public void confirmPurchase(string orderID)
	{
		Debug.Log("orderID : "+orderID);
		iabObj.Call("confirmOrderID", orderID);
	}
	
	public void confirmPurchaseBySKU(string sku)
	{
		Debug.Log("sku : "+sku);
		iabObj.Call("confirmSKU", sku);
	}
	
	/// <summary>
	/// Each empty input is rejected with its own error log before any decoding happens.
	/// </summary>
	public bool checkLocalAuth(string signData,string signature,string publicKey){
		if(string.IsNullOrEmpty(publicKey)){
			Debug.LogError("privateKey is Empty.");
			return false;
		}
		if(string.IsNullOrEmpty(signData)){
			Debug.LogError("signData is Empty.");
			return false;
		}
		if(string.IsNullOrEmpty(signature)){
			Debug.LogError("signature is Empty.");
			return false;
		}

		return Ixmezo.utils.SecurityData.verifyPurchase(publicKey,signData,signature);
	}
	
	/// <summary>
	/// Verifies the raw purchaseData JSON against its signature, not the fields parsed from it.
	/// </summary>
	public bool checkLocalAuth(PaymentInfo paymentInfo){
		return checkLocalAuth(paymentInfo.purchaseData,paymentInfo.signature,googlePublicKey);
	}
	
}
