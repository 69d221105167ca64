/// <summary>
/// 延时生效的道具: 使用后留在玩家身上, 下一场战斗开始时释放它的技能 (BackpackInfo.effect = 技能id)
/// </summary>
public abstract class AbsPropDelay : BackpackData
{
    protected AbsPropDelay()
    {
    }

    /// <summary>使用: 加入玩家的生效道具</summary>
    public virtual void AddToProp()
    {
        PropController propController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Prop) as PropController;
        propController.AddProp(this);
    }

    public virtual SpellInfo GetSpellInfo()
    {
        BackpackInfo info = GetInfo();
        // Returns null when the item has no BackpackInfo; otherwise the effect value is the spell
        // id looked up in SpellPool.
        return info == null ? null : SpellPool.GetInfo(info.effect);
    }
}
