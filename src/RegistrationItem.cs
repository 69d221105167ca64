/*
 * One sign-in reward cell. SetItemValue stores the entry and shows its reward name. Any state
 * other than NoRegist gets a gray sprite and the Select marker. GetItemValue returns the stored
 * entry.
 */
using UnityEngine;

public class RegistrationItem : MonoBehaviour,IItemValue
{
    RegistrationData data;

    public UILabel label_num;

    public UIIcon icon;

    public UISprite Sprite_State;

    public GameObject Select;

    public void SetItemValue(object item)
    {
        data = (RegistrationData)item;
        label_num.text = data.rewardData.GetRewardName();
        if (data.State == RegistrationState.NoRegist)
        {
            Sprite_State.color = Color.white;
            Select.SetActive(false);
        }
        else
        {
            Sprite_State.color = Color.gray;
            Select.SetActive(true);
        }
    }

    public object GetItemValue()
    {
        return data;
    }

    public void OnClick()
    {
    }
}
