using UnityEngine;

/// <summary>
/// One language of the language lists (StartPanel, SystemOptionPanel): shows its name; a click changes to it
/// (in the options, once their LanguageTips is confirmed).
/// </summary>
public class LanguageItem : MonoBehaviour
{
    public UILabel nameLabel;
    private LanguageData data;

    public void SetItem(LanguageData tData)
    {
        data = tData;
        nameLabel.text = data.visName;
    }

    void OnClick()
    {
        SystemOptionPanel options = PanelManager.GetInstance().GetCurrentPanel() as SystemOptionPanel;
        if (options != null)
        {
            options.ShowLanguageTips(data);
        }
        else
        {
            GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().ChangeLanguage(data.name));
        }
    }
}
