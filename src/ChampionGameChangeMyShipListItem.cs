using UnityEngine;

/// <summary>
/// 战神赛调整舰队时“我的战舰”列表区域（拖出舰队的落点）
/// </summary>
public class ChampionGameChangeMyShipListItem : MonoBehaviour
{
}
