/// <summary>
/// Base for function buildings whose level data FunctionBuildingPool looks up by infoId. An upgrade
/// runs on a TimeManager timer, and when it finishes infoId moves to the next level id. The timer
/// is created on the first upgrade and reused afterwards, and SendFinishLevelUp is attached only
/// when the timer is created.
/// </summary>
public abstract class FunctionConstruction : Construction
{
    /// <summary>
    /// 获取功能建筑的信息，由于玩家可以知道自己建筑的信息，所以不存在限制
    /// </summary>
    public FunctionConstructionInfo functionBuildingInfo
    {
        get { return FunctionBuildingPool.GetInfo(this.infoId); }
    }

    public FunctionConstructionInfo GetInfo()
    {
        return this.functionBuildingInfo;
    }

    
    public override void StarLevelUp(float C_time = 0)
    {
        base.StarLevelUp(0);
        // A C_time of 0 means no server time was given, so the institute-adjusted time plus one is
        // used; otherwise C_time is used as given.
        if (C_time == 0)
        {
            if (this.time == null)
            {
                time = TimeManager.GetInstance().AddTime(GetInfo().GetPlusedUpLevelNeedTime() + 1);
                time.onFinish += SendFinishLevelUp;
            }
            else
            {
                time.currentTime = GetInfo().GetPlusedUpLevelNeedTime()+1;
            }
        }
        else
        {
            if (this.time == null)
            {
                this.time = TimeManager.GetInstance().AddTime(C_time);
                time.onFinish += SendFinishLevelUp;
            }
            else
            {
                this.time.currentTime = C_time;
            }
        }
        
    }

    public override void FinishLevelUp()
    {
        base.FinishLevelUp();
        // The countdown is zeroed before infoId moves on, so later info lookups return the next
        // level's entry.
        this.time.currentTime = 0;
        this.infoId = this.GetBuildingInfo().nextLevelId;
    }
    public override ConstructionInfo GetBuildingInfo()
    {
        return this.functionBuildingInfo;
    }
    public FunctionConstructionInfo GetAppointInfo(int infoID)
    {
        FunctionConstructionInfo temp = FunctionBuildingPool.GetInfo(infoID);
        return temp;
    }
}
