/*
 * Holds one draw's outcome: the level, each drawn item, and substitute ids keyed by item index.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawBlueMapResult
{
    public byte level;
    public List<DrawResultItemData> resultItemDataList = new List<DrawResultItemData>();
    public Dictionary<byte, ushort> perfectFailDic = new Dictionary<byte, ushort>();
}
