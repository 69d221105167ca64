/*
 * Lazily created singleton that holds the festival type, title and exchange rows, which
 * SpringFestivalItemGroup reads to build its list.
 */
using System.Collections.Generic;

public class SpringManager
{
    private static SpringManager instance;

    public byte festivalType;

    public string title;

    public byte row;

    private List<SpringItemData> springItemDataList = new List<SpringItemData>();

    public static SpringManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SpringManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Appends without checking for duplicates; GetSpringItemDataList returns this same live list.
    /// </summary>
    public void AddSpringItemData(SpringItemData data)
    {
        springItemDataList.Add(data);
    }

    public List<SpringItemData> GetSpringItemDataList()
    {
        return springItemDataList;
    }
}
