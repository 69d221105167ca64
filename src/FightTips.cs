/*
 * Shows scrolling battle messages. Init loads three item prefabs, and each Add method places one
 * under its own grid, fills it through FightTipsItem.Show and re-lays out that grid. Unit and
 * captain losses go to grid, ship losses to grid2 and global-spell damage to grid3. The public
 * event methods build the text from config strings by replacing placeholders such as {MyShipName},
 * {EnemyShipName}, {UnitName}, {CaptainName} and {HP}. Clear stops every item so each one destroys
 * itself.
 */
using UnityEngine;

/// <summary>
/// 战斗界面tip
/// </summary>
public class FightTips : MonoBehaviour
{
    public UIGrid grid;
    public UIGrid grid2;
    public UIGrid grid3;

    private GameObject fightTipsItemPrb;
    private GameObject fightTipsItem2Prb;
    private GameObject fightTipsItem3Prb;

    /// <summary>
    /// Must run before any tip is added, since the Add methods instantiate these prefabs.
    /// </summary>
    public void Init()
    {
        fightTipsItemPrb = ResManager.LoadExist(Config.ComponentItemPath + Config.FightTipsItem) as GameObject;
        fightTipsItem2Prb = ResManager.LoadExist(Config.ComponentItemPath + Config.FightTipsItem2) as GameObject;
        fightTipsItem3Prb = ResManager.LoadExist(Config.ComponentItemPath + Config.FightTipsItem3) as GameObject;
    }

    /// <summary>
    /// 生成一个提示
    /// </summary>
    /// <param name="str"></param>
    private void AddTips(bool isSelf, string str, int colorCount)
    {
        GameObject go = NGUITools.AddChild(grid.gameObject, fightTipsItemPrb);
        // Show runs as a coroutine on GameManager's instance; the item then starts its own
        // fade-out coroutine.
        GameManager.GetInstance().StartCoroutine(go.GetComponent<FightTipsItem>().Show(isSelf, str, colorCount));
        grid.Reposition();
    }

    private void AddTips2(bool isSelf, string str, int colorCount)
    {
        GameObject go = NGUITools.AddChild(grid2.gameObject, fightTipsItem2Prb);
        GameManager.GetInstance().StartCoroutine(go.GetComponent<FightTipsItem>().Show(isSelf, str, colorCount));
        grid2.Reposition();
    }

    private void AddTips3(string str, int colorCount,bool isSelf = true)
    {
        GameObject go = NGUITools.AddChild(grid3.gameObject, fightTipsItem3Prb);
        GameManager.GetInstance().StartCoroutine(go.GetComponent<FightTipsItem>().Show(isSelf, str, colorCount));
        grid3.Reposition();
    }

    /// <summary>
    /// 船毁了
    /// </summary>
    /// <param name="ship"></param>
    /// <param name="enemyShip"></param>
    /// <param name="isSelf"></param>
    public void ShipDestory(WarShip ship, WarShip enemyShip, bool isSelf)
    {
        // For own losses a tip appears only when the lost ship is the commander ship. For enemy
        // losses a tip always appears, with the text chosen by whether enemyShip is the commander
        // ship.
        string str = string.Empty;
        if (isSelf)
        {
            if (ship.isCommaderShip)
            {
                str = Config.ConfigString[177];
                str = str.Replace("{MyShipName}", ship.shipData.shipName);
                str = str.Replace("{EnemyShipName}", enemyShip.shipData.shipName);

                AddTips2(isSelf, str, 2);
            }
        }
        else
        {
            if (enemyShip.isCommaderShip)
            {
                str = Config.ConfigString[178];
            }
            else
            {
                str = Config.ConfigString[162];
            }

            str = str.Replace("{MyShipName}", ship.shipData.shipName);
            str = str.Replace("{EnemyShipName}", enemyShip.shipData.shipName);
            AddTips2(isSelf, str, 2);
        }
    }

