/*
 * Holds one recharge offer's settings and derives from them its icon name, whether it counts as a
 * monthly-card offer, and its product name. Offers sort by the sort field.
 */
using System;

public class ChongZhiInfo : IComparable
{
	public ChongZhiInfo()
	{
	}
	
	/// <summary>
	/// Monthly-card offers take "chongzuanshi7" first, then type 100 takes "chongzuanshi8" and type
	/// 7 reuses "chongzuanshi2". Any other type appends rechargeType + 1, so type 3 gives
	/// "chongzuanshi4".
	/// </summary>
	public string icon
	{
		get{
			if (isYueKa) return "chongzuanshi7";

			if (rechargeType == 100) return "chongzuanshi8";

			if(rechargeType == 7)
			{
				return "chongzuanshi2";
			}

			return "chongzuanshi" + (rechargeType + 1);
		}
	}

	public bool isYueKa
	{
		get{
			// Only type 2 counts as a monthly card; any other byte, including 0, does not.
			if (type == (byte)2) return true;
			
			return false;
		}
	}
    public int rechargeType;     //充值类型
    public RechargePlatform platform;    //充值平台，1=滴滴， 2=itunes
    public float money;         //RMB
    public int diamond;         //钻石
    public byte type;          //钻石类型, 1=普通钻石，2=月卡钻石
    public int dayDiamond;    //每天送的钻石，主要用于月卡
    public int sort;           //排序
    public int vipexp;         //VIP经验
    public int extraDim;       //额外的钻石
    public byte buyLimit;     //购买限制，0=无购买限制，大于0，表示可购买次数
	public string fuhao;		//钱的符号
	public string label;		//特殊标签
	public byte isDisplay;
	
	/// <summary>
	/// Orders ascending by sort, so List.Sort puts the lowest sort value first.
	/// </summary>
	public int CompareTo(Object obj)
	{
		ChongZhiInfo info = (ChongZhiInfo)obj;
		return sort.CompareTo(info.sort);
	}
	
	/// <summary>
	/// Types 6, 8 and 9 use fixed config strings. Any other type builds the name from the diamond
	/// count plus a suffix, so 300 gives "300" followed by that suffix.
	/// </summary>
	public string productName
	{
		get{
			string productName = string.Empty;
			if (rechargeType == 6)
			{//超级月卡
				productName = Config.ConfigString[1621];
			}
			else if (rechargeType == 8)
			{//豪华月卡
				productName = Config.ConfigString[3611];
			}
			else if (rechargeType == 9)
			{//炫豪月卡
				productName = Config.ConfigString[3625];
			}
			else
			{
				productName = diamond.ToString() + Config.ConfigString[628];
			}

			return productName;
		}
	}
}
