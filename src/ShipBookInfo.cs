using UnityEngine;

public class ShipBookInfo
{
	public ushort id;
	//舰船的模型ID
	public ushort warShipId;  
	//最高航速
	public string maxSpeed;
	//建造消耗
	public string cc;
	//建造总消耗
	public string fullCc;
	//长度
	public string length;
	//宽度
	public string width;
	//吃水
	public string draft;
	//排水量（基准）
	public string power;
	//续航时间
	public string endurance;
	//乘员
	public string crewNum;
	//载机
	public string fighterNum;
	//武器
	public string weapon;
	//描述
	public string describe;
	//舰船说明
	public string explain;
	//获取方式
	public string awardWay;
	//舰船属性，建造完成或者建造为完成
	public FightPropertyTable fightProperty;

	public WarshipInfo warshipInfo
	{
		get
		{
			return WarshipPool.GetWarshipInfo (warShipId);
		}
	}

	/// <summary>
	/// 建造完成时，设置属性
	/// </summary>
	/// <param name="property">Property.</param>
	public void SetFightProperty(FightPropertyTable property)
	{
		fightProperty = property;
	}

	public FightPropertyTable GetFightProperty()
	{
		return fightProperty;
	}
}
