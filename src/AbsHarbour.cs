/*
 * Keeps a chain of constructions in which each new building wraps the current outermost link.
 * getBuildings returns that outermost building, or the harbour itself when nothing is built, so
 * the harbour is always the innermost link.
 */
using Util;
/// <summary>
/// 港口：建筑链的链尾，getBuildings() 给出最外层的建筑
/// </summary>
public abstract class AbsHarbour : IConstruction
{
    public int id;//港口表id
    protected IConstruction buildings;

    public IConstruction getBuildings()
    {
        return buildings == null ? this : buildings;
    }

    //在港口上建一座建筑（包在现有的链外面）
    protected void AddBuilding(BuildingType type)
    {
        Construction construction = ConstructionFactory.createConstruction(type);
        if (construction != null)
        {
            // A type the factory cannot create yields null, and the chain stays unchanged.
            construction.SetComponent(getBuildings());
            buildings = construction;
        }
    }

    //港口本身不算建筑
    public int GetBuildCount()
    {
        return 0;
    }

    //链上没有这个类型的建筑
    public Construction GetOneBuilding(int tID)
    {
        return null;
    }

    //港口在建筑列表里没有自己的数据
    public void ReadData(ByteBuffer buffer)
    {
    }
}
