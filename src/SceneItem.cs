/*
 * Draws one scene tile from a GuankaSceneInfo. Open scenes show owned and total stars with a red
 * line. Closed scenes are blacked out and show the total star count as their requirement.
 */
using UnityEngine;

public class SceneItem : MonoBehaviour, IItemValue
{
	public GuankaSceneInfo sceneInfo;
	public int ID;
	//大地图的名称
	public UILabel Name;
	//线条
	public UISprite line;
	//展示的大战役的图片
	public UITexture scene;
	//未开放状态：含有限制条件
	public GameObject Locked;
	//星星数量
	public UINum need_num;
	//已经开放的大战役状态：显示达成了的星星数
	public GameObject Opened;
	//自己拥有的星星数量
	public UINum now_num;
	//总星星数量
	public UINum all_num;
    public void SetItemValue(object item)
    {
        GuankaController guankaController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        sceneInfo = (GuankaSceneInfo)item;
        ID = sceneInfo.id;
        //已经开放
        if (sceneInfo.State != GuankaState.CLOSE)
        {
            Locked.SetActive(false);
            Opened.SetActive(true);
            line.color = Color.red;
            scene.color = Color.white;
            // Owned stars come from the controller, and the total comes from the scene info.
            now_num.num = guankaController.GetSceneStarNum(sceneInfo.id);
            all_num.num = sceneInfo.GetGuankaSceneTotalStar();
        }
        else
        {
            scene.color = Color.black;
            Locked.SetActive(true);
            Opened.SetActive(false);
            need_num.num = sceneInfo.GetGuankaSceneTotalStar();
        }
    }

	public object GetItemValue()
	{
		return sceneInfo;
	}

	/// <summary>
	/// An open scene becomes CurrentSceneInfo before the map panel is shown, so the panel reads the
	/// chosen scene. A closed scene shows tip 24008 and logs an error.
	/// </summary>
	void Check()
	{
		if(sceneInfo.State != GuankaState.CLOSE)
		{
            GuankaController guankaController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
            guankaController.CurrentSceneInfo = sceneInfo;
			PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel,false,false);
		}
		else
		{
			TipManager.GetInstance().ShowTip(24008);
			Debug.LogError("这个大地图未开启.");
		}
	}
}
