/*
 * Test login panel. Start fills the account box from PlayerPrefs, defaulting to "100". Login saves
 * the entered id and the current server id, then runs the account test login on GameManager.
 */
using UnityEngine;

public class LoginTest : MonoBehaviour
{
	public UIInput ipInput;
	public UIInput portInput;
	public UIInput idInput;
	public UIInput channelInput;

	void Start()
	{
		if(!PlayerPrefs.HasKey("LoginTestAccountId"))
			idInput.value = "100";
		else
			idInput.value = PlayerPrefs.GetString("LoginTestAccountId");
	}

	void Update()
	{
		
	}

	public void Login()
	{
		//获取服务器IP
		ServerInfo tInfo = AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);
		//获取平台类型
		if(ChosePlatformController.GetInstance()!=null)
		{
			// Reached only once ChosePlatformController's Start has run, since GetInstance returns
			// null before then; otherwise AccountControl.Channel keeps its existing value.
			AccountControl.Channel = ChosePlatformController.GetInstance().GetChannel();
		}

		PlayerPrefs.SetString("LoginTestAccountId",idInput.value);
		PlayerPrefs.SetInt("logicid",AccountControl.GetInstance().currentServerId);
		// Text that is not a non-negative whole number within uint range does not start the login.
		// The coroutine runs on GameManager, so its lifetime follows that object rather than this
		// panel.
		uint accountId;
		if(!uint.TryParse(idInput.value, out accountId))
			return;
		GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().TestLogin(tInfo.Logicip, tInfo.LogicPort, accountId));
	}
}
