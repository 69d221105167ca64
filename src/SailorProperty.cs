/*
 * Holds seven ushort sailor values, including the recruit fee, with no behaviour.
 */
using UnityEngine;

public class SailorProperty
{
    public ushort recruitFee;
    public ushort atk;
    public ushort hpVolume;
    public ushort crit;
    public ushort dodge;
    public ushort resistCrit;
    public ushort hit;
}
