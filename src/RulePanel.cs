/*
 * Shows a two-checkbox agreement dialog whose agree button is enabled only while both boxes are
 * checked; agreeing stores GreeRule as 1, sends a system point through AccountControl and destroys
 * the dialog.
 */
using UnityEngine;

public class RulePanel : MonoBehaviour
{
	public UIToggle leftToggle;                       
	public UIToggle rightToggle;

	public UIButton agreeButton;

	public UILabel label1;                        
	public UILabel label2;

	public void Start() { 
		// A stored 1 pre-checks both boxes; any other value, including a missing key, leaves them
		// unchecked.
		int greePref = PlayerPrefs.GetInt("GreeRule",0);
		bool greeValue = (greePref==1)?true:false;

		leftToggle.Set(greeValue);
		rightToggle.Set(greeValue);

		label1.text = Config.ConfigString[(int)(Sentence.SystemReaminTip1)].Replace("{A}", Config.AppName);
		label2.text = Config.ConfigString[(int)(Sentence.SystemReaminTip2)].Replace("{A}", Config.AppName);
		OnToggleSelectionChange();
	}

	public void OnToggleSelectionChange()
	{
		bool isEnable = leftToggle.value && rightToggle.value;

		agreeButton.isEnabled = isEnable;
        agreeButton.UpdateColor(true);
	}

	public void OnAgreeButtonClicked()
	{
		Agree();
		Destroy(gameObject);
	}

	void Agree() {
		// 写入用户设置
		PlayerPrefs.SetInt("GreeRule", 1);
		PlayerPrefs.Save();

		// 保存同意记录(通过TipPoint记录)
		GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint((byte)SystemTipType.GreeRule,"GREE_RULE"));
	}
}
