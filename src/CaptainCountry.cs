/// <summary>船长国籍 (OfficerInfo.nationality，与 NationType 同值)</summary>
public enum CaptainCountry
{
    Jeapan = 1,
    America = 2,
    England = 3,
    Germany = 4,
    Russ = 5,
}
