/*
 * Forwards game calls to static methods of Android Java classes through AndroidJavaClass. Most
 * calls go through callSdkApi to the class named in SDK_JAVA_CLASS. Device id, logger and purchase
 * reporting call MainActivity directly, and toasts go to the current Unity activity. A purchase
 * runs in two stages: StartPay starts a coroutine on the GameManager that first waits for the
 * ChongZhiController to get an order id, then hands that id and the product details to pay as one
 * JSON string. submitExtendData packs the caller's seven values, plus the player id and current
 * server id, into JSON the same way.
 */
using LitJson;
using UnityEngine;
using System.Collections;


public class DraviTraGameSDK : MonoBehaviour {
	const string SDK_JAVA_CLASS = "com.fleetcommander.ships.DraviTraGameSDK";
	
	/// <summary>
	/// Sends toinitall with no arguments; the log line runs after the Java call returns.
	/// </summary>
	public static void InitAll() {
		callSdkApi("toinitall");
		Debug.Log("DraviTraGameSDK  to  init allfunction");
	}
	
	public static void login() {
	}
		
	/// <summary>
	/// Returns whatever getDeivceId returns. result stays empty until that call returns, and the
	/// using block releases the Java class reference afterwards.
	/// </summary>
	public static string getDeviceid(){
		string result = string.Empty;
		log("Unity3D getDeviceid calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass("com.fleetcommander.ships.MainActivity"))
		{
			result = jc.CallStatic<string>("getDeivceId");
			Debug.Log(" DraviTra ------>>>>>> UUID>"+result);
		}
		return result;
	}
	
	/// <summary>
	/// Only logs the two strings; nothing is sent to Java.
	/// </summary>
	public static void getfburi(string str1,string str2){
		log("FB Login url >>>>>>"+str1+"*******************************FB Login text >>>>>>"+str2);
	}
	
	public static void getFBOpenLogger(){
		log("Unity3D getFBOpenLogger calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass("com.fleetcommander.ships.MainActivity"))
		{
			jc.CallStatic("FindFBLogger");
		}
		
	}
	
	public static void toSendFBEventsList(int eventid,int parameter) {
	
	}
	
	/// <summary>
	/// Passes price and itemId as strings, in that order, to FBPayPurchase.
	/// </summary>
	public static void getFBPayPurchase(string price,string itemId){
		log("Unity3D getFBPayPurchase calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass("com.fleetcommander.ships.MainActivity"))
		{
			jc.CallStatic("FBPayPurchase",price,itemId);
		}
	}
	
	/// <summary>
	/// The seven caller values become parameter1 to parameter7, and the player id and current
	/// server id become parameter8 and parameter9. Java then receives eventType plus one JSON
	/// string such as {"parameter1":5,...,"parameter8":1234,"parameter9":7}. A player and an
	/// AccountControl instance must exist, because both are read before any JSON is built.
	/// </summary>
	public static void submitExtendData(string eventType, int parameter1, int parameter2,int parameter3 ,int parameter4 ,int parameter5 = 0,int parameter6 = 0,int parameter7 = 0) {
		int playergamerid = (int)GameManager.GetInstance().GetPlayer().id;
		int playerServerid = AccountControl.GetInstance().currentServerId;
		JsonData submitextenddata = new JsonData();
		submitextenddata["parameter1"] = parameter1;
		submitextenddata["parameter2"] = parameter2;
		submitextenddata["parameter3"] = parameter3;
		submitextenddata["parameter4"] = parameter4;
		submitextenddata["parameter5"] = parameter5;
		submitextenddata["parameter6"] = parameter6;
		submitextenddata["parameter7"] = parameter7;
		submitextenddata["parameter8"] = playergamerid;
		submitextenddata["parameter9"] = playerServerid;
		string strextenddata = submitextenddata.ToJson();
		Debug.Log("DraviTra send dosomething to MG Server>>>>");
		callSdkApi ("tosubmitextend", eventType, strextenddata);
	}
	
	/// <summary>
	/// index is narrowed to byte, so values above 255 wrap before reaching the controller, e.g. 256
	/// becomes 0.
	/// </summary>
	public static void StartPay (string serverid, string playerrname, string productprice, string productname, int index,string limitBuyId)
	{
		GameManager.GetInstance ().StartCoroutine (StartPurchased (serverid, playerrname, productprice, productname, (byte)index,limitBuyId));
	}
	
	/// <summary>
	/// Waits for the controller's StartPurchased coroutine to finish before reading orderId. A null
	/// or empty id means pay is never called and no SDK purchase starts.
	/// </summary>
	public static System.Collections.IEnumerator StartPurchased (string serverid, string playerrname, string productprice, string productname, byte index,string limitBuyId) {
		yield return GameManager.GetInstance ().StartCoroutine (chongZhiController.StartPurchased (index,limitBuyId));
		if (!string.IsNullOrEmpty (chongZhiController.orderId)) {
			pay (serverid, playerrname, productprice, productname, chongZhiController.orderId);
		}
	}
	
	/// <summary>
	/// Looked up again on every access from the current player's handlers; the as cast gives null
	/// if that handler is not a ChongZhiController.
	/// </summary>
	public static ChongZhiController chongZhiController {
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi) as ChongZhiController; }
	}
	
	/// <summary>
	/// The keys, including playerrname as spelled, form the single JSON argument that topay
	/// receives, so renaming a key changes the payload.
	/// </summary>
	public static void pay(string serverid, string playerrname, string productprice, string productname, string orderid){
		JsonData paydata = new JsonData();
		paydata["productname"] = productname;
		paydata["productprice"] = productprice;
		paydata["playerrname"] = playerrname;
		paydata["serverid"] = serverid;
		paydata["orderid"] = orderid;
		string data = paydata.ToJson();
		callSdkApi("topay", data);
	}
	
	public static void SwitchAccount(){
		callSdkApi("SwitchAccount");
	}

	/// <summary>
	/// Calls showToast on the current activity instance rather than a static method. The nested
	/// using blocks release both Java references.
	/// </summary>
	public static void ShowToast(int code) {
		log("Unity3D showToast calling...");
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { 
				jo.Call("showToast", code);
			}
		}
	}

	/// <summary>
	/// Logs the method name, then calls the static Java method with args in order. Their count and
	/// types must match the Java signature.
	/// </summary>
	private static void callSdkApi(string apiName, params object[] args) {
		log("Unity3D " + apiName + " calling...");
		using(AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}

	/// <summary>
	/// MonoBehaviour.print writes through Debug.Log.
	/// </summary>
	private static void log(string msg) {
		print(msg);
	}
}
