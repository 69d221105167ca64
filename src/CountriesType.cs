/// <summary>
/// The countries of a stage map (attacker/defender), as their flag numbers.
/// </summary>
public enum CountriesType : byte
{
    RI = 1,
    MEI = 2,
    YING = 3,
    DE = 4,
    NUO_WEI = 5,
    XI_LA = 6,
    YI_DA_LI = 7,
    FA = 8,
}
