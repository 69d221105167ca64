/*
 * Shows the buildings under upgrade, one name per line, and the used upgrade slots out of the
 * queue size, such as 2/2. Refresh registers the static instance and reads the building
 * controller; OnDestroy clears the instance only if it is still this one.
 */
using UnityEngine;

/// <summary>
/// 建造队列已满: the buildings being upgraded and the queue size
/// </summary>
public class TipsBuildingMax : MonoBehaviour
{
    private static TipsBuildingMax instance;

    public UILabel labQueue;
    public UILabel labCount;

    public static TipsBuildingMax GetInstance()
    {
        return instance;
    }

    public void Refresh()
    {
        instance = this;
        ConstructionController building = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;
        labQueue.text = string.Join("\n", building.GetLevelUpBuildingNameList().ToArray());
        labCount.text = building.LevelUpBuilds.Count + "/" + building.TimeCountTeam;
    }

    public void OnClick()
    {
        NGUITools.Destroy(gameObject);
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }
}
