/*
 * Schedules and cancels local push alarms on Android by forwarding calls through callSdkApi to a
 * static Java class, but only when the account's area is one of four listed regions. A master
 * switch, a do-not-disturb flag and a per-notification flag are kept in PlayerPrefs under
 * "NotificationOpen", "NotificationDND" and "Notification"+id. Repeating notifications use their
 * table id as the alarm id. One-off notifications fan out to child ids (parent*100 + index+1),
 * whose fire times and names come from the player's construction, institute, currency and
 * blueprint controllers. StartNotification and StartOnceNotification each cancel their ids before
 * adding them again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public class NotificationManager
{
  /// <summary>
  /// Created on the first GetInstance call; there is no locking around the null check.
  /// </summary>
  private static NotificationManager instance;

  public NotificationManager()
  {
  }

  public static NotificationManager GetInstance() {
    if(instance == null) {
      instance = new NotificationManager();
    }
    return instance;
  }

  /// <summary>
  /// 开启推送通知
  /// </summary>
  public void StartNotification(){
    // Any exception from the region check, PlayerPrefs or the Java bridge is logged and swallowed,
    // so the method returns normally even if only some alarms were handled.
    try {
      // For any area other than these four, the method does nothing at all.
      if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea || AccountControl.GetInstance().GetAreaType() == AreaType.America || AccountControl.GetInstance().GetAreaType() == AreaType.Formosa || AccountControl.GetInstance().GetAreaType() == AreaType.Europe) {
        // The stored do-not-disturb flag is sent to the Java side before any alarms are scheduled,
        // and it is written as 0 on first run.
        Debug.Log("StartNotification call...");

        // 设置是否使用勿扰模式
        SetNotificationUseDNDState(GetNotificationUseDNDState());

        /// 清除所有push通知
        CancelNotification();

        // The cancellation above runs even when the master switch is off, so with the switch at 0
        // this call only clears alarms. Adding happens only when the switch is on, and an unset
        // switch counts as on.
        if (IsNotificationServerEnable()) {
          // Only entries whose per-id flag is 1, or unset, are returned.
          List<NotificationInfo> infoList = GetPlayerOpenNotificationList();

          for (int i = 0; i < infoList.Count; i++) {

            NotificationInfo info = infoList[i];

            // One-off entries are skipped here; StartOnceNotification schedules them.
            if (info.isRepeatNotifi) {

              // Ids 10, 13 and 14 are skipped unless their player feature is open, and they are
              // also skipped when no player is loaded.
              if (!IsNotificationFunctionOpen(info.id)) {
                continue;
              }

              /// calender add repeat notification.
              AddRepeatMessage(info.id, info.title, info.content, GetPackageName(), info.fixedWeek, info.fixedHour, info.fixedMin, info.inteval);

            }

          }
        }

      }
    }
    catch(Exception e) {
      Debug.Log(e);
    }
  }

  /// <summary>
  /// 开启推送通知
  /// </summary>
  public void StartOnceNotification() {
    try {
      if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea || AccountControl.GetInstance().GetAreaType() == AreaType.America || AccountControl.GetInstance().GetAreaType() == AreaType.Formosa || AccountControl.GetInstance().GetAreaType() == AreaType.Europe) {
        Debug.Log("StartOnceNotification call...");

        /// 清除所有push通知
        CancelOnceNotification();
        
        // Only one-off child alarms were cancelled above, so repeating alarms set by
        // StartNotification stay in place.
        if (IsNotificationServerEnable()) {
          List<NotificationInfo> infoList = GetPlayerOpenNotificationList();

          for (int i = 0; i < infoList.Count; i++) {

            NotificationInfo info = infoList[i];

            if (!info.isRepeatNotifi) {
              // Time j pairs with name j. A 0 time means there is no alarm for that slot, but the
              // slot still uses up its child index. For example, id 5 with times [0, t] schedules
              // only child 502.
              List<long> timeList = GetMessageTime(info.id);
              List<string> nameList = GetMessageName(info.id);

              for (int j = 0; j < timeList.Count; j++) {
                if (timeList[j] != 0) {
                  int childId = GetChildMessageId(info.id, j);

                  string name = string.Empty;
                  // The name list may be shorter than the time list; a missing name replaces {A}
                  // with an empty string.
                  if (j < nameList.Count) {
                    name = nameList[j];
                  }

                  /// calender add once notification.
                  AddOnceMessage(childId, info.title, info.content.Replace("{A}", name), GetPackageName(), timeList[j]);

                }
              }

            }
          }

        }

      }
    }
    catch(Exception e) {
      Debug.Log(e);
    }
  }

  /// <summary>
  /// 取消推送通知
  /// </summary>
  public void CancelNotification()
  {
    try
    {
      if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea || AccountControl.GetInstance().GetAreaType() == AreaType.America || AccountControl.GetInstance().GetAreaType() == AreaType.Formosa || AccountControl.GetInstance().GetAreaType() == AreaType.Europe) {
        Debug.Log("CancelNotification call...");

        // Only entries that are currently switched on are visited.
        List<NotificationInfo> infoList = GetPlayerOpenNotificationList();

        for (int i = 0; i < infoList.Count; i++) {

          if (!infoList[i].isRepeatNotifi) {
            // Every possible child slot is cancelled (for example, id 3 gives 301 to 305), not
            // just the ones that were scheduled, because the scheduled count is not stored
            // anywhere.
            int max = GetMessageCount(infoList[i].id);

            for (int j = 0; j < max; j++) {
              int childId = GetChildMessageId(infoList[i].id, j); ;
              CancelMessage(childId);
            }
          }
          else {
            CancelMessage(infoList[i].id);
          }

        }

      }
    }
    catch(Exception e) {
      Debug.Log(e);
    }
  }

  /// <summary>
  /// 取消推送通知.
  /// </summary>
  public void CancelOnceNotification() {
    try {
      if(AccountControl.GetInstance().GetAreaType() == AreaType.Korea || AccountControl.GetInstance().GetAreaType() == AreaType.America || AccountControl.GetInstance().GetAreaType() == AreaType.Formosa || AccountControl.GetInstance().GetAreaType() == AreaType.Europe) {
        Debug.Log("CancelOnceNotification call...");

        List<NotificationInfo> infoList = GetPlayerOpenNotificationList();

        for (int i = 0; i < infoList.Count; i++) {

          // Same as CancelNotification, except that repeating alarms are left alone.
          if (!infoList[i].isRepeatNotifi) {
            int max = GetMessageCount(infoList[i].id);

            for (int j = 0; j < max; j++) {
              int childId = GetChildMessageId(infoList[i].id, j); ;
              CancelMessage(childId);
            }
          }

        }
      }
    }
    catch (Exception e) {
      Debug.Log(e);
    }
  }

  /// <summary>
  /// 添加单次推送通知.
  /// </summary>
  /// <param name="id">Identifier.</param>
  /// <param name="title">Title.</param>
  /// <param name="content">Content.</param>
  private void AddOnceMessage(int id, string title, string content, string packageName, long time) {
    Debug.Log("AddOnceMessage call...");

    // time is passed through unchanged; for id 4, GetMessageTime builds it as its computed value
    // times 1000.
    callSdkApi("addOnceAlarm", id, title, content, packageName, time);
  }

  /// <summary>
  /// 添加通知消息
  /// </summary>
  /// <param name="id">Identifier.</param>
  /// <param name="title">Title.</param>
  /// <param name="content">Content.</param>
  /// <param name="week">Week.</param>
  /// <param name="hour">Hour.</param>
  /// <param name="min">Minute.</param>
  /// <param name="inteval">Inteval.</param>
  private void AddRepeatMessage(int id,string title,string content,string packageName,int week, int hour, int min,int inteval)
  {
    Debug.Log("AddRepeatMessage call...");

    callSdkApi("addRepeatAlarm", id, title, content, packageName, week, hour, min, inteval);
  }

  /// <summary>
  /// 取消推送消息
  /// </summary>
  /// <param name="id">Identifier.</param>
  private void CancelMessage(int id)
  {
    Debug.Log("CancelMessage call...");

    callSdkApi("cancelAlarm", id);
  }

  /// <summary>
  /// 是否使用勿扰模式
  /// </summary>
  private void SetUseDNDState(bool isUseDND) {
    Debug.Log("SetUseDNDState call...");

    callSdkApi("setUseDND", isUseDND);

  }

  public static string GetPackageName() {
    string packageName = string.Empty;

    // Reads the package name from the current Unity activity through JNI, and both Java handles
    // are disposed by the using blocks. It is called again for every alarm added.
    using (AndroidJavaClass cls2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
      using (AndroidJavaObject obj2 = cls2.GetStatic<AndroidJavaObject>("currentActivity")) {
        packageName = obj2.Call<string>("getPackageName");
      }
    }

    return packageName;
  }

  /// <summary>
  /// 获取通知列表
  /// </summary>
  public List<NotificationInfo> GetPlayerOpenNotificationList()
  {
    List<NotificationInfo> infoList = new List<NotificationInfo>();

    Dictionary<int, NotificationInfo>.ValueCollection valueCollection = NotificationPool.GetNotificationTable().Values;

    foreach (NotificationInfo info in valueCollection)
    {
      // A missing key counts as on (default 1), so new entries are enabled until switched off, and
      // any value other than 1 leaves the entry out.
      int state = PlayerPrefs.GetInt("Notification" + info.id, 1);
      if (state == 1)
      {
        infoList.Add(info);
      }
    }

    return infoList;
  }

  /// <summary>
  /// 获取通知服务是否开启
  /// </summary>
  public bool IsNotificationServerEnable()
  {
    // Only an explicit 0 disables notifications; an unset key or any other value counts as
    // enabled.
    int state = PlayerPrefs.GetInt("NotificationOpen", 1);

    if (state == 0)
    {
      return false;
    }

    return true;
  }

  /// <summary>
  /// 通知服务开关
  /// </summary>
  public int GetNotificationServerState()
  {
    // Uses -1 as the unset marker and writes the default 1 back on first read, which
    // IsNotificationServerEnable does not do.
    int state = PlayerPrefs.GetInt("NotificationOpen", -1);
    if (state == -1)
    {
      state = 1;
      PlayerPrefs.SetInt("NotificationOpen", state);
    }

    return state;
  }

  /// <summary>
  /// Stores the switch, then cancels all alarms on 0, or re-adds the repeating ones for any other
  /// value. The channel SDK's remote push is toggled to match only for the Android_CyreVo channel.
  /// </summary>
  public void SetNotificationServerState(int state)
  {
    PlayerPrefs.SetInt("NotificationOpen", state);

    if (state == 0)
    {
      CancelNotification();

      if (AccountControl.Channel == ChannelType.Android_CyreVo) {
        CyreVoSDK.GetInstance().SetGoogleGcm(false);
      }

    }
    else
    {
      StartNotification();

      if (AccountControl.Channel == ChannelType.Android_CyreVo) {
        CyreVoSDK.GetInstance().SetGoogleGcm(true);
      }

    }
  }

  /// <summary>
  /// 通知勿扰模式开关
  /// </summary>
  public int GetNotificationUseDNDState() {
    // Do-not-disturb defaults to 0 (off), and that default is saved on first read.
    int state = PlayerPrefs.GetInt("NotificationDND", -1);
    if (state == -1) {
      state = 0;
      PlayerPrefs.SetInt("NotificationDND", state);
    }

    return state;
  }

  public void SetNotificationUseDNDState(int state) {
    PlayerPrefs.SetInt("NotificationDND", state);

    // Any non-zero state turns do-not-disturb on.
    if (state == 0) {
      SetUseDNDState(false);
    } else {
      SetUseDNDState(true);
    }
  }

  public int GetNotificationState(int id) {
    // Same -1 unset marker as the other getters; the default 1 is saved on first read.
    int state = PlayerPrefs.GetInt("Notification" + id, -1);
    if (state == -1) {
      state = 1;
      PlayerPrefs.SetInt("Notification" + id, state);
    }

    return state;
  }

  /// <summary>
  /// 设置通知开关
  /// </summary>
  public void SetNotificationState(int id, int state)
  {
    try
    {
      PlayerPrefs.SetInt("Notification" + id, state);

      NotificationInfo info = NotificationPool.GetNotificationInfo(id);

      // Only repeating entries react right away: 0 cancels the table id, and any other value adds
      // it back when the master switch and the feature gate allow. For one-off entries only the
      // flag is stored, and it takes effect on the next StartOnceNotification.
      if (info.isRepeatNotifi)
      {
        if (state == 0) {
          CancelMessage(id);
        } else if (IsNotificationServerEnable() && IsNotificationFunctionOpen(info.id)) {
          AddRepeatMessage(info.id, info.title, info.content, GetPackageName(), info.fixedWeek, info.fixedHour, info.fixedMin, info.inteval);
        }
      }

    }
    catch (Exception e)
    {
      Debug.Log(e);
    }
  }

  /// <summary>
  /// Maps id 10 and ids 13/14 to feature types that must be Open for the player; every other id
  /// returns true. It returns false when no player is loaded.
  /// </summary>
  private bool IsNotificationFunctionOpen(int id) {
    FunctionShieldType type;
    if (id == 10) {
      type = FunctionShieldType.ChimpionGame;
    } else if (id == 13 || id == 14) {
      type = FunctionShieldType.CrossServerWar;
    } else {
      return true;
    }
    return GameManager.GetInstance().GetPlayer() != null && GameManager.GetInstance().GetPlayer().GetOpenFunctionState(type) == FunctionShieldState.Open;
  }

  /// <summary>
  /// Handles only ids 3 to 7; any other id, or a missing player or controller, gives an empty list.
  /// </summary>
  private List<long> GetMessageTime(int id) {
    List<long> timeList = new List<long>();
    long time = 0;

    switch (id) {
      case 3:
        if (constructionController != null) {
          timeList = constructionController.GetMaxCapacityTimeList();
        }
        break;

      case 4:
        if (GameManager.GetInstance().GetPlayer() != null) {
          // Counts the points still missing besides the one recovering now (never below 0),
          // charges 360 per point, adds the current timer's currentTime, then multiplies by 1000.
          // For example, MaxEnergy 100, Energy 95 and currentTime 120 give (4*360+120)*1000 =
          // 1,560,000.
          int value = GameManager.GetInstance().GetPlayer().MaxEnergy - GameManager.GetInstance().GetPlayer().Energy - 1;
          if (value < 0) {
            value = 0;
          }

          if (currencyController != null && currencyController.enemyRecoveryTime != null) {
            time = (value * 360 + (int)currencyController.enemyRecoveryTime.currentTime) * 1000;
            timeList.Add(time);
          }
        }
        break;

      case 5:
        if (constructionController != null) {
          timeList = constructionController.GetLevelUpBuildingTimeList();
        }
        break;

      case 6:
        if (instituteController != null) {
          timeList = instituteController.GetTimeQueueList();
        }
        break;

      case 7:
        if (shipBluePrintsController != null) {
          time = shipBluePrintsController.GetDevelopingTime();
          timeList.Add(time);
        }

        break;
    }

    return timeList;
  }

  /// <summary>
  /// Handles the same ids as GetMessageTime except 4, which has no name, so its {A} placeholder
  /// becomes empty.
  /// </summary>
  private List<string> GetMessageName(int id) {
    List<string> nameList = new List<string>();
    string name = string.Empty;

    switch (id) {
      case 3:
        if (constructionController != null) {
          nameList = constructionController.GetMaxCapacityNameList();
        }
        break;

      case 5:
        if (constructionController != null) {
          nameList = constructionController.GetLevelUpBuildingNameList();
        }            
        break;

      case 6:
        if (instituteController != null) {
          nameList = instituteController.GetProjectNameList();
        }
        break;

      case 7:
        if (shipBluePrintsController != null) {
          name = shipBluePrintsController.GetDevelopingShipName();
          nameList.Add(name);
        }

        break;
    }

    return nameList;
  }

  /// <summary>
  /// 获取子通知最大个数
  /// </summary>
  /// <returns>The message count.</returns>
  /// <param name="id">Identifier.</param>
  private int GetMessageCount(int id) {
    // These are upper limits on child slots, used only by the cancel methods. Each must cover the
    // longest list GetMessageTime can return for that id, or the later children are never
    // cancelled.
    switch (id) {
      case 3:
        return 5;

      case 4:
        return 1;

      case 5:
        return 7;

      case 6:
        return 2;

      case 7:
        return 1;

      default:
        return 0;
    }
  }

  /// <summary>
  /// 获取子通知id
  /// </summary>
  private int GetChildMessageId(int parentId, int childIndex) {
    // For example, parent 5 with index 0 gives 501, and index 6 gives 507. Ids from different
    // parents stay distinct only while childIndex+1 is below 100.
    int childId = parentId * 100 + (childIndex + 1);

    return childId;
  }

  /// <summary>
  /// 统一调用java函数
  /// </summary>
  private void callSdkApi(string apiName, params object[] args) {
    Debug.Log(apiName + " Call...");

    // Opens the Java class for each call and releases it afterwards. args are forwarded by
    // position, so their order and types must match the Java static method.
    using (AndroidJavaClass cls = new AndroidJavaClass("com.fenvonex.pusher.MessageUtil")) {
      cls.CallStatic(apiName, args);
    }
  }

  public void RegisterNotification() {
  }

  /// <summary>
  /// Each controller property looks up the handler from the current player on every access. It
  /// returns null when no player is loaded or the handler is not of the expected type.
  /// </summary>
  private CurrencyController currencyController {
    get {
      if (GameManager.GetInstance().GetPlayer() != null) {
        return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
      }
      return null;
    }
  }

  private InstituteController instituteController {
    get {
      if (GameManager.GetInstance().GetPlayer() != null) {
        return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController;
      }
      return null;
    }
  }

  private ShipBluePrintsController shipBluePrintsController {
    get {
      if (GameManager.GetInstance().GetPlayer() != null) {
        return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController;
      }
      return null;
    }
  }

  private ConstructionController constructionController {
    get {
      if (GameManager.GetInstance().GetPlayer() != null) {
        return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;
      }
      return null;
    }
  }

	/// <summary>
	/// 发送推送通知
	/// </summary>
	public static void NotificationMessage( string message , int hour , int min , bool isRepeatDay )
	{
		// Builds today's date from the local clock with the given hour and minute and zero
		// seconds. hour must be 0 to 23 and min 0 to 59, or the DateTime constructor throws.
		int nYear = DateTime.Now.Year;
		int nMonth = DateTime.Now.Month;
		int nDay = DateTime.Now.Day ;
		DateTime newDate = new DateTime( nYear , nMonth , nDay , hour , min , 0 );

		NotificationMessage(
			message
			, newDate
			, isRepeatDay
		);
	}

	/// <summary>
	/// 发送推送通知
	/// </summary>
	public static void NotificationMessage( string message , DateTime newDate , bool isRepeatDay )
	{
	}

  private void CleanNotification()
  {
  }

}
