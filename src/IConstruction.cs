using Util;
/// <summary>
/// 建筑链的一环：每个建筑包着下一个组件，链尾是港口本身
/// </summary>
public interface IConstruction
{
    //链上的建筑数量
    int GetBuildCount();
    //按建筑类型取链上的建筑
    Construction GetOneBuilding(int tID);
    //读取服务器发来的建筑数据
    void ReadData(ByteBuffer buffer);
}
