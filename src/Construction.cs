/*
 * Abstract base for a building: it holds the server id, table id, state and countdown timer.
 * ReadData parses the server record and, on the first read, creates a timer whose finish sends the
 * finish-level-up request. The level-up methods switch the state between UPLEVELING and OPENED.
 * GetOneBuilding and GetBuildCount walk a chain through the component set by SetComponent.
 */
using UnityEngine;
using Util;
public abstract class Construction : IConstruction
{
    public int id;
	public int infoId;//表ID
    protected IConstruction building;
    public int outPutValue;                                 //输出值
    protected BuildingState buildingState = BuildingState.CLOSED;
    protected Vector3 coordinate;
	public MyTime time;//建筑倒计时

	public abstract BuildingType getBuildingType();
	public CutWay cutWay = CutWay.Normal;

	//开始升级
	public virtual void StarLevelUp(float C_time=0)
	{
		buildingState = BuildingState.UPLEVELING;
	}

    public void SendFinishLevelUp()
	{
		ConstructionAction.GetInstance().FinishLevelUp(1, this.id,
		                                               0);
    }
    //完成升级
	public virtual void FinishLevelUp()
	{
		buildingState = BuildingState.OPENED;
	}

    //取消升级
    public void CancelLevelUp()
    {
        buildingState = BuildingState.OPENED;
		// time is created in ReadData, so ReadData must have run before this is called.
		time.currentTime = 0f;
    }

	//升级
	public virtual void upLevel(int buildingId)
	{
		
	}
    //得到建筑基本信息
    public virtual ConstructionInfo GetBuildingInfo()
    {
        return null;
    }
    //设置某个组建
    public void SetComponent(IConstruction building)
    {
		this.building = building;
	}
    //设置建筑的基本信息
    public void setBuildingInfo(BuildingType type, int id)
    {

    }
	//对目标建筑物造成伤害
	public void Damage(IConstruction targetBuilding,float damageValue)
	{

	}
	//写入服务器
	public void WriteToServer(Util.ByteBuffer reportBuffer)
	{
		
	}
	//设置建筑物状态
    public void SetBuildingState(BuildingState state)
    {
        this.buildingState = state;
    }
	//设置建筑类型
    public void setBuildingType(BuildingType buildingType)
    {

    }
	//得到建筑物状态
    public BuildingState GetBuildingState()
    {
        return this.buildingState;
    }
	//获得某个组建
    public IConstruction getComponent()
    {
        return this.building;
    }
	//获取具体的某个父类
    public Construction GetOneBuilding(int tID)
    {
		// Only the low byte of each side is compared. On a mismatch the search goes to the
		// component, which must be set.
		if ((byte)(this.getBuildingType()) == (byte)tID)
		{
			return this;
		}
		else
			return this.building.GetOneBuilding(tID);
    }

    /// <summary>
    /// Reads the fields in fixed order: x and y bytes (ignored), a state byte, an int32 countdown,
    /// an int16 table id, and for the five mine types an int32 stored amount. The order must match
    /// the server's layout.
    /// </summary>
    public virtual void ReadData(ByteBuffer buffer)
    {
		BuildingType type = this.getBuildingType();//建筑类型
		
		byte x;
		buffer.ReadByte(out x); //咱不修改坐标
		byte y;
		buffer.ReadByte(out y);
        byte state;
		buffer.ReadByte(out state);
		SetBuildingState((BuildingState)state);//建筑状态
		int currentTime = 0;
		buffer.ReadInt32(out currentTime);//建筑倒计时时间
		// The timer is created and subscribed only once. Later reads reset currentTime, so
		// SendFinishLevelUp is not added twice.
		if (time == null)
		{
			time = TimeManager.GetInstance().AddTime(currentTime);
			time.onFinish += SendFinishLevelUp;
		}
		else
		{
			time.currentTime = currentTime;
		}
		short id;
		buffer.ReadInt16(out id);//建筑信息表id
		infoId = id;
		if ((type == BuildingType.OILMINE) || (type == BuildingType.PRECISIONPARTMINE) ||
		    (type == BuildingType.GOLDMINE)||(type == BuildingType.COLORMETALMINE) ||(type == BuildingType.STEELMINE)) 
		{
			buffer.ReadInt32(out outPutValue);//当前矿存储的矿量
        }
    }

    //读取建筑数量
    public int GetBuildCount()
    {
        // Adds one to whatever the component reports, so the component must be set.
        int num = this.building.GetBuildCount();
        num++;
        return num;
    }
	
	/// <summary>
	/// Returns a sprite name for the five mine types and an empty string for every other type.
	/// </summary>
	public string GetSpriteName(){
		
		switch(this.getBuildingType()){
			
		case BuildingType.COLORMETALMINE:
		return "z_yousejinshu0";
		case BuildingType.GOLDMINE:
		return "z_jinbi0";
		case BuildingType.OILMINE:
		return "z_shiyou0";
		case BuildingType.STEELMINE:
		return "z_gangtie0";
		case BuildingType.PRECISIONPARTMINE:
		return "z_jingmibujian0";
		default:
			return string.Empty;
			
		}
	}
}
