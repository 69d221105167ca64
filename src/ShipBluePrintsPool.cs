/*
 * Keeps blueprint records in a static dictionary keyed by id, filled by Read from the
 * "Data/blueprint" XML table through XmlHelper, whose alList holds the parsed objects. Lookups
 * return null for unknown ids, and both list queries scan every entry.
 */
using System.Collections.Generic;
using System.Collections;

public class ShipBluePrintsPool : IDatabase
{
    static private Dictionary<int, ShipBluePrintsInfo> dataTable = new Dictionary<int, ShipBluePrintsInfo>();
    static public ShipBluePrintsInfo GetBluePrintsInfo(int id)
    {
        if (dataTable.ContainsKey(id))
        {
            return dataTable[id];
        }

        return null;
    }

    /// <summary>
    /// Returns the ids whose ingroup equals school, or an empty list when none match, in dictionary
    /// enumeration order.
    /// </summary>
    static public List<int> GetShipID(int school)
    {
        List<int> sid = new List<int>();

        foreach (var sp in dataTable.Values)
        {
            if (school == sp.ingroup)
            {
                sid.Add(sp.id);
            }
        }

        return sid;
    }

    static public List<int> GetAllShipId()
    {
        List<int> sid = new List<int>();

        foreach (var sp in dataTable.Values)
        {
            sid.Add(sp.id);
        }

        return sid;
    }

    public override IEnumerator ReRead()
    {
        if (dataTable != null)
        {
            dataTable.Clear();
        }
        yield return GameManager.GetInstance().StartCoroutine(Read()); ;
    }
    public override IEnumerator Read()
    {
        dataTable.Clear();
        ShipBluePrintsInfo BluePrintsInfo = new ShipBluePrintsInfo();
        // Read waits for this coroutine to finish, because alList is read only afterwards.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(BluePrintsInfo, "Data/blueprint", true));
        List<object> datas = XmlHelper.GetInstance().alList;
        foreach (object tmpObj in datas)
        {
            BluePrintsInfo = (ShipBluePrintsInfo)tmpObj;
            // Add throws on a duplicate id, which stops the load and keeps the rows already added.
            dataTable.Add(BluePrintsInfo.id, BluePrintsInfo);
        }
    }
}
