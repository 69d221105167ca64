/*
 * Plain field bag of feature switches and settings, mostly int flags plus worldbossOpenTime as a
 * string; it has no behaviour, so each value's meaning rests on the code that fills and reads it.
 */
using UnityEngine;
using System;

public class IsFunctionOpenData  {

    public int captainRescheduling;
    public int GUILD_GIVE_CAPTAIN_NEW4;

    public int warshipGhostIsOpen;

    public String worldbossOpenTime;

    public int shenheRule;

    public int isShieldSpeedup;

    public int diamond_card;
    public int isFirstRechargeDouble;
    public int militraryTop1Protected;
    public int isOpenNewPlayerAwardEmail;
    public int isOpenShowVipLevelForChat;
    public int freeVipCanReceiveTimes;
    public int isOpenExchangeFunState;
    public int isCross;
    public int warshipGhostMaxLevel;

}
