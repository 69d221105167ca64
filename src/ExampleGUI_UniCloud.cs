/*
 * Draws a two-page test screen with Unity's immediate-mode GUI. Each button sends one UniCloud
 * analytics event for a shared test account. TestIndex picks the page, and the bottom row switches
 * between pages.
 */
using UnityEngine;
using com.pritadex.unicloud.unitysdk;
using System;
using System.Collections.Generic;

public class ExampleGUI_UniCloud : MonoBehaviour
{

	int nr_buttons = 8;
	
	public int TestIndex = 0;
	
	private Dictionary<string, string> parameter;

	/// <summary>
	/// Replaced by a timestamped account on launch, so events sent after a relaunch are reported
	/// for a fresh account.
	/// </summary>
	string gameAccount = "gameAccount@2016030318";

	private static bool isEnabled = true;

	void Start () {


	}

	/// <summary>
	/// The screen is split into nr_buttons equal rows. With a height of 800, each row is 100
	/// pixels: event buttons sit in rows 0 to 6, and row 7 at y 700 holds the page buttons, each a
	/// quarter of the screen width.
	/// </summary>
	void OnGUI() 
	{

		if(TestIndex == 0)
		{

			if (GUI.Button(new Rect(0, Screen.height * 0 / nr_buttons, Screen.width, Screen.height / nr_buttons), "launch App"))
			{
				UniCloud.launchApp("unicloud_sdk",UCUtil.LogLevel.Debug,"Google play", "test12345");

				gameAccount = "gameAccount@" + DateTime.Now.ToString();
				
			}
			
			if (GUI.Button(new Rect(0, Screen.height * 1 / nr_buttons, Screen.width, Screen.height / nr_buttons), "Registration"))
			{
				UniCloud.trackRegistration(gameAccount, gameAccount, 19, 1);
			}

			if (GUI.Button(new Rect(0, Screen.height * 2 / nr_buttons, Screen.width, Screen.height / nr_buttons), "RoleCreate"))
			{
				UniCloud.trackRoleCreate(gameAccount, "角色名稱", "server@1", 1, "Ken1");
				
			}
			
			if (GUI.Button(new Rect(0, Screen.height * 3 / nr_buttons, Screen.width, Screen.height / nr_buttons), "Logout"))
			{
				// The button labeled Logout calls testOnPause rather than sending a logout event.
				UniCloud.testOnPause();

			}

			if (GUI.Button(new Rect(0, Screen.height * 4 / nr_buttons, Screen.width, Screen.height / nr_buttons), "Signin"))
			{
				UniCloud.trackSignin(gameAccount, "角色名稱", "Server@01", 1);

			}

			if (GUI.Button(new Rect(0, Screen.height * 5 / nr_buttons, Screen.width, Screen.height / nr_buttons), "Level Up"))
			{
				UniCloud.trackLevelUp (2);
			}

			if (GUI.Button(new Rect(0, Screen.height * 6 / nr_buttons, Screen.width, Screen.height / nr_buttons), "Obtain Coin"))
			{
				UniCloud.trackObtainCoin("invaluable",100, 200, "Buy diamond","store buy");
			}
		}
		else if(TestIndex == 1)
		{


			if (GUI.Button(new Rect(0, Screen.height * 0 / nr_buttons, Screen.width, Screen.height / nr_buttons), "Consume Coin"))
			{
				UniCloud.trackConsumeCoin("consumable",1,200, "Use diamond","buy Equipment");
			}
			
			if (GUI.Button(new Rect(0, Screen.height * 1 / nr_buttons, Screen.width, Screen.height / nr_buttons), "Payment"))
			{
				// The current time is added to the order id, so each press gets a different id.
				UniCloud.trackPayment("order@" + DateTime.Now.ToString(), "Diamond 100", 2.00, 100, "google play", "USD");
			}


		}

		if (GUI.Button(new Rect(0,Screen.height * 7 / nr_buttons,Screen.width / 4, Screen.height / nr_buttons), "List 1"))
		{
			TestIndex = 0;
		}
		
		if (GUI.Button(new Rect(0 + Screen.width / 4,Screen.height * 7 / nr_buttons, Screen.width / 4, Screen.height / nr_buttons), "List 2"))
		{
			TestIndex = 1;
		}
		
	}
	
}
