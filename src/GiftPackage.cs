using UnityEngine;

public class GiftPackage : MonoBehaviour
{
	/// <summary>
	/// Input标题的value属性为UITextEditor输入框的最终内容。
	/// </summary>
	public UIInput exchangeInput;

	public UILabel desLabel;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Exchange()
	{
		if(exchangeInput.value!=null&&!exchangeInput.value.Equals(string.Empty))
		{
			SystemOptionAction.GetInstance().ApplyDuiHuan(exchangeInput.value);
		}
		else
		{
			TipManager.GetInstance().ShowTip(42004);
		}
	}
}
