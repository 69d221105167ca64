/*
 * Formats one way of earning vouchers: way picks a ConfigString key from strList, counting from 1,
 * and {A} is replaced by count.
 */
using System;

public class VoucherGetWayData
{
    public VoucherGetWay way;

    public short count;

    private int[] strList = new int[]
    {
        2674,
        2675,
        2676,
        2677,
        2678,
        2679,
        2680
    };

    public override string ToString()
    {
        string text = string.Empty;
        // A way past the end of the table leaves text empty, so the result is an empty string.
        if ((int)way >= 1 && (int)way - 1 < strList.Length)
        {
            text = Config.ConfigString[strList[(int)way - 1]];
        }
        text = text.Replace("{A}", count.ToString());
        return text;
    }
}
