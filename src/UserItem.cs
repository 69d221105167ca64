/*
 * One row of the saved-account list on the start screen: hovering highlights it, clicking makes
 * its account the current login, and deleting clears its saved slot. Refresh must be called first
 * to give the row its slot index and credentials.
 */
using UnityEngine;
public class UserItem : MonoBehaviour
{
    public GameObject checkObj;
    public UILabel labName;
    private int index;
    private string username;
    private string password;
    public void Refresh(int index,string username,string password)
    {
        this.index = index;
        this.username = username;
        this.password = password;
        labName.text = username;
    }
    void OnHover(bool isOver)
    {
        if (isOver)
        {
            checkObj.SetActive(true);
            labName.color = Color.white;
        }
        else
        {
            checkObj.SetActive(false);
            labName.color = new Color(0.29f, 0.79f, 1f);
        }

    }
    void OnClick()
    {
        // The chosen account is written to the unindexed loginName and loginPassword keys; the
        // user list is then hidden and the panel refreshed.
        PlayerPrefs.SetString("loginName", username);
        PlayerPrefs.SetString("loginPassword", password);
        StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
        if (panel != null)
        {
            panel.HideUserList();
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    public void OnDeleteUser()
    {
        // Saved accounts live in keys suffixed by the slot index, so slot 2 uses loginName2 and
        // loginPassword2; they are blanked rather than deleted, and the row is hidden.
        PlayerPrefs.SetString("loginName" + index, string.Empty);
        PlayerPrefs.SetString("loginPassword" + index, string.Empty);
        this.gameObject.SetActive(false);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
