/*
 * Keeps the delayed props the player has used as a list in which each prop id appears once, with a
 * use count. AddProp rebuilds each prop from its id through BackpackDataFactory, Init empties the
 * list, and GetPropList returns the live list itself rather than a copy.
 */
using System.Collections.Generic;

/// <summary>
/// 道具控制器: the delayed props the player has used, which act in the next battle
/// </summary>
public class PropController : IHandler
{
    List<AbsPropDelay> propList = new List<AbsPropDelay>();

    public HandlerType GetHanderType()
    {
        return HandlerType.Prop;
    }

    public void Init(Player oPlayer)
    {
        propList.Clear();
    }

    public bool IsEnd()
    {
        return true;
    }

    public List<AbsPropDelay> GetPropList()
    {
        return propList;
    }

    public void AddProp(AbsPropDelay prop)
    {
        BackpackData data = BackpackDataFactory.CreatProp(prop.id);
        AbsPropDelay used = data as AbsPropDelay;
        if (used == null)
            return;
        used.num = 1;
        // Adding the same id again only raises that entry's count, so two adds of id 7 give one
        // entry with num 2.
        AbsPropDelay same = propList.Find(p => p.id == prop.id);
        if (same != null)
            same.num++;
        else
            propList.Add(used);
    }
}
