/*
 * Pairs a share mission's info id with its progress count; its info is looked up on each access.
 */
using UnityEngine;

public class ShareMissionData
{
    public int infoid;
	public int eachNums;// 0：为完成任务，1：已完成任务	

    public ShareMissionInfo sharemissioninfo{
        get{
            return ShareMissionPool.getInfo(infoid);
        }
    }

}
