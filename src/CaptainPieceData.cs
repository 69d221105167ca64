/// <summary>
/// 招募得到的船长碎片
/// </summary>
public class CaptainPieceData
{
    public ushort pieceID;
    public byte pieceCount;
}
