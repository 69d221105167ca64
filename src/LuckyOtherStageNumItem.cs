/*
 * Fills one row of the past-rounds list from an OtherStageNum: the round number through a format
 * string from the config table, the winner's name and the winning number.
 */
using UnityEngine;

public class LuckyOtherStageNumItem : MonoBehaviour,IItemValue {

    public UILabel StageLab;
    public UILabel RollLab;
    public UILabel NumLab;
    public OtherStageNum Data;

    public void SetItemValue(object item) {
       
        this.Data = (OtherStageNum)item;
        OnRefresh();
	}
    public object GetItemValue() {
        return this.Data;
    }

    public void OnRefresh() {
        StageLab.text =string.Format( Config.ConfigString[11026], this.Data.StageNum);
        RollLab.text = this.Data.RolleName;
        NumLab.text = this.Data.WinNum;
    }
   
}
