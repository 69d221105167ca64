using UnityEngine;

/// <summary>
/// 背包分页按钮: the page it shows
/// </summary>
public class BackpackToggleItem : MonoBehaviour
{
    public BackPackDataType type = BackPackDataType.Item;
}
