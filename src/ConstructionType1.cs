/// <summary>功能开放表 (ConstructionPool.GetOpenInfo) 的 id</summary>
public enum ConstructionType1
{
    Arena = 4,
}
