/*
 * Fills one row of the previous season's top players with name, server prefixed by "@", rank and
 * fight power taken from one CrossServerWarPlayerData.
 */
using UnityEngine;

/// <summary>
/// 跨服战上届前几名
/// </summary>
public class CrossServerPlayerItem : MonoBehaviour
{
    public UILabel labName;
    public UILabel labServer;
    public UILabel labRank;
    public UILabel labFightPower;

    public void SetItemValue(CrossServerWarPlayerData data)
    {
        labName.text = data.PlayerName;
        labServer.text = "@" + data.ServerName;
        labRank.text = data.playerRank.ToString();
        labFightPower.text = data.playerFightPower.ToString();
    }
}
