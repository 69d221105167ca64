/// <summary>
/// 装备评级
/// </summary>
public enum EquipmentTinyType
{
    C = 1,
    B,
    A,
    A_PLUS,
    S,
    S_PLUS,
    SS,
    SS2,
}
