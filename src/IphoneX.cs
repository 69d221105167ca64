/*
 * Answers whether the screen has a notch; as written, IsIphoneX always returns false, so the
 * anchor scripts always restore their original offsets.
 */
using UnityEngine;

public class IphoneX
{

    public IphoneX()
    {
    }
    public static bool IsIphoneX()
    {
        return false;
    }
}
