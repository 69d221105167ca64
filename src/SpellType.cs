/// <summary>
/// 技能类型，对应 SpellFactory 中的技能类
/// </summary>
public enum SpellType
{
    /// <summary>
    /// Later members take consecutive values: SuShe is 2, and so on up to MultipleShotPlusOneRandom
    /// at 28.
    /// </summary>
    AddProperty = 1,
    SuShe,
    SuShe2,
    PoJiaDan,
    LiJiHuiFu,
    HuanManHuiFu,
    QunTiPaoJi,
    JuJiZhiHuiTa,
    KongXi,
    XuanYun,
    YuLei,
    HengPai,
    ShuPai,
    AddPropertyDriving,
    DestoryToLeast,
    DestoryToMost,
    AircraftCarrierLianShe,
    AircraftCarrierHengPai,
    AircraftCarrierShuPai,
    AircraftCarrierQunTi,
    AimHorizontalPlusOneRandom,
    AimVerticalPlusOneRandom,
    AimHpLeastPlusOneRandom,
    AimHpMostPlusOneRandom,
    AimOnePlusOneRandom,
    MultipleShot,
    RandomShot,
    MultipleShotPlusOneRandom,
}
