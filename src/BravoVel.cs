/*
 * Connects the game to a native Android payment and social-login plugin through JSON callback
 * strings and static Java calls. BravoVel is a persistent singleton that holds the gem pack table. A
 * purchase starts in StartPurchaseGoolglePlay, which asks the recharge handler for an order id and
 * then calls the Java Pay API. The plugin's Pay callback comes back through OnGameSdkCallback to
 * OnPay, which caches the receipt and passes it to the handler's verification coroutine.
 * MilaNorCallbackMessage handles login, logout, init and share callbacks in static methods, and
 * both classes keep only their first instance alive across scene loads.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using System.Text;
using System;
using System.Collections.Generic;
public class BravoVel : MonoBehaviour {
    /// <summary>
    /// Filled once in Awake; StartPurchaseGoolglePlay matches a caller's index against each entry's
    /// index field, not against its position in the list.
    /// </summary>
    public List<GooglePlayProduct> productList = new List<GooglePlayProduct>();
    public MilaNorAccount milaNorAccount;
    public MilaNorPlatformID curMilaNorPlatformID = MilaNorPlatformID.MilaNor;
    /// <summary>
    /// Set by the first Awake; GetInstance returns null until then.
    /// </summary>
    private static BravoVel _instance;
    string FbfansUrl = "https://www.facebook.com/example-game-page/?fref=ts";
    public string randomAccountName;
    public string randomAccountPassword;
    public string FBId;

    public static bool isSendRegise;

    public static BravoVel GetInstance() {
        return _instance;
    }

    void Awake() {
        // A second copy destroys its own GameObject and returns before touching the list, so the
        // first instance and its products stay in place.
        if (_instance != null) {
            GameObject.Destroy(this.gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(this.gameObject);

        // The first constructor argument of each pack is the index that StartPurchaseGoolglePlay
        // looks up.
        productList.Clear();
        GooglePlayProduct product0 = new GooglePlayProduct(0, "60Gem", "thunder_60");
        GooglePlayProduct product1 = new GooglePlayProduct(1, "360Gem", "thunder_180");
        GooglePlayProduct product2 = new GooglePlayProduct(2, "600Gem", "thunder_300");
        GooglePlayProduct product3 = new GooglePlayProduct(3, "1180Gem", "thunder_590");
        GooglePlayProduct product4 = new GooglePlayProduct(4, "2980Gem", "thunder_1490");
        GooglePlayProduct product5 = new GooglePlayProduct(5, "5980Gem", "thunder_2990");
        GooglePlayProduct product6 = new GooglePlayProduct(6, "MonthCard", "thunder_vip150");

        productList.Add(product0);
        productList.Add(product1);
        productList.Add(product2);
        productList.Add(product3);
        productList.Add(product4);
        productList.Add(product5);
        productList.Add(product6);
    }

    public void Init() {
        FaceBookSdk.initSDK();
    }

    /// <summary>
    /// The envelope needs callbackType and data as strings and code as an int; a missing key or
    /// wrong type makes the cast throw before EndLoading runs.
    /// </summary>
    public void OnGameSdkCallback(string jsonstr) {
        JsonData json = JsonMapper.ToObject(jsonstr);

        string callFunc = (string)json["callbackType"];
        int code = (int)json["code"];
        string data = (string)json["data"];
        switch (callFunc) {
            case "Login":
                LoginFB(data);
                break;
            case "Pay":
                OnPay(code, data);
                break;
            default:
                break;
        }
        // Runs for every callback type, including ignored ones, so the loading screen shown for a
        // plugin request is closed.
        LoadingControl.GetInstance().EndLoading(0);
    }
    /// <summary>
    /// Stores the callback's data string as the account name under the FB platform, then sets the
    /// SDK login flag and refreshes the current panel.
    /// </summary>
    public void LoginFB(string str) {
        milaNorAccount = new MilaNorAccount();
        milaNorAccount.accountName = str;
        milaNorAccount.platformID = MilaNorPlatformID.FB;

        AccountControl.GetInstance().IsLoginSdk = true;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// The receipt is a JSON object whose purchase field is itself a JSON string, which is parsed
    /// again for productId. The outer fields go into the verification form, but real_money comes
    /// from the recharge entry for the handler's indexid, not from the receipt's price.
    /// </summary>
    public IEnumerator SendPurchased(int index, string order, string receipt) {
        var data = JsonMapper.ToObject(receipt);
        string Purchase = (string)data["purchase"];
        string signature = (string)data["signature"];
        string orderId = (string)data["orderId"];
        string storeName = (string)data["store"];
        string price = (string)data["price"];

        JsonData payData = JsonMapper.ToObject(Purchase);
        string id = (string)payData["productId"];

        ChongZhiInfo info = RechargePool.GetChongZhiInfo(chongZhiController.indexid);

        WWWForm form = new WWWForm();
        form.AddField("purchase", Purchase);
        form.AddField("signature", signature);
        form.AddField("orderId", orderId);
        form.AddField("store", storeName);
        form.AddField("real_money", info.money.ToString());
        ChongZhiController.PurchasePrice = info.money.ToString();

        // Verification runs as a GameManager coroutine, and this coroutine ends right after
        // starting it.
        GameManager.GetInstance().StartCoroutine(chongZhiController.EndPurchased_New(form));
        yield break;
    }

    /// <summary>
    /// Only code 0 goes on, and the receipt is cached under the current order id before
    /// verification starts.
    /// </summary>
    public void OnPay(int code, string str) {
        Print("Onpay= " + str);
        if (code == 0) {
            OrderCache.GetInstance().AddOrderData(0, chongZhiController.orderId, str);
            GameManager.GetInstance().StartCoroutine(this.SendPurchased(0, chongZhiController.orderId, str));
        }
    }

    /// <summary>
    /// Forwards to the Java plugin's static method of the same name, as queryInventory does.
    /// </summary>
    public static void Consume(string id) {
        callSdkApi("Consume", new object[] { id });
    }
    public static void queryInventory() {
        callSdkApi("queryInventory", new object[] { });
    }
    public void GotoFans() {
        Application.OpenURL(FbfansUrl);
    }

    /// <summary>
    /// Sets the platform before the native login starts, and the result arrives later as a Login
    /// callback.
    /// </summary>
    public void LoginFaceBook() {
        GetInstance().curMilaNorPlatformID = MilaNorPlatformID.FB;
        FaceBookSdk.login();
    }

    /// <summary>
    /// Scans the whole list and keeps the last entry whose index matches; for example, index 6
    /// selects the MonthCard entry. An unknown index logs a message and ends without contacting the
    /// server.
    /// </summary>
    public IEnumerator StartPurchaseGoolglePlay(int index, string goodId) {
        Print("StartPurchaseGoolglePlay");
        string productId = string.Empty;
        GooglePlayProduct product = null;

        int i = 0;
        while (i < productList.Count) {
            if (productList[i].index == index) {
                productId = productList[i].ProductID;
                product = productList[i];
            }
            i++;
        }
        if (string.IsNullOrEmpty(productId)) {
            Print("Can't find this productId");
            yield break;
        }
        // Waits for the handler's order request. The native Pay call is made only if that request
        // left a non-empty orderId, and its result returns as a Pay callback handled by OnPay.
        yield return GameManager.GetInstance().StartCoroutine(chongZhiController.GetPurchasedUrlAndOrder((byte)index, goodId));
        if (product != null && !string.IsNullOrEmpty(chongZhiController.orderId)) {
            callSdkApi("Pay", new object[] { product.SkuName, chongZhiController.orderId });
        }
    }


    /// <summary>
    /// Opens the Java class for each call and disposes it afterwards. The arguments must match a
    /// static Java method with that name and signature.
    /// </summary>
    static void callSdkApi(string apiName, params object[] args) {
        string className = "cn.gamesdk.unity3d.InAppSdk";
        using (AndroidJavaClass jcls = new AndroidJavaClass(className)) {
            jcls.CallStatic(apiName, args);
        }
    }


    /// <summary>
    /// Appends the player id, current server id, platform id and device id to the login server URL,
    /// then opens it in the external browser.
    /// </summary>
    public IEnumerator ToMyCard() {
        var moneyCardUrl = Config.LoginServerURL + "mycard/comeonMycard?roleId=" + GameManager.GetInstance().GetPlayer().id.ToString() +
            "&logicId=" + AccountControl.GetInstance().currentServerId.ToString() + "&platform=" + GameManager.GetPlatformId().ToString() + "&idfa=" + GameManager.GetDeviceID();
        Debug.Log(moneyCardUrl);
        Application.OpenURL(moneyCardUrl);
        yield break;
    }

    /// <summary>
    /// Looked up again on each access, so it follows the current player; it is null if the handler
    /// is missing or is not a ChongZhiController.
    /// </summary>
    public ChongZhiController chongZhiController {
        get {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi) as ChongZhiController;
        }
    }

    /// <summary>
    /// An empty reply closes the loading screen and shows tip 20054. Unparsable JSON, or a missing
    /// or non-string StatusCode or Message, lands in the catch and opens url instead. Codes 1001 to
    /// 1003 show Message as a float tip, while 0000 and any other code do nothing.
    /// </summary>
    public void OnToMyCard(string json, string url) {
        if (!string.IsNullOrEmpty(json)) {
            Print(json);
            try {
                var jsonData = JsonMapper.ToObject(json);
                string StatusCode = (string)(jsonData["StatusCode"]);
                string Message = (string)(jsonData["Message"]);
                switch (StatusCode) {
                    case "0000":
                        break;
                    case "1001":
                        TipManager.GetInstance().ShowFloatTip(Message);
                        break;
                    case "1002":
                        TipManager.GetInstance().ShowFloatTip(Message);
                        break;
                    case "1003":
                        TipManager.GetInstance().ShowFloatTip(Message);
                        break;
                }
            } catch (Exception) {
                Application.OpenURL(url);
            }
        } else {
            LoadingControl.GetInstance().EndLoading(1);
            Print("OnGoToPay Error!");
            TipManager.GetInstance().ShowTip(20054, null, null, null, null);
        }
    }
    /// <summary>
    /// Non-ASCII characters become '?' before hashing. Each of the 16 hash bytes becomes two hex
    /// digits, giving a 32-character uppercase string.
    /// </summary>
    public static string StrToMD5(string str) {
        byte[] b = System.Text.Encoding.ASCII.GetBytes(str);
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashedBytes = md5.ComputeHash(b);

        string newString = String.Empty;
        foreach (var s in hashedBytes)
            newString += s.ToString("x2");

        return newString.ToUpper();
    }
    public void Print(string str) {
        Debug.Log(str);
    }
}

public class MilaNorCallbackMessage : MonoBehaviour {

    private static MilaNorCallbackMessage instance;

    /// <summary>
    /// The handlers below are static, so this only keeps one GameObject alive across scenes.
    /// </summary>
    void Start() {
        if (instance != null) {
            GameObject.Destroy(this.gameObject);
        } else {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public static void OnGameSdkCallback(string jsonstr) {
        log("FBCallbackMessage - OnGameSdkCallback message: jsonstr=" + jsonstr);

        JsonData json = JsonMapper.ToObject(jsonstr);

        /*
         * eg : 
         * json={
         *  callbackType:"Login",
         *  data:"{"accessToken":"","useId":""}", //json string
         *  code:0 //code=0:success, code=1:error, code=2:failed
         * }
         */
        string callbackType = (string)json["callbackType"];
        int code = (int)json["code"];
        // data stays as JsonData because its shape varies: Login casts it to a string, while
        // Logout and SharePicture receive it as it is. Unknown callback types are ignored.
        JsonData msg = json["data"];

        switch (callbackType) {
            case "Login":
                OnLoginResult(code, (string)msg);
                break;
            case "InitSDK":
                OnInitResult();
                break;
            case "Logout":
                OnLogout(code, msg);
                break;
            case "SharePicture":
                OnSharePicture(code, msg);
                break;
        }
    }
    static void OnInitResult() {
        log("FaceBook init success");
    }

    /// <summary>
    /// On success the token is only checked for presence, never logged, and the login flag is set.
    /// On failure only a log line is written and the flag stays as it was.
    /// </summary>
    static void OnLoginResult(int code, string msg) {
        log(string.Format("MilaNorCallbackMessage - OnLoginResult: code={0}, msg={1}", code, msg));
        if (code == 0) {
            string accessToken = MilaNorFaceBookSdk.getAccessToken();
            log("login succeeded: token received=" + (!string.IsNullOrEmpty(accessToken)));
            AccountControl.GetInstance().IsLoginSdk = true;
            PanelManager.GetInstance().RefrushCurrentPanel();

        } else {
            log(string.Format("Failed login, code={0}, msg={1}", code, msg));
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Clears the login flag whatever the code, then starts the relogin coroutine on GameManager
    /// before refreshing the panel.
    /// </summary>
    static void OnLogout(int code, JsonData msg) {
        log(string.Format("OnLogout: code={0}, msg={1}", code, msg));
        AccountControl.GetInstance().IsLoginSdk = false;
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// The loading screen closes first, then tip 1645 shows for code 0 and tip 1646 for any other
    /// code.
    /// </summary>
    static void OnSharePicture(int code, JsonData msg) {
        LoadingControl.GetInstance().EndLoading(1);

        if (code == 0) {
            log("FB Share Picture Sucess");
            TipManager.GetInstance().ShowTip(1645, null, null, null, null);
        } else {
            TipManager.GetInstance().ShowTip(1646, null, null, null, null);
            log("FB Share Picture Fail");
        }

    }

    static void log(string msg) {
        Debug.Log(msg);
    }
}
