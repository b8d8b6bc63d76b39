/*
 * One purchase as reported by a store. For Google Play, init parses purchaseData into a
 * GooglePayment and copies its identifying fields over; records from other stores keep their
 * values unchanged.
 */
using UnityEngine;
using JsonFx.Json;


public class PaymentInfo {
	
	public enum STORE{
		TSTORE,GOOGLE_PLAY_STORE, KAKAO_SOTRE, APP_STORE
	}
	
	public STORE store ;
	public string packageName;
	public string orderId;
	public string productId;
	public string developerPayload;
	
	public string purchaseData;
	public string signature;
	
	//for Apple AppStore .
	public string receipt;
	
	public PaymentInfo init(){
		
		if(PaymentInfo.STORE.GOOGLE_PLAY_STORE == store){
			GooglePayment gp = JsonReader.Deserialize<GooglePayment>(purchaseData);
			packageName =	gp.packageName;
			orderId =	gp.orderId ;
			productId =	gp.productId ;
			developerPayload =	gp.developerPayload ;

		}
		
		// Returns the same instance, so the call can be chained.
		return this;
	}
}

/// <summary>
/// Holds the fields of the Google purchase JSON that init reads.
/// </summary>
public class GooglePayment{
	public string packageName;
	public string orderId;
	public string productId;
	public string developerPayload;
}
