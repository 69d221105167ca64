/// <summary>
/// 产矿建筑：信息来自 MinePool，outPutValue 为当前存储的矿量
/// </summary>
public abstract class AbsMineConstruction : Construction
{
    public MineInfo mineInfo
    {
        get { return MinePool.GetInstance().GetInfo(this.infoId); }
    }

    public MineInfo GetInfo()
    {
        return this.mineInfo;
    }

    public override ConstructionInfo GetBuildingInfo()
    {
        return this.mineInfo;
    }

    //研究院加成后的每小时产量
    public int GetAddOutPut()
    {
        float outIn = GetInfo().outPut;
        InstituteController institute = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController;
        float a = institute.GetBuildingPlusProperty(getBuildingType());
        if (a > 0)
        {
            // With a positive rate the bonus is outPut × rate but at least 1, and the result is
            // then truncated. outPut 200 at rate 0.15 gives 230; outPut 5 at rate 0.1 gives 6.
            outIn += outIn * a > 1 ? outIn * a : 1;
        }
        return (int)outIn;
    }

    public override void StarLevelUp(float C_time = 0)
    {
        base.StarLevelUp(0);
        // A C_time of 0 uses the table's plused upgrade time plus 1. An existing timer is reused
        // with only its remaining time reset, so SendFinishLevelUp is subscribed once.
        float t = C_time == 0 ? GetInfo().GetPlusedUpLevelNeedTime() + 1 : C_time;
        if (this.time == null)
        {
            time = TimeManager.GetInstance().AddTime(t);
            time.onFinish += SendFinishLevelUp;
        }
        else
        {
            time.currentTime = t;
        }
    }

    public override void FinishLevelUp()
    {
        base.FinishLevelUp();
        this.time.currentTime = 0;
        // Moving infoId to nextLevelId makes mineInfo and the output methods read the next level's
        // record.
        this.infoId = this.GetBuildingInfo().nextLevelId;
    }
}
