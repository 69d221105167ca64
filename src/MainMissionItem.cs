/*
 * A mission list item that shows one player mission and plays a scale tween whenever a different
 * mission id is assigned. Its button either navigates toward the mission or claims the reward,
 * depending on IsFinish. Update blinks a Finger hint on a repeating cycle: at level 10 or below
 * whenever no guide is running, and above level 10 only while the assigned mission is finished.
 * SetItemValue must run before OnButtonClick, since both click paths dereference mission.
 */
using UnityEngine;

public class MainMissionItem : MonoBehaviour , IItemValue
{

    public UILabel DesLabel;
    public UILabel proLabel;
    public TweenScale TS;
	public GameObject CompleteGo;
	public GameObject completeEffect;
	public GameObject Finger;
	public UILabel mainMission;

    private MissionForPlayer mission;

    private int completeValue;
    
    /// <summary>
    /// Starts at -1 so the first assigned mission always differs and plays the tween.
    /// </summary>
    private int missionId = -1;

	private Player player;
    /// <summary>
    /// Looked up through GameManager on every access instead of being cached.
    /// </summary>
    MissionController missionController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MISSION) as MissionController; }
    }

	private float timer = 0;
	private float timer2 = 0;

	public void Awake(){
		player = GameManager.GetInstance ().GetPlayer ();
	}
	/// <summary>
	/// Blink cycle: timer accumulates to 5 seconds, then timer2 counts, and Finger stays on while
	/// timer2 is at most 2. Once timer2 passes 2, both reset, so the hint shows for about 2 seconds
	/// out of every 7.
	/// </summary>
	public void Update(){
		if (player.level <= 10) {
			if(!GameManager.GetInstance().IsInGuide){
				timer += Time.deltaTime;
				if(timer >= 5){
					timer2 += Time.deltaTime;
					if(timer2 <= 2){
						NGUITools.SetActive(Finger, true);
					}else{
						timer = 0;
						timer2 = 0;
						NGUITools.SetActive(Finger, false);
					}
				}
			}else{
				// timer is not reset during a guide, so the cycle resumes from where it paused
				// once the guide ends.
				NGUITools.SetActive(Finger, false);
			}

		}else{
			// Above level 10, the hint appears only for a mission with IsFinish 1, and is hidden
			// when no mission is set.
			if(mission != null){
				if(!GameManager.GetInstance().IsInGuide){
					if(mission.IsFinish == 1){
						timer += Time.deltaTime;
						if(timer >= 5){
							timer2 += Time.deltaTime;
							if(timer2 <= 2){
								NGUITools.SetActive(Finger, true);
							}else{
								timer = 0;
								timer2 = 0;
								NGUITools.SetActive(Finger, false);
							}
						}
					}else{
						NGUITools.SetActive(Finger, false);
					}
				}else{
					NGUITools.SetActive(Finger, false);
				}
			}else{
				NGUITools.SetActive(Finger, false);
			}
		}
	}

	public void SetItemValue(object item)
    {
        this.mission = (MissionForPlayer)item;
        // Reassigning the same mission, as on a list refresh, updates the labels without replaying
        // the tween.
        if (mission.missionInfo.id != missionId)
        {
            PlayTweenScale();
            missionId = mission.missionInfo.id;
        }
        DesLabel.text = mission.missionInfo.description;
        int complete = 1;
        completeValue = complete;
        proLabel.text = "0/1";
        
        // IsFinish 0 shows the progress label and hides the completion marker; 1 does the reverse;
        // any other value leaves visibility unchanged. completeEffect is toggled only inside the
        // CompleteGo check, so it changes only when CompleteGo itself changes state.
        if (mission.IsFinish == 0)
        {
            if (!proLabel.gameObject.activeInHierarchy)
            {
                NGUITools.SetActive(proLabel.gameObject, true);
            }
            if (CompleteGo.activeInHierarchy)
            {
                NGUITools.SetActive(CompleteGo, false);
				NGUITools.SetActive (completeEffect, false);
            }
        }
        else if (mission.IsFinish == 1)
        {
            if (proLabel.gameObject.activeInHierarchy)
            {
                NGUITools.SetActive(proLabel.gameObject, false);
            }
            if (!CompleteGo.activeInHierarchy)
            {
                NGUITools.SetActive(CompleteGo, true);
				NGUITools.SetActive (completeEffect, true);
            }
        }
    }

    public object GetItemValue()
    {
        return mission;
    }

    //领取
    public void Award()
    {
        MusicManager.instance.Play(AudioConfig.GetReward, null);
        MissionAction.GetInstance().ApplyAward(mission.missionInfo.containerTypeId, mission.InfoId);
    }

    public void GoToDirect()
    {
        GameManager.GetInstance().StartCoroutine(missionController.GoToDirect(mission.missionInfo));
    }

    /// <summary>
    /// Uses the same IsFinish split as SetItemValue: 0 navigates via the mission controller's
    /// coroutine, 1 plays the reward sound and requests the award.
    /// </summary>
    public void OnButtonClick()
    {
        if (mission.IsFinish == 0)
        {
            GoToDirect();
        }
        else if (mission.IsFinish == 1)
        {
            Award();
        }
    }

    public void PlayTweenScale()
    {
        TS.PlayForward();
    }

}
