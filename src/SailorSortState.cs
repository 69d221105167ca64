/// <summary>水手列表排序的场合</summary>
public enum SailorSortState
{
    /// <summary>
    /// There is only one case, the ship house list, with value 0.
    /// </summary>
    SHIP_HOUSE = 0,
}
