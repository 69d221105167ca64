/// <summary>
/// 按条件种类创建 BUFF 生效条件：
/// 0 无条件，1 目标血量万分比不高于参数，2 目标船型等于参数，3 目标为旗舰，4 释放者血量万分比不高于参数
/// </summary>
public class ConditionFactory
{
    /// <summary>
    /// Every kind maps to the same KindCondition, which branches on kind each time it is checked.
    /// </summary>
    public static ICondition CreateCondition(int kind)
    {
        return new KindCondition(kind);
    }

    private class KindCondition : ICondition
    {
        private int kind;

        public KindCondition(int kind)
        {
            this.kind = kind;
        }

        public bool IsMeet(AbsWarship fromShip, AbsWarship targetShip, BuffTriggerConditionInfo info)
        {
            // A missing info counts as param 0.
            int param = info != null ? info.param : 0;
            switch (kind)
            {
                case 1:
                    return HpRate(targetShip) <= param;
                case 2:
                    // Compares the ship's own GetType result, cast to int, with param; a null
                    // target fails.
                    return targetShip != null && (int)targetShip.GetType() == param;
                case 3:
                    return targetShip != null && targetShip.IsFlagShip();
                case 4:
                    return HpRate(fromShip) <= param;
                // Kind 0 and any unknown kind always pass.
                default:
                    return true;
            }
        }

        private static float HpRate(AbsWarship ship)
        {
            // A null ship or a maximum hp of 0 or less gives a rate of 0, which meets any
            // threshold of 0 or more.
            if (ship == null || ship.GetFightProperty().hpVolume <= 0)
            {
                return 0;
            }
            // Scales current hp over maximum hp to ten-thousandths, the same unit as param for
            // kinds 1 and 4.
            return ship.GetMyFightProperty().hp / ship.GetFightProperty().hpVolume * 10000f;
        }
    }
}
