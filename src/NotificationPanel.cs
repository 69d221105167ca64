/*
 * Settings panel that shows the master push switch, the do-not-disturb switch and the list of
 * per-notification items. It reads stored values from NotificationManager on Refresh and writes
 * slider changes back through it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class NotificationPanel : BasePanel {
  public UISlider sliderSwitch;
  public UISlider sliderDaylight;
  public UIGrid grid;
  /// <summary>
  /// Stays false until Refresh has assigned the stored slider values, so slider callbacks fired
  /// before then only update the visuals and write nothing.
  /// </summary>
  private bool isInited = false;

  private UIItemListPool itemListPool = new UIItemListPool();

  public override IEnumerator Init() {
    itemListPool.Init(Config.NotificationItem, 1, grid.gameObject);
    return base.Init();
  }

  public override IEnumerator Show() {
    return base.Show();
  }

  public override void Refresh() {
    base.Refresh();

    sliderSwitch.value = NotificationManager.GetInstance().GetNotificationServerState();
    sliderDaylight.value = NotificationManager.GetInstance().GetNotificationUseDNDState();

    isInited = true;

    List<NotificationInfo> totalArrayList = new List<NotificationInfo>();
    Dictionary<int, NotificationInfo>.ValueCollection valueCollection = NotificationPool.GetNotificationTable().Values;
    // Uses the same feature gating as the manager for ids 10, 13 and 14, but here a loaded player
    // is required.
    foreach (NotificationInfo info in valueCollection) {
      if (info.id == 10) {
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ChimpionGame);
        if (state == FunctionShieldState.Open) {
          totalArrayList.Add(info);
        }
      }
      else if (info.id == 13 || info.id == 14) {
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.CrossServerWar);
        if (state == FunctionShieldState.Open) {
          totalArrayList.Add(info);
        }
      }
      else {
        totalArrayList.Add(info);
      }
    }

    itemListPool.Refresh(totalArrayList, "SetItemValue", string.Empty);
  }

  public void OnClickSlider() {
    OpenCloseItem item = sliderSwitch.GetComponent<OpenCloseItem>();
    if (item != null) {
      item.Refresh();
    }

    if (isInited) {
      // The float slider value is truncated, so anything below 1 (such as 0.99) becomes 0 and
      // turns the service off.
      NotificationManager.GetInstance().SetNotificationServerState((int) sliderSwitch.value);
    }
  }

  public void OnClickDaylightSlider() {
    OpenCloseItem item = sliderDaylight.GetComponent<OpenCloseItem>();
    if (item != null) {
      item.Refresh();
    }

    if (isInited) {
      NotificationManager.GetInstance().SetNotificationUseDNDState((int) sliderDaylight.value);
    }
  }
}
