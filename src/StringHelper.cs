/*
 * Parses text into integer lists. '$' separates numbers and ';' separates groups, so "1$2;3" gives
 * [[1,2],[3]]. Null or empty input gives an empty list.
 */
using UnityEngine;
using System.Collections.Generic;


public static class StringHelper
{

    public static List<int> SpiltStringToIntList(string content, char defaultSeparator = '$')
    {
        List<int> resultList = new List<int>();

        if (!string.IsNullOrEmpty(content))
        {
            string[] contentArray = content.Split(defaultSeparator);
            for (int i = 0; i < contentArray.Length; i++)
            {
                int tempData;
                // Tokens that don't parse are dropped, so "1$$x$4" gives [1,4] and later numbers
                // shift position.
                if (int.TryParse(contentArray[i], out tempData))
                {
                    resultList.Add(tempData);
                }
            }
        }
        return resultList;
    }

    public static List<List<int>> SplitMultipleStringToList(string content, char defaultSeparator = ';')
    {
        List<List<int>> resultList = new List<List<int>>();

        if (!string.IsNullOrEmpty(content))
        {
            string[] tempContent = content.Split(defaultSeparator);

            for (int i = 0; i < tempContent.Length; i++)
            {
                // Inner groups always split on '$'. An empty group, as in "1;;2", adds an empty
                // list.
                resultList.Add(SpiltStringToIntList(tempContent[i]));
            }
        }

        return resultList;
    }
}
