using UnityEngine;

public class IxmezoGate : MonoBehaviour {
	private AndroidJavaObject pObj ;
	private AndroidJavaObject ajObj;
	public readonly string VERSION = "0.27";
	private bool isNotificationEnable = true;
	public System.Action<string> webViewHandler;
	private AndroidJavaObject webViewObj;
	public IxmezoSocialGate Social {
		get{
			return IxmezoSocialGate.instance;
		}
	}
	
	public IxmezoPaymentGate Payment{
		get{
			return IxmezoPaymentGate.instance;
		}
	}
	
	#region MonoSingleTon
		// Instance 
		private static IxmezoGate _instance = null;		
	    /// <summary>
	    /// Uses the scene instance if there is one. Otherwise it creates one and initializes it at
	    /// once; a scene instance initializes in its own Start.
	    /// </summary>
	    public static IxmezoGate instance {
	        get {
	            if(_instance == null) {
					// Find Object
	                _instance = (IxmezoGate) FindObjectOfType(typeof(IxmezoGate));
	
	                if(_instance == null) {
						// Create GameObject
	                    GameObject go = new GameObject("IxmezoGate");
	                    _instance = go.AddComponent<IxmezoGate>();
	                    _instance.init();
	                }
	            }
	            return _instance;
	        }
	    }
	
	/// <summary>
	/// The Java lookup runs only once, because ixmezoInit returns early when pObj is already set.
	/// </summary>
	public void init(){
		ixmezoInit() ;
		DontDestroyOnLoad (this);
	}
	void Start(){
		// A second IxmezoGate destroys its whole GameObject, so only the singleton survives scene
		// loads.
		if(_instance != null && _instance != this){
			DestroyImmediate(gameObject, true);
			return;
		}
		init();	
	}
	#endregion
	/// <summary>
	/// Every pObj method below needs this lookup first, otherwise pObj is null.
	/// </summary>
	private void ixmezoInit()
	{
		if(null != pObj){
			return;
		}
		AndroidJavaClass pClass = new AndroidJavaClass("com.ixmezo.ixmezobase.IxmezoMainActivity");
		pObj = pClass.GetStatic<AndroidJavaObject> ("ixmezoActivity");
		Debug.Log(" ixmezoInit  "+pObj);
	}
    public string getDeviceInfo()
	{
		return pObj.Call<string>("getDeviceInfo");
	}
	/**
	 * 디바이스 언어를 반환합니다.
	 * @return
	 */
    public string getLanguage()
    {
		return  pObj.Call<string>("getLanguage");
	}
	/**
	 * 광고를 위한 ADMOB key를 반환합니다.
	 * @return
	 */
    public string getAdmobDeviceID()
    {

		Debug.Log("ADMOB DEVICEID");
		return pObj.Call<string>("getAdmobDeviceID");
	}
    public string getGoogleAcount()
    {
		return pObj.Call<string>("getGoogleAccount");
	}
	

	public string getExecParam()
	{
		return pObj.Call<string>("getExecParam");
	}
	public void clearExecParam() {
		pObj.Call("clearExecParam");
	}
	/**
	 * 디바이스 시간 확인
	 * @return
	 */
	public bool checkAutoTime()
	{
		return pObj.Call<bool>("checkAutoTime");
	}
	
	/// <summary>
	/// Runs once. The notification, night mode, token and local alarm methods all use ajObj and
	/// need this call first.
	/// </summary>
	public  void initNotification(string senderID)
	{
		if(null != ajObj){
			return;
		}
		AndroidJavaClass ajClass = new AndroidJavaClass("com.ixmezo.gcm.GcmManager");
		ajObj = ajClass.CallStatic<AndroidJavaObject> ("getInstance") ;
		ajObj.Call("setListenerObjct",  getPath());
		ajObj.Call ("initGCM" , senderID);
	}
	
	public bool notificationEnable {
	    get { 
			// Always reads the native flag and overwrites the cached value. Only "Y" counts as
			// enabled.
			isNotificationEnable = ajObj.Call<string>("getNotiEnable")=="Y" ? true : false;
			return isNotificationEnable;
		}
	    set {
			isNotificationEnable = value;
			ajObj.Call("setNotiEnable", isNotificationEnable);
		}
	}
	
