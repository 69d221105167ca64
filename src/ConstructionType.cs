/// <summary>功能开放表 (ConstructionPool.GetOpenInfo) 的 id</summary>
public enum ConstructionType
{
    Institute = 12,
}
