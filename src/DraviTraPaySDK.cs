/*
 * Drives in-app purchases through the static Java class in SDK_JAVA_CLASS. Init must run once
 * before paying, because it fills myDic, which maps the game's product index to the item name sent
 * to the SDK. StartPay starts a coroutine on the GameManager that waits for the
 * ChongZhiController's GetURLBack to produce DraviTraOrderid. Pay then looks the index up in myDic
 * and forwards the item name with that order id. Consume and inventory queries are separate calls
 * that return nothing here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DraviTraPaySDK : MonoBehaviour {
	
	const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.InAppSdk";
	private static string[] payIremInfo = new string[]{"130Diamond","342Diamond","715Diamond","1500Diamond","3900Diamond","8125Diamond","65Diamond","195Diamond","975Diamond","1625Diamond","2275Diamond","2600Diamond","Weekly_Card","130Diamonds","325Diamonds","650Diamonds","1300Diamonds","3250Diamonds","6500Diamonds"};
	public static string[] googlePayID = { "fleet.mg.130","fleet.mg.342","fleet.mg.715","fleet.mg.1500","fleet.mg.3900","fleet.mg.8125","fleet.mg.65","fleet.mg.195","fleet.mg.975","fleet.mg.1625","fleet.mg.2275","fleet.mg.2600","fleet.mg.300","fleet.mg.130s","fleet.mg.325s","fleet.mg.650s","fleet.mg.1300s","fleet.mg.3250s","fleet.mg.3250s"};


	/// <summary>
	/// Keys are the game's product indexes, not array positions: they run 0–5, 10–21 and 100, e.g.
	/// key 100 maps to Weekly_Card and key 11 to 130Diamonds.
	/// </summary>
	public static Dictionary<int ,string > myDic = new Dictionary<int, string>(); 
	/// <summary>
	/// Holds the item name from the latest successful lookup in Pay and keeps its old value when
	/// the index is missing.
	/// </summary>
	public static string strindex = string.Empty;
	public static DraviTraPaySDK instance;
	
	public static  DraviTraPaySDK GetInstance()
	{
		if(instance == null)
		{
			instance = new DraviTraPaySDK();
		}
		return instance;
		
	}
	
	
	/// <summary>
	/// Asks Java to run togetConsumeAsync; no result comes back through this method.
	/// </summary>
	public static void toConsumeAsync(){
		
		log("Unity3D toConsumeAsync calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass (SDK_JAVA_CLASS))
		{
			callSdkApi("togetConsumeAsync");
			Debug.Log(" DraviTra ------>>>>>> toConsumeAsync");
		}
		
	}
	
	public static void toFindQueryInventoryAsync(){
		
		log("Unity3D toFindQueryInventoryAsync calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass (SDK_JAVA_CLASS))
		{
			callSdkApi("FindQueryInventoryAsync");
			Debug.Log(" DraviTra ------>>>>>> toFindQueryInventoryAsync");
		}
		
	}
	
	
	/// <summary>
	/// Sends productID as the only argument to the Java Consume method.
	/// </summary>
	public static void toCurConsume(string productID){
		log("Unity3D toCurConsume calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass (SDK_JAVA_CLASS))
		{
			callSdkApi("Consume",productID);
			Debug.Log(" DraviTra ------>>>>>> Consume");
		}
	}
	
	/// <summary>
	/// myDic is static and filled with Dictionary.Add, which throws ArgumentException on a
	/// duplicate key. A second Init in the same process therefore fails at the first entry.
	/// </summary>
	public static void Init(){
		addPoridToDic();
		Debug.Log("DraviTra to Init Begion ");
	}
	
	
	public static void addPoridToDic(){
		myDic.Add(0,"130Diamond");
		myDic.Add(1,"342Diamond");
		myDic.Add(2,"715Diamond");
		myDic.Add(3,"1500Diamond");
		myDic.Add(4,"3900Diamond");
		myDic.Add(5,"8125Diamond");
		myDic.Add(10,"65Diamond");
		myDic.Add(12,"195Diamond");
		myDic.Add(15,"975Diamond");
		myDic.Add(17,"1625Diamond");
		myDic.Add(18,"2275Diamond");
		myDic.Add(19,"2600Diamond");
		myDic.Add(100,"Weekly_Card");
		myDic.Add(11,"130Diamonds");
		myDic.Add(13,"325Diamonds");
		myDic.Add(14,"650Diamonds");
		myDic.Add(16,"1300Diamonds");
		myDic.Add(20,"3250Diamonds");
		myDic.Add(21,"6500Diamonds");	
		Debug.Log("Dic  add  is succesed");
	}
	
	/// <summary>
	/// An index missing from myDic only logs and sends nothing: index 6 never reaches the SDK,
	/// while index 11 sends "130Diamonds" with the order id.
	/// </summary>
	public static void Pay(int index, string orderId){
		if(myDic.ContainsKey(index)){
			strindex= myDic[index];
			Debug.Log("DraviTra Dic  List  info >"+strindex);
			callSdkApi("Pay",strindex,orderId);
			Debug.Log("DraviTra  to  GooglePay Begion  >>>>"+chongZhiController.DraviTraOrderid);
		}else{
			Debug.Log("DraviTra Dic List  dont have this id");
		}
		
	}
	
	/// <summary>
	/// The byte cast wraps indexes above 255; 100 (Weekly_Card) still fits. Pay widens the byte
	/// back to int for the lookup.
	/// </summary>
	public static void StartPay (int index ,string goodsId) {
		GameManager.GetInstance ().StartCoroutine (StartPurchased ((byte)index,goodsId));
	}
	/// <summary>
	/// DraviTraOrderid is read only after GetURLBack has finished. If it is null or empty, Pay is
	/// skipped and no SDK payment starts.
	/// </summary>
	public static System.Collections.IEnumerator StartPurchased (byte index,string goodsId) {
		yield return GameManager.GetInstance ().StartCoroutine (chongZhiController.GetURLBack (index , goodsId));
		Debug.Log ("DraviTra to  GooglePay really go "+chongZhiController.DraviTraOrderid);
		if (!string.IsNullOrEmpty (chongZhiController.DraviTraOrderid)) {
			Debug.Log("DraviTra  to  GooglePay Begion  <<<<<"+chongZhiController.DraviTraOrderid+index);
			Pay(index,chongZhiController.DraviTraOrderid);
		}
	}
	public static ChongZhiController chongZhiController {
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi) as ChongZhiController; }
	}
	
	/// <summary>
	/// Same forwarding path as the other bridges; argument order must match the Java method.
	/// </summary>
	private static void callSdkApi(string apiName, params object[] args) {
		log("Unity3D " + apiName + " calling...");
		using(AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}
	
	private static void log(string str){
		Debug.Log(str);
	}
	
	
}
