using System;
using Util;

/// <summary>
/// A network Action: sends the requests of one part of the game and parses the server's replies.
/// </summary>
public interface IAction
{
    void ProcessMessage(UInt16 msgId, ByteBuffer readBytes);
}
