/*
 * Holds one experience table row, a level and its experience, read by Officer.nextExp.
 */
using UnityEngine;

public class OfficerExpInfo  {

    public byte lv;
    public int exp;

    public OfficerExpInfo()
    {
        
    }
}
