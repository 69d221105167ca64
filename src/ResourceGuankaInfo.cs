/*
 * Holds one resource stage's table data plus its remaining times; CompareTo orders stages by
 * ascending quality for sorting.
 */
using UnityEngine;using Object = System.Object;

public class ResourceGuankaInfo : System.IComparable
{
	public short id;

	public byte type;

	public string name;

	public byte quality;

	public byte needLv;

	public byte needEnergy;

	public string enemyShipIds;

    public byte times;

    public int CompareTo(object obj)  
    {  
        ResourceGuankaInfo item = (ResourceGuankaInfo)obj; 
        return quality.CompareTo(item.quality);  
    } 
}
