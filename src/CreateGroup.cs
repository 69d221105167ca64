using UnityEngine;

/// <summary>
/// 创建联盟: the guild name input and the create buttons (gold or diamond)
/// </summary>
public class CreateGroup : MonoBehaviour
{
    public UIInput nameInput;

    /// <summary>Runs on every refresh of the guild panel: the name typed so far stays.</summary>
    public void Refresh()
    {
    }

    public void OnCreateByGold()
    {
        Create(0);
    }

    public void OnCreateByDiamond()
    {
        Create(1);
    }

    void Create(byte isDim)
    {
        string name = nameInput.value.Trim();
        if (name.Length == 0)
        {
            TipManager.GetInstance().ShowTip(50016);
            return;
        }
        GuildAction.GetInstance().CreateGuild(name, isDim);
    }
}