	/// <summary>
	/// Hours and minutes are sent as minutes since midnight. For example, 22:30 becomes 1350 and
	/// 07:05 becomes 425.
	/// </summary>
	public void setNightMode(bool isNightMode, int startHour, int startMin, int endHour, int endMin) {
		ajObj.Call("setNightMode", isNightMode, startHour* 60 + startMin, endHour*60 + endMin);
	}
	
	public bool getNightMode() {
	    return ajObj.Call<string>("getNightMode")=="Y" ? true : false;
	}
	
	public string getDiviceToken() {
		return ajObj.Call<string>("getGCMTokken");
	}
    
	/// <summary>
	/// 로컬 노티피케이션을 설정합니다.  
	/// </summary>
	/// <returns>The local notification.</returns>
	/// <param name="title">Title.</param>
	/// <param name="msg">Message.</param>
	/// <param name="msec">Int. 설정시간이 되면 로컬 노티가 뜸. 설정 시간이 되지 않았다고해서 앱이 꼭 종료할 필요는 없음. 앱 실행 중 설정시간이 지나면 노티가 뜸.</param>
	public int setLocalNotification(string title,  string msg, int msec){
		// ticker defaults to title, and the next overload passes an empty imageURL.
		return setLocalNotification(title,title,msg,msec);
	}
	/// <summary>
	/// 로컬 노티피케이션을 설정합니다.  
	/// </summary>
	/// <returns>The local notification.</returns>
	/// <param name="title">Title.</param>
	/// <param name="ticker">Ticker 앱실행시 잠깐 보여줌.</param>
	/// <param name="msg">Message.</param>
	/// <param name="msec">Int. 설정시간이 되면 로컬 노티가 뜸. 설정 시간이 되지 않았다고해서 앱이 꼭 종료할 필요는 없음. 앱 실행 중 설정시간이 지나면 노티가 뜸.</param>
	public int setLocalNotification(string title, string ticker, string msg, int msec){
		return setLocalNotification(title,ticker,msg,string.Empty,msec);
	}
	/// <summary>
	/// 로컬 노티피케이션을 설정합니다.  
	/// </summary>
	/// <returns>The local notification.</returns>
	/// <param name="title">Title.</param>
	/// <param name="ticker">Ticker 앱실행시 잠깐 보여줌.</param>
	/// <param name="msg">Message.</param>
	/// <param name="imageURL">Image UR.L</param>
	/// <param name="msec">Int. 설정시간이 되면 로컬 노티가 뜸. 설정 시간이 되지 않았다고해서 앱이 꼭 종료할 필요는 없음. 앱 실행 중 설정시간이 지나면 노티가 뜸.</param>
	public int setLocalNotification(string title,string ticker, string msg,string imageURL, int msec) {
		// Returns the int that native setAlarm returns.
		return ajObj.Call<int>("setAlarm", title,ticker, msg,imageURL, msec) ;
	}
	
	
	
	public void cancelLocalNotification(int notiID){
		ajObj.Call("cancelAlarm" ,notiID);	
	}
	
	public void clearLocalNoti(){
		ajObj.Call("clearAlarm") ;
	}
	
	/// <summary>
	/// Receives web view messages. When webViewHandler is unset, the message is only logged.
	/// </summary>
	public void onWebMessage(string msg){
		Debug.Log("onWebMessage  : "+msg);
		if(null != webViewHandler){
			webViewHandler(msg) ;	
		}
	}
	
	public void openURL(string url){
		// Sends zero for both width and height.
		openURL(url , 0, 0);
	} 
	/// <summary>
	/// openURL needs this call first, because webViewObj stays null until then.
	/// </summary>
	public void initWebview(){
		if(null != webViewObj){
			return;
		}
		AndroidJavaClass wClass = new AndroidJavaClass("com.ixmezo.webview.WebViewManager");
		webViewObj = wClass.CallStatic<AndroidJavaObject> ("getInstance") ;
		webViewObj.Call("setListenerObjct",  getPath());
		webViewObj.Call ("initWebView") ;
	}
	
	public void openURL(string url, int width , int height) {
        webViewObj.Call("openURL", url,width, height);
	}
	
	/// <summary>
	/// Builds the hierarchy path, for example "Root/IxmezoGate", which is handed to the native side
	/// as the listener object.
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
	
}
