/*
 * Validates a new player name typed into an NGUI input and, if every check passes, hands it to
 * PlayerAction; each failed check shows a tip id and stops. The singleton is found in the scene on
 * first request and cached.
 */
using UnityEngine;

public class ChangeNamePanel : MonoBehaviour {

    private static ChangeNamePanel instance = null;
    public UIInput name;

	public static ChangeNamePanel GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<ChangeNamePanel>();
        }
        return instance;

    }
    /// <summary>
    /// Checks run in order: empty, shielded words, emoji removal, byte length, then backpack entry
    /// 2616 with a count above zero. Length is counted in UTF-8 bytes, so a CJK character costs 3:
    /// six CJK characters give 18 bytes and pass, seven give 21 and fail.
    /// </summary>
    public void ApplyChangeName()
    {
        if( name.value==string.Empty)
        {
            TipManager.GetInstance().ShowTip(50016);
            return;
        }
        if (ShieldedWordPool.IsHaveShieldWorld(name.value))
        {
            TipManager.GetInstance().ShowTip(50015);
            return;
        }
        // Emoji are stripped before measuring, so the length limits apply to the text that is
        // actually sent.
        name.label.text = EmojiFilter.RemoveEmoji(name.label.text);
        byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(name.label.text);
        if (byteArray.Length < 3)//昵称 过短 至少3个字节
        {
            TipManager.GetInstance().ShowTip(50017);
            return;
        }
        if (byteArray.Length > 18)//昵称 过长 最多18个字节
        {
            TipManager.GetInstance().ShowTip(30004);
            return;
        }
        if (backPackController.GetData(2616) == null)
        {
            TipManager.GetInstance().ShowTip(30003);
            return;
        }
        int useCout = backPackController.GetData(2616).num;
        if (useCout <= 0)
        {
            TipManager.GetInstance().ShowTip(30003);
            return;
        }

        PlayerAction.GetInstance().SetPlayerName(name.label.text);
	}

    private BackpackController backPackController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        }
    }
}
