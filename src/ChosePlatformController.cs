/*
 * Runs the server and language picker before the Login scene. Start publishes the instance, waits
 * half a second and loads the login-server table. It then picks the last used server, falling back
 * to id 1, fills the channel and version inputs from it, builds the language list and refreshes
 * both lists. StartGame copies the inputs into the static Version fields and the channel field,
 * which LoginTest reads through GetChannel, then loads Login. Static fields keep their values
 * across the scene change.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ChosePlatformController : MonoBehaviour
{

    public GameObject Btn_Start;


	/// <summary>
	/// 单例子
	/// </summary>
	private static ChosePlatformController instance;

	/// <summary>
	/// 判断是否是测试
	/// </summary>
	public static bool IsTest = false;
	/// <summary>
	/// 当前的登录服务器
	/// </summary>
	public static LoginServerInfo curLoginServer = null;
	/// <summary>
	/// 登录服列表
	/// </summary>
	public UIGrid grid;
	/// <summary>
	/// 当前平台号输入框
	/// </summary>
	public UIInput channleInput;
	/// <summary>
	/// 当前登录服列表对象
	/// </summary>
	public GameObject loginServerListObj;
	/// <summary>
	/// 当前语言切换
	/// </summary>
	public GameObject yuYanListObj;

	/// <summary>
	/// 当前登录服服务器名字
	/// </summary>
	public UILabel serverNameLabel;
	/// <summary>
	/// 列表池
	/// </summary>
	private UIItemListPool itemListPool = new UIItemListPool();
	/// <summary>
	/// 当前平台类型
	/// </summary>
	private ChannelType channel;

	public UIInput Version1Input;

	public UIInput Version2Input;

	public UIInput Version3Input;

	public static string Version1;
	public static string Version2;
	public static string Version3;

	/// <summary>
	/// 登录名条目名字
	/// </summary>
	private string LoginServerInfoItem = "LoginServerInfoItem";

	//切换语言
	public UIGrid yuYanGrid;
	public static string yuyanStr = "Chinese";
	public UILabel yuyanLabel;
	public List<YuYanInfo> yuYanInfoList = new List<YuYanInfo> ();
	public UIItemListPool yuYanListPool = new UIItemListPool();

	/// <summary>
	/// 获取单例
	/// </summary>
	/// <returns>The instance.</returns>
	public static ChosePlatformController GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	IEnumerator Start ()
    {
        IsTest = true;
        // GetInstance returns null until this line runs. LoginServerPool.Read starts its coroutine
        // through this instance, so the instance must be set before the read.
        instance = this;
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(new LoginServerPool().Read());
		int id = PlayerPrefs.GetInt("LastLoginServer", 1);
		curLoginServer = LoginServerPool.GetLoginServerInfo(id);
		itemListPool.Init(LoginServerInfoItem, 5, grid.gameObject);
		// If the saved id is not in the table, curLoginServer is still null here, so this refresh
		// skips the server list. The final Refresh, after the fallback to id 1, fills it.
		Refresh ();

		//默认使用第一个登录服
		if(curLoginServer == null)
		{
			curLoginServer = LoginServerPool.GetLoginServerInfo(1);
		}

		if( curLoginServer!= null)
		{
			// The channel is shown as its short value, the same form that StartGame and
			// ChangeChannel parse back.
			channleInput.value = ((short)curLoginServer.channel).ToString ();
			GetInstance ().Version1Input.value = curLoginServer.version1;
			GetInstance ().Version2Input.value = curLoginServer.version2;
			GetInstance ().Version3Input.value = curLoginServer.version3;
		}

		YuYanInfo yuYan1 = new YuYanInfo ();
		yuYan1.name = "Chinese";
		yuYanInfoList.Add (yuYan1);
		YuYanInfo yuYan2 = new YuYanInfo ();
		yuYan2.name = "English";
		yuYanInfoList.Add (yuYan2);
		YuYanInfo yuYan3 = new YuYanInfo ();
		yuYan3.name = "Korean";
		yuYanInfoList.Add (yuYan3);
		YuYanInfo yuYan4 = new YuYanInfo ();
		yuYan4.name = "Russian";
		yuYanInfoList.Add (yuYan4);
		YuYanInfo yuYan5 = new YuYanInfo ();
		yuYan5.name = "Examine";
		yuYanInfoList.Add (yuYan5);

		yuYanListPool.Init(Config.YuYanItem, 4, yuYanGrid.gameObject);
		Refresh ();
	}

	/// <summary>
	/// Refresh this instance.
	/// </summary>
	public void Refresh()
	{
		if(curLoginServer != null)
		{
			// The server list is drawn only while a server is selected; each pooled item receives
			// one LoginServerInfo through the method named "SetItem".
			itemListPool.Refresh(LoginServerPool.GetInfoList(), "SetItem", string.Empty);
			grid.Reposition();
			serverNameLabel.text = curLoginServer.name;
		}

		yuYanListPool.Refresh (yuYanInfoList, "SetItem", string.Empty);
		yuYanGrid.Reposition ();
		yuyanLabel.text = yuyanStr;
	}
	/// <summary>
	/// Starts the game.
	/// </summary>
	public void StartGame()
	{
		try
		{
			// If the channel text does not parse, the catch skips the rest of the block. The
			// channel and version fields then keep their previous values, yet the Login scene
			// still loads.
			short tValue = short.Parse(channleInput.value);
			channel = (ChannelType)tValue;

			Version1 = Version1Input.value;
			Version2 = Version2Input.value;
			Version3 = Version3Input.value;
		}
		catch(Exception) {}
		
		Application.LoadLevel("Login");
	}

	/// <summary>
	/// Changes the channel.
	/// </summary>
	public void ChangeChannel()
	{
		try
		{
			short tValue = short.Parse(channleInput.value);
			channel = (ChannelType)tValue;
			// The StartPanel of the picker scene logs in through this channel's SDK.
			AccountControl.Channel = channel;
		}
		catch(Exception) {}
	}
	/// <summary>
	/// Gets the channel.
	/// </summary>
	/// <returns>The channel.</returns>
	public ChannelType GetChannel()
	{
		return channel;
	}

	/// <summary>
	/// Shows the login server list.
	/// </summary>
	public void ShowLoginServerList()
	{
		if(!loginServerListObj.activeSelf)
		{
			loginServerListObj.SetActive(true);
		}
		else
		{
			loginServerListObj.SetActive(false);
		}
	}
	/// <summary>
	/// Hides the login server list.
	/// </summary>
	public void HideLoginServerList()
	{
		loginServerListObj.SetActive(false);
	}

	public  void ShowYuYanList()
	{
		if (!yuYanListObj.activeSelf) {
			yuYanListObj.SetActive (true);
		} else {
			yuYanListObj.SetActive (false);
		}
	}

	public  void HideYuYanList()
	{
		yuYanListObj.SetActive (false);
	}
}
