/*
 * Shows an invite list. Start stores the static instance. The first call to SetValue builds a wrap
 * container with eight item slots, and each call pushes the list to the items through their
 * SetValue method. Closed destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// vk邀请列表
/// </summary>
public class TipsVkInviteFriend : MonoBehaviour {

    UIItemListPool pool;
    /// <summary>
    /// 容器
    /// </summary>
    public Tools_UIWrapContent uiwrap;
    /// <summary>
    /// 是否初始化成功
    /// </summary>
    bool isInit;
    /// <summary>
    /// 列表的grid
    /// </summary>
    public UIGrid grid;
    /// <summary>
    /// 静态实例
    /// </summary>
    static TipsVkInviteFriend instance;

    public static TipsVkInviteFriend GetInstance()
    {
        return instance;
    }


    void Start()
    {
        instance = this;       
    }
    public void SetValue(List<Vk_Player> mlist)
    {

        //初始化容器
        if(!isInit)
        {
            uiwrap.Init(Config.VkInviteFriendItem, 8);
            isInit = true;
            Debug.Log("Inite TipsVkInviteFriend");
        }
        Debug.Log("SetData TipsVkInviteFriend+++"+mlist.Count);
        //设置容器数据
        uiwrap.RefreshData(mlist, "SetValue");
    }

    public void Closed()
    {
        Destroy(this.gameObject);
    }
}
