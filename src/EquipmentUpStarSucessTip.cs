/*
 * UI component that fills a name label, a property text from EquipmentController.GetDescribe and a
 * row of star objects, and destroys its own GameObject when closed.
 */
using UnityEngine;

/// <summary>
/// 装备升星成功提示：星级与升星后的属性
/// </summary>
public class EquipmentUpStarSucessTip : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel propertyLabel;
    public GameObject[] stars;

    public void ShowTip(WarshipEquipData data)
    {
        nameLabel.text = data.equipInfo != null ? data.equipInfo.name : string.Empty;
        propertyLabel.text = EquipmentController.GetDescribe(data);
        if (stars != null)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                // The first data.star objects are shown and the rest hidden, e.g. star 2 with five
                // objects shows two.
                stars[i].SetActive(i < data.star);
            }
        }
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
