/*
 * Encodes the art-book requests and decodes their replies: request 7801 is answered by 7802, and
 * build request 7803 is answered by 7804. ProcessMessage routes each reply id to its reader, which
 * parses the buffer in wire order and passes the values to the ArtBook handler. That handler is
 * fetched from the current player on every access. The class is a lazily created singleton and
 * keeps no other state.
 */
using System;
using System.Collections.Generic;
using GameClientNet;
using Util;

/// <summary>
/// 图鉴：点亮列表、按图鉴建造舰船 (7801..7804)
/// </summary>
public class ArtBookAction : IAction
{
    private static ArtBookAction instance;

    public static ArtBookAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ArtBookAction();
        }
        return instance;
    }

    private ArtBookController artBookController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ArtBook) as ArtBookController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            // Any other message id falls through the switch and is ignored.
            case 7802:
                OnApplyLightArtBookList(readBytes);
                break;
            case 7804:
                OnApplyBuildShip(readBytes);
                break;
        }
    }

    public void ApplyLightArtBookList(byte type)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(type);
        NetMsg.SendMsg(7801, buffer, true);
    }

    //类型、已点亮的图鉴id、其中新点亮的id
    public void OnApplyLightArtBookList(ByteBuffer readBytes)
    {
        byte type;
        readBytes.ReadByte(out type);
        // The reply carries two lists back to back, each a ushort count followed by that many
        // ushort ids, so the read order must match the server's.
        List<ushort> lightList = ReadIdList(readBytes);
        List<ushort> newList = ReadIdList(readBytes);
        artBookController.OnApplyLightArtBookList((ArtBookType)type, lightList, newList);
    }

    private List<ushort> ReadIdList(ByteBuffer readBytes)
    {
        ushort count;
        // A count of 0 gives an empty list.
        readBytes.ReadUInt16(out count);
        List<ushort> list = new List<ushort>();
        for (int i = 0; i < count; i++)
        {
            ushort id;
            readBytes.ReadUInt16(out id);
            list.Add(id);
        }
        return list;
    }

    //建造图鉴里的舰船，isDiamond 为 1 时用钻石补足
    public void ApplyBuildShip(short warshipId, byte isDiamond)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt16(warshipId);
        buffer.WriteByte(isDiamond);
        NetMsg.SendMsg(7803, buffer, true);
    }

    public void OnApplyBuildShip(ByteBuffer readBytes)
    {
        byte result;
        short warshipId;
        // The result byte comes before the warship id in the reply layout.
        readBytes.ReadByte(out result);
        readBytes.ReadInt16(out warshipId);
        artBookController.OnApplyBuildShip(result, warshipId);
    }
}
