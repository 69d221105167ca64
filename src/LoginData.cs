/*
 * Holds the channel and game id passed to ISDK.Login.
 */
using UnityEngine;

public class LoginData
{
    public string channel;
    public string gameId;

    public LoginData(string channel, string gameId)
    {
        this.channel = channel;
        this.gameId = gameId;
    }
}
