/*
 * Holds the selected social platform and passes native JSON results to two handlers. onComplete
 * deserializes a SocialHandlerInfo, then invokes onPlatFormCompleteHandler followed by
 * onCompleteHandler with the same object. The lazy singleton getter finds an existing instance or
 * creates one under IxmezoGate, then runs the one-time _init on whichever instance it resolved.
 */
using UnityEngine;
using System.Collections.Generic;
using Ixmezo;
using JsonFx.Json;
using System;

public class IxmezoSocialGate : MonoBehaviour {
	
	public enum SOCIAL_PLATFORM{
		FACEBOOK,
		KAKAO_TALK,KAKAO_REACH
	}	
	public enum AGEAUTH_LEVEL{
		NONE,LEVEL_1,LEVEL_2
	}	
	public enum AGE_LIMIT{
		NONE,LIMIT_12,LIMIT_15,LIMIT_19
	}
	/// <summary>
	/// These values identify which call a SocialHandlerInfo result answers.
	/// </summary>
	public enum SOCIAL_REQUEST{
		REQ_INIT,REQ_LOGIN,REQ_MYINFO,REQ_FRIEND,REQ_APP_FRIEND,REQ_LOGOUT, REQ_POST ,REQ_SENDMSG,REQ_UNREGISTER
		,REQ_AGEAUTH ,REQ_SIGNUP , REQ_SEND_INVITE, REQ_INGAMESTATE, REQ_REFRESH_MYINFO
	}

	
	public SOCIAL_PLATFORM socialPlatform;
	
	public System.Action<SocialHandlerInfo> onCompleteHandler;
	public System.Action<SocialHandlerInfo> onPlatFormCompleteHandler;
	public enum PROCESS{
		INIT,LOGIN,MYINFO,FRIEND,APP_FRIEND,LOGOUT, POST ,SEND_MSG,UNREGISTER
	}
	
	private bool isInit;
	public string VERSION = "0.12";
	#region SingleToon
		private static IxmezoSocialGate _instance = null;		
	    public static IxmezoSocialGate instance {
	        get {
	            if(_instance == null) {
	                _instance = (IxmezoSocialGate) FindObjectOfType(typeof(IxmezoSocialGate));
	                if(_instance == null) {
	                    GameObject go = new GameObject();
						// getPath returns paths ending in this exact spelling of the name.
						go.name = "IxmezoSocailGate";
	                    _instance = go.AddComponent<IxmezoSocialGate>();
						go.transform.parent = IxmezoGate.instance.transform ;
	                }
	                // Runs for both found and created instances; the isInit flag makes any repeat
	                // call return early.
	                _instance._init();
	            }
	            return _instance;
	        }
	    }
	#endregion
	private void _init(){
		if(isInit){
			return;
		}
		isInit = true;
		Debug.Log("init");
	}
	public void init(){
		switch(socialPlatform){
			
	
	
		}
	}
	
	public void login(){
		switch(socialPlatform){
	
	
	
		}
	}
	
	public void logout(){
		switch(socialPlatform){
	
	
	
		}
	}
	
	public void unregister(){
		switch(socialPlatform){
	
	
	
		}
	}
	
	
	public void reqMyInfo(){
		switch(socialPlatform){
	
	
	
		}
	}
	
	public void reqFriendList(){
		switch(socialPlatform){
	
	
	
		}
	}
	
	public void reqAppFriendList(){
		switch(socialPlatform){
	
	
	
		}
	}
	
	public bool loginCheck(){
		switch(socialPlatform){
		
	
		}
		return false;
	}

	public void showAgeAuth(AGEAUTH_LEVEL level, AGE_LIMIT limit){
		switch(socialPlatform){

		}
	}
	
	public string getAccessToken(){
		switch(socialPlatform){
	
	
	
		}
		return string.Empty;
	}
	
	public User getLocalUser(){
		switch(socialPlatform){
	
	
	
		}
		return null;
	}
	
	public AgeAuthInfo getAgeAuth(){
		switch(socialPlatform){
	
	
	
		}
		return null;
	}
	
	
	public Dictionary<string ,  User> getAppFriensList(){
		switch(socialPlatform){
	
	
	
		}
		return null;
	}
	
	public Dictionary<string ,  User> getFriensList(){
		switch(socialPlatform){
	
	
	
		}
		return null;
	}
	
	public void reqAutoLogin(System.Action<bool> callBack = null , AGEAUTH_LEVEL level = AGEAUTH_LEVEL.NONE, AGE_LIMIT limit = AGE_LIMIT.NONE){
		switch(socialPlatform){
	
	
	
		}
	}

	
	/// <summary>
	/// Walks parents up to the root. For an instance the getter creates, this gives
	/// 'IxmezoGate/IxmezoSocailGate'.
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
	
	
	public void onComplete(string resultStr){
		Debug.Log("--->  " +resultStr);
		SocialHandlerInfo info = JsonReader.Deserialize<SocialHandlerInfo>(resultStr) ;
		// Either handler may be null and is then skipped; the platform handler always runs first.
		if(null != onPlatFormCompleteHandler){
			onPlatFormCompleteHandler.Invoke(info) ; 
		}
		if(null != onCompleteHandler){
			onCompleteHandler(info) ; 
		}
	}
	
	#endregion		
}
