/*
 * Picks an index from a list of weights. Each positive weight gets a half-open range, and the
 * ranges are laid end to end. A number is drawn below either the weight total or the fixed 10000.
 * The index whose range holds that number is returned, or -1 if none does. Float weights are first
 * multiplied by 10000.
 */
using System;
using System.Collections.Generic;

public class RandomHelper
{
    /// <summary>
    /// The fixed scale: a roll that need not win draws 0 to 9999, so weights work as chances out of
    /// 10000.
    /// </summary>
    private const int _maxNumber = 10000;

    private static readonly Random _random = new Random();

    public static int RollNumeric(List<float> rollList, bool isMustWin)
    {
        List<int> tempRollList = new List<int>();
        foreach (var tempData in rollList)
        {
            // The int cast truncates, so 0.12345 becomes 1234.
            tempRollList.Add((int)(tempData * _maxNumber));
        }
        return RollNumber(tempRollList, isMustWin, 0);
    }
    public static int RollInteger(List<int> rollList, bool isMustWin)
    {
        return RollNumber(rollList, isMustWin, 0);
    }
    /// <summary>
    /// 来roll到对象   randSeed可以用当前时间（刷副本进入BOSS和掉落需要一样效果，可以用同一个随机种子）
    /// </summary>
    public static int RollNumber(List<int> rollList, bool isMustWin, int randSeed)
    {
        int totalNumber = 0;
        int startNumber = 0;
        int randNumber = 0;

        foreach (int tempNumber in rollList)
        {
            totalNumber += tempNumber;
        }

        // Example: weights 2000 and 3000. A must-win roll draws 0 to 4999: below 2000 gives 0,
        // otherwise 1. Any other roll draws 0 to 9999, and a draw of 5000 or more returns -1.
        if (!isMustWin)
        {
            randNumber = _maxNumber;
        }
        else
        {
            randNumber = totalNumber;
        }

        List<NumberStruct> tempNumberList = new List<NumberStruct>();

        for (int i = 0; i < rollList.Count; i++)
        {
            int tempNumber = rollList[i];
            // A zero or negative weight gets no range and can never be picked, but the indexes of
            // the other entries stay the same.
            if (tempNumber > 0)
            {
                NumberStruct tempStruct = new NumberStruct();
                tempStruct.iIndex = i;
                tempStruct.iMin = startNumber;
                tempStruct.iMax = startNumber + tempNumber;

                tempNumberList.Add(tempStruct);
                startNumber += tempNumber;
            }
        }

        int selectNumber = 0;
        // A seed of 0 means no fixed seed. The same nonzero seed, list and mode always pick the
        // same index.
        if (randSeed == 0)
        {
            selectNumber = GetRandomNumber(randNumber);
        }
        else
        {
            selectNumber = GetRandomNumberBySeed(randNumber, randSeed);
        }
        for (int i = 0; i < tempNumberList.Count; i++)
        {
            NumberStruct tempStruct = tempNumberList[i];
            if (selectNumber >= tempStruct.iMin && selectNumber < tempStruct.iMax)
            {
                return tempStruct.iIndex;
            }
        }
        return -1;
    }

    public static int GetRandomNumber(int maxNumber)
    {
        // A bound of 0 returns 0 without drawing, so an all-zero must-win list ends in -1.
        if (maxNumber == 0)
        {
            return 0;
        }

        Random iRandom = _random;

        return iRandom.Next(maxNumber);
    }
    /// <summary>
    /// Uses Unity's generator, whose upper bound is exclusive for ints. A max of 0 returns 0
    /// whatever min is.
    /// </summary>
    public static int GetRandomNumber(int minNumber, int maxNumber)
    {
        if (maxNumber == 0)
        {
            return 0;
        }

        return UnityEngine.Random.Range(minNumber, maxNumber);
    }

    private static int GetRandomNumberBySeed(int maxNumber, int randSeed)
    {
        Random iRandom = new Random(randSeed);

        return iRandom.Next(maxNumber);
    }

    /// <summary>
    /// True with a chance of f out of 10000. For example, f = 2500 wins when the draw is below
    /// 2500, about 25% of the time.
    /// </summary>
    public static bool MathRandom(float f)
    {
        int rand = GetRandomNumber(_maxNumber);
        if (f > rand)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}

/// <summary>
/// One candidate: its position in the input list and the half-open range [iMin, iMax) of draws that
/// select it.
/// </summary>
class NumberStruct
{
    public int iIndex;
    public int iMin;
    public int iMax;
}
