/*
 * Reads and sets single flags stored as bits in byte arrays, single bytes, shorts and ints. A flag
 * id picks a byte with id/8 and a bit with id%8, or %16 and %32 for the wider types; bit 0 is the
 * lowest. The single-value overloads keep only the bit position, so id 9 on a byte means bit 1.
 * The set methods leave every other bit unchanged.
 */
using UnityEngine;

public class FillBitElementHelper
{
    public static bool checkElement(byte[] arrayCheck, int elementId)
    {
        // Example: id 13 gives byte 1, bit 5, mask 32. The byte cast wraps ids of 2048 and above.
        byte indexOne = (byte)(elementId / 8);
        byte indexTwo = (byte)(elementId % 8);

        // An id past the end of the array reads as unset instead of throwing.
        if (indexOne >= arrayCheck.Length)
            return false;
        else
            return (arrayCheck[indexOne] & (1 << indexTwo)) != 0;
    }

    public static bool checkElement(byte arrayCheck, int elementId)
    {
        byte indexTwo = (byte)(elementId % 8);
        return (int)(arrayCheck & (1 << indexTwo)) != 0;
    }

    /// <summary>
    /// Changes the array in place. Unlike the check, an id past the end throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static void SetElement(byte[] arrayCheck, int elementId, bool Passed)
    {
        byte indexOne = (byte)(elementId / 8);
        byte indexTwo = (byte)(elementId % 8);

        if (Passed)
            arrayCheck[indexOne] |= (byte)(1 << indexTwo);
        else
            arrayCheck[indexOne] &= (byte)(~(1 << indexTwo));
    }
    /// <summary>
    /// A byte is passed by value, so the changed byte is returned and the caller must store it.
    /// </summary>
    public static byte SetElement(byte arrayCheck, int elementId, bool Passed)
    {
        byte indexOne = (byte)(elementId / 8);
        byte indexTwo = (byte)(elementId % 8);
      
        if (Passed)
            arrayCheck |= (byte)(1 << indexTwo);
        else
            arrayCheck = (byte)(arrayCheck & (~(1 << indexTwo)));
        return arrayCheck;
    }

    public static bool checkInt16Element(short arrayCheck, int elementId)
    {
        short indexOne = (short)(elementId / 16);
        short indexTwo = (short)(elementId % 16);
        // Example: id 17 tests bit 1 of the short.
        return (int)(arrayCheck & (1 << indexTwo)) != 0;
    }

    public static short SetInt16Element(short arrayCheck, int elementId, bool Passed)
    {
        short indexOne = (short)(elementId / 16);
        short indexTwo = (short)(elementId % 16);

        if (Passed)
            arrayCheck |= (short)(1 << indexTwo);
        else
            arrayCheck = (short)(arrayCheck & (~(1 << indexTwo)));
        return arrayCheck;
    }

    public static bool CheckInt32Element(int arrayCheck, int elementId)
    {
        int indexOne = elementId / 32;
        int indexTwo = elementId % 32;
        return (arrayCheck & (1 << indexTwo)) != 0;
    }

    /// <summary>
    /// Returns the changed int; the argument passed in is not modified.
    /// </summary>
    public static int SetInt32Element(int arrayCheck, int elementId, bool Passed)
    {
        int indexOne = elementId / 32;
        int indexTwo = elementId % 32;

        if (Passed)
            arrayCheck |= (1 << (indexTwo));
        else
            arrayCheck &= ~(1 << (indexTwo & 31));
        return arrayCheck;
    }
}
