using UnityEngine;

/// <summary>
/// 玩家升级: the level before and after, and the new energy cap
/// </summary>
public class TipPlayerLevelUp : MonoBehaviour
{
    public UILabel labLastLevel;
    public UILabel labLevel;
    public UILabel labMaxEnergy;

    public void Show()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        labLastLevel.text = player.LastLv.ToString();
        labLevel.text = player.level.ToString();
        labMaxEnergy.text = player.MaxEnergy.ToString();
    }

    public void OnClick()
    {
        NGUITools.Destroy(gameObject);
    }
}
