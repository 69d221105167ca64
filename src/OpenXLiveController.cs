/*
 * Persistent MonoBehaviour that bridges the game and a platform layer through public events.
 * Purchase, share, market, download and unpack requests are raised as events for a subscriber to
 * handle, and results come back through methods such as AcceptReceipt and OnPayItem. The first
 * instance to run Start becomes the singleton and survives scene loads, and any later instance
 * destroys itself. For the receipt path, the chosen index waits in curId until the receipt
 * arrives, and it is submitted after reconnecting if needed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;

public class OpenXLiveController : MonoBehaviour {

  private const string ShareItemPath = "Prefabs/Items/ShareItem";
  private const string PingjiaItemPath = "Prefabs/Items/PingjiaItem";

  public string GameID = "YOUR_GAME_ID";
  public event Action<string,string> ToPayItem;
  public event Action<string,string> ToPayItemForMicrosoft;
  public event Action<bool> UseAssetEvent;
  public event Action<byte[],string> ToShare;
  public event Action<string> ToShowMarket;
  public event Action<string> ToDownloadFullGame;
  public event Action<byte[],byte[]> UnpackFiles;
  public event Action<string> PayByProvider;
  /// <summary>
  /// Both arrays are indexed directly by the purchase index, so it must be 0 to 6.
  /// </summary>
  private static string[] itemIdList = new string[]{ "Y10001122", "Y10001650", "Y10001125", "Y10001651", "Y10001126", "Y10001127", "Y10001335"};
  private static string[] MicrosoftIdList = new string[]{ "60Gem", "300Gem", "980Gem", "1980Gem", "3280Gem", "6480Gem", "MonthCard"};
  public event Action<string> ToShowBoxMessage;
  public event Action<string> ByAliPay;
  
  private static OpenXLiveController instance;

  /// <summary>
  /// Returns null until some instance has run Start.
  /// </summary>
  public static OpenXLiveController GetInstance()
  {
    return instance;
  }

  private void Start(){
    if (instance != null) {
      Destroy (this.gameObject);
    } else {
      instance = this;
      DontDestroyOnLoad (this.gameObject);
    }
  }
	
  private void Update () {
	
  }

  public string MicroSoft_Receipt;
  /// <summary>
  /// WaitNetConnect sends whatever index is stored when it runs, cast to a byte.
  /// </summary>
  private int curId;

  public void PayItem(int index,string tag){
    string item = itemIdList[index];
    // Events are invoked without a null check, so a handler must be subscribed before any of these
    // requests is made.
    ToPayItem(item,tag);
  }

  public void PayItemByAliPay(string url){
    ByAliPay(url);
  }

  public void PayItemForMicrosoft(int index, string tag) {
    curId = index;
    string item = MicrosoftIdList[index];
    ToPayItemForMicrosoft(item,tag);
  }
  public void AcceptReceipt(string receipt) {
    MicroSoft_Receipt = receipt;
    // The coroutine runs on GameManager rather than on this object.
    GameManager.GetInstance().StartCoroutine(WaitNetConnect(receipt));
  }

  public IEnumerator ReconnectionE() {
    // Shows loading, drops the connection and reconnects to the stored host and port. On success,
    // a FightDemo battle restarts its timers, and any other state runs the client's reconnection
    // action. On failure, a tip is shown. In every case loading is ended and the current panel is
    // refreshed.
    LoadingControl.GetInstance().StartLoading(300, false, 1.0f);

    GameClientNet.NetManager.GetInstance().CloseNet();

    yield return GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ConnectServer(AccountControl.GetInstance().uri.Host, (ushort)AccountControl.GetInstance().uri.Port, 200));

    if (GameClientNet.NetManager.GetInstance().Connected) {

      // 战斗是特殊情况，继续显示战斗界面并继续战斗
      if (battleController != null && battleController.battleMode == BattleMode.FightDemo) {
        // 战斗需要使用计时器推动，所以要开启主循环。
        TimeManager.GetInstance().ReStartAllTime();
      }
      else {
        CodeAction.GetInstance().Reconnection();
        LoadingControl.GetInstance().StartLoading(0, false, 0.0f);
      }
    }
    else {
      TipManager.GetInstance().ShowReconnectionTip();
      LoadingControl.GetInstance().EndLoading(300);
    }
    LoadingControl.GetInstance().EndLoading(300);

    PanelManager.GetInstance().RefrushCurrentPanel();
  }

  private BattleController battleController {
    get {
      // Direct cast, so a player must be loaded.
      return (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
    }
  }

  public IEnumerator WaitNetConnect(string receipt) {  
    // Reconnects only when a player exists and the socket is down. The purchase is applied
    // afterwards whether or not the reconnect succeeded.
    if (GameManager.GetInstance().GetPlayer() != null && !GameClientNet.NetManager.GetInstance().Connected) {
      yield return GameManager.GetInstance().StartCoroutine(ReconnectionE());
    }
    ShopAction.GetInstance().ApplyMicroSoftBuy((byte)curId, receipt);
  }

  // 购买狗币结果
  public void OnPayItem(string id,string result,int count){
    // Any result other than the exact literal shows tip 41025, clears GameManager.IsChongZhi and
    // ends loading. A success whose id is not in itemIdList is handled the same way.
    if (result.Equals ("sucess")) {
      int index = -1;
      for (int i = 0;i < itemIdList.Length;i++){
        if (id.Equals(itemIdList[i])){
          index = i;
          break;
        }
      }
      if (index == -1) {
        TipManager.GetInstance ().ShowTip (41025);
        GameManager.IsChongZhi = false;
        LoadingControl.GetInstance().EndLoading(20);
      }
    } else {
      TipManager.GetInstance ().ShowTip (41025);
      GameManager.IsChongZhi = false;
      LoadingControl.GetInstance().EndLoading(20);
    }
  }

  public void ShowBoxMessage(string log){
    ToShowBoxMessage (log);
  }

  public void UseAsset(){
    UseAssetEvent (true);
  }

  public void ShowMarket(){
    LoadingControl.GetInstance ().EndLoading (0);
    ToShowMarket.Invoke (GameID);
  }

  public void ShowShare(){
    if (ShareItem.instance == null) {
      NGUITools.AddChild (TipManager.GetInstance().panelObj, ResManager.LoadExist(ShareItemPath) as GameObject);
    }
  }

  public IEnumerator Share(){
    int r = UnityEngine.Random.Range (0, 10000);
    string imageName = "screencapture" + r + ".png";
    string imagePath = string.Empty;
    // The folder where the relative screenshot name lands depends on the platform:
    // persistentDataPath on mobile, dataPath on Windows players, and the project root in the
    // editor.
    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
      imagePath = Application.persistentDataPath;
    }
    else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WP8Player) {
      imagePath = Application.dataPath;
    }
    else if (Application.isEditor) {
      imagePath = Application.dataPath;
      imagePath = imagePath.Replace("/Assets", null);
    }
    while (System.IO.File.Exists (imagePath + "/" + imageName)) {
      r = UnityEngine.Random.Range (0, 10000);
      imageName = "screencapture" + r + ".png";
    }
    Application.CaptureScreenshot (imageName);

    while (!System.IO.File.Exists (imagePath + "/" + imageName)) {
      // Yielding a non-null value resumes on the next frame, so the file is checked once per
      // frame.
      yield return 10;
    }
    WWW www = new WWW ("file://" + imagePath + "/" + imageName);
    yield return www;
    byte[] imagebytes = www.bytes;
    string str = TipPool.GetTipInfo (42000).description;
    ToShare.Invoke (imagebytes,str);
  }

  private IEnumerator ShowShareIEnumerator()
  {
    yield return new WaitForSeconds (1.5f);
    if (ShareItem.instance == null) {
      NGUITools.AddChild (TipManager.GetInstance().panelObj, ResManager.LoadExist(ShareItemPath) as GameObject);
    }
  }
  
  public void ShowPingjia(){
  }

  public void DownloadFullGame(string gameUrl)
  {
    ToDownloadFullGame.Invoke(gameUrl);
  }

  public byte[]  _UnpackFiles(byte[] SourceByte)
  {
    // The handler is given the source and a 10240-byte output buffer to fill in place, and the
    // buffer is returned whatever the handler wrote into it.
    byte[] dec=new byte[10240];
    UnpackFiles(SourceByte, dec);
    return dec;
  }

  public const string aliPayName = "Alipay";
  public const string payPalName = "PayPal";

  public void ShowProvider(List<string> idList) {
    // Sends the list to whichever of the recharge or activity panels is current; if neither is
    // showing, nothing happens.
    ChongZhiPanel panel = (ChongZhiPanel)PanelManager.GetInstance().GetPanel(Config.ChongZhiPanel);
    ActivityPanel panel2 = (ActivityPanel)PanelManager.GetInstance().GetPanel(Config.ActivityPanel);
    if (panel != null && PanelManager.GetInstance().GetCurrentPanel() is ChongZhiPanel) {
      panel.ShowProvider(idList);
    }
    else if (panel2 != null && PanelManager.GetInstance().GetCurrentPanel() is ActivityPanel) {
      panel2.ShowProvider(idList);
    }
  }

  public void ToAliPayProvider() {
    PayByProvider.Invoke(aliPayName);
  }

  public void ToPayPalProvider() {
    PayByProvider.Invoke(payPalName);
  }

  public List<Texture2D> imageList = new List<Texture2D>();
}
