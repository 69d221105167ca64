/*
 * A clock in seconds from the local DateTime.Now ticks, plus the seconds elapsed since this type
 * was first initialized.
 */
using System;
using UnityEngine;

public static class SystemTime
{
    private static double _timeAtLaunch = time;
    
    public static double time
    {
        get
        {
            var dtNow = System.DateTime.Now;
            long nowLong = dtNow.Ticks;
            // Ticks are 100 ns each, so multiplying by 1e-7 gives seconds.
            double timenow = nowLong * 0.0000001;
            return timenow;
        }
    }
    
    public static double timeSinceLaunch
    {
        get { return time - _timeAtLaunch; }
    }
}