    /// <summary>
    /// 某个船上的装置毁了
    /// </summary>
    /// <param name="ship"></param>
    /// <param name="enemyShip"></param>
    /// <param name="unit"></param>
    /// <param name="isSelf"></param>
    public void ShipUnitDestory(WarShip ship, WarShip enemyShip, UnitDecorator unit, bool isSelf = true)
    {
        string str = string.Empty;
        if (isSelf)
        {
            str = Config.ConfigString[163];
        }
        else
        {
            str = Config.ConfigString[164];
        }
        // Either ship may be null, in which case its placeholder is left in the text.
        if (ship != null)
        {
            str = str.Replace("{MyShipName}", ship.shipData.shipName);
        }
        if (enemyShip != null)
        {
            str = str.Replace("{EnemyShipName}", enemyShip.shipData.shipName);
        }
        
        // Main guns are told apart by appending the unit id to the type name, e.g. the type name
        // followed by 2; other units use the type name alone.
        if (unit.GetType() == UnitType.MAINGUN)
        {
            str = str.Replace("{UnitName}", UnitInfo.GetUnitTypeName(unit.GetType()) + unit.id);
        }
        else
        {
            str = str.Replace("{UnitName}", UnitInfo.GetUnitTypeName(unit.GetType()));
        }
        
        // Boiler and radar losses get a fixed suffix. A commander-tower loss adds the
        // captain-death text only if the ship's captain is already dead, filling {CaptainName}
        // from the officer info.
        if (unit.GetType () == UnitType.BOILER)
        {
            str += Config.ConfigString[204];
        }
        else if(unit.GetType() == UnitType.RADAR)
        {
            str += Config.ConfigString[203];
        }
        else if (unit.GetType() == UnitType.COMMANDERTOWER)
        {
            if (ship != null && ship.shipData != null && ship.shipData.GetCaptain() != null && ship.shipData.GetCaptain().isDead)
            {
                if (isSelf)
                {
                    str += Config.ConfigString[165];
                }
                else
                {
                    str += Config.ConfigString[166];
                }
                str = str.Replace("{CaptainName}", ship.shipData.GetCaptain().officerInfo.name);
            }
        }

        AddTips(isSelf, str, 3);
    }

    /// <summary>
    /// 某个船上的武将死了
    /// </summary>
    /// <param name="ship"></param>
    /// <param name="captain"></param>
    /// <param name="isSelf"></param>
    public void ShipCaptainDestory(WarShip ship, Officer captain, bool isSelf)
    {
        string str = string.Empty;
        // Own and enemy captain deaths use different config strings; the captain's name fills
        // {CaptainName}.
        if (isSelf)
        {
            str = Config.ConfigString[165];
        }
        else
        {
            str = Config.ConfigString[166];
        }
        str = str.Replace("{MyShipName}", ship.shipData.shipName);
        str = str.Replace("{EnemyShipName}", ship.shipData.shipName);
        str = str.Replace("{CaptainName}", captain.officerInfo.name);
        AddTips(isSelf, str, 3);
    }

    /// <summary>
    /// 全域技能伤害
    /// </summary>
    /// <param name="ship"></param>
    public void AttackAllSpellHurt(WarShip ship, float hurtHp)
    {
        string str = string.Empty;
        str = Config.ConfigString[186];
        str = str.Replace("{EnemyShipName}", ship.shipData.shipName);
        // The damage is truncated for display, so 123.7 shows as 123.
        str = str.Replace("{HP}", ((int)hurtHp).ToString());
        AddTips3(str, 2);
    }

    /// <summary>
    /// 消除
    /// </summary>
    public void Clear()
    {
        // Passing true includes inactive children, so hidden tips are stopped too.
        FightTipsItem[] items = this.GetComponentsInChildren<FightTipsItem>(true);
        if(items != null)
        {
            for(int i = 0; i< items.Length; i ++)
            {
                if(items[i]!= null)
                {
                    items[i].Stop();
                }
            }
        }
    }
}
