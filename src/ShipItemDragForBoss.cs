/*
 * Handles the drop of a dragged ship in the world boss team screen by turning the pair of dragged
 * item and drop surface into world boss controller calls. There are three cases: taking a placed
 * ship off its position, putting a warehouse ship onto a position, or swapping two positions. Each
 * side's role is read from whether it carries ShipTeamPosItem or ShipIconForBoss. The current
 * panel is refreshed after every release, including a drop onto nothing.
 */
using UnityEngine;
/// <summary>
/// 战船拖动换位置
/// </summary>
public class ShipItemDragForBoss : CommonDragDropItem
{

    /// <summary>
    /// 世界Boss控制器
    /// </summary>
    private WorldBossController worldBossController
    {
        // Looked up from the player's handlers on each access rather than cached.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController; }
    }

    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }
    

    /// <summary>
    /// 拖动事件（战船类型）
    /// </summary>
    protected override void OnDragDropRelease(GameObject surface)
    {
        Debug.Log("surface: " + surface);
        //如果改变位置
        if (surface != null)
        {
            //是否拖动回战船仓库
            if (surface.GetComponent<ShipIconForBoss>() && this.GetComponent<ShipTeamPosItem>())
            {
                ShipTeamPos shipTeamPos = (ShipTeamPos)this.GetComponent<ShipTeamPosItem>().GetItemValue();
               
                // Dropping a placed ship onto a warehouse icon frees it from its position, passing
                // both the position and the ship id.
                worldBossController.ChangeShipToFree(this.GetComponent<ShipTeamPosItem>().pos,this.GetComponent<ShipTeamPosItem>().shipID);
                Debug.LogError("下阵");
            }
            //是否拖动到战船位置
            if (this.GetComponent<ShipIconForBoss>())
            {
                ShipIconForBoss shipItem = this.GetComponent<ShipIconForBoss>();
                if (surface.GetComponent<ShipTeamPosItem>())
                {
                    Debug.LogError("上阵");
                    int shipId = shipItem.shipId;
                    // The warehouse icon holds only a ship id, so the warship object is fetched
                    // from the warship controller before being placed.
                    AbsWarship tmpWarship = this.warshipController.GetWarship(shipId);

                    worldBossController.ChangeShipToWar(tmpWarship, surface.GetComponent<ShipTeamPosItem>().pos);

                }
            }

            //阵上交换
            if (this.GetComponent<ShipTeamPosItem>())
            {
                ShipTeamPosItem srcItem = this.GetComponent<ShipTeamPosItem>();
                if (surface.GetComponent<ShipTeamPosItem>())
                {
                    Debug.LogError("阵上交换");
                    ShipTeamPosItem dstItem = surface.GetComponent<ShipTeamPosItem>();
             
                    


                    worldBossController.ChangeShipPos(srcItem.pos,dstItem.pos);
                  
                }
            }
        }
        PanelManager.GetInstance().RefrushCurrentPanel();

        base.OnDragDropRelease(surface);
    }
}
