/*
 * Account-binding popup: Refresh picks which bind buttons show, and each Bangding handler sets the
 * bind flag and target channel on RussCallbackMessage, logs out of that SDK, then starts its bind.
 */
using UnityEngine;

public class RussBangdingItem : MonoBehaviour
{
	public GameObject Btn_FB;
	public GameObject Btn_VK;
	public GameObject Btn_Fenvevia;

	public GameObject Windows;

	public UIGrid grid;

	public void Refresh()
	{
		// Only under Android_RusPrivaLor are the FB and Fenvevia buttons touched; they hide if
		// BdingChannel already holds 1002, 1003, 1004 or 1604, and show otherwise.
		if (AccountControl.Channel == ChannelType.Android_RusPrivaLor) {
			Btn_FB.SetActive (true);
			Btn_Fenvevia.SetActive (true);
			if (AccountControl.GetInstance ().BdingChannel.Contains (1002) || AccountControl.GetInstance ().BdingChannel.Contains (1003) || AccountControl.GetInstance ().BdingChannel.Contains (1004) || AccountControl.GetInstance ().BdingChannel.Contains (1604)) {
				Btn_FB.SetActive (false);
				Btn_Fenvevia.SetActive (false);
			} else {
				Btn_FB.SetActive (true);
				Btn_Fenvevia.SetActive (true);
			}
		}
		// Runs on every channel so the grid lays out again after buttons change.
		grid.Reposition ();
	}

	public void BangdingFB()
	{
		// IsBangDing and CurBangdingChannel are set before the SDK calls; the VK and Fenvevia
		// handlers keep the same order.
		RussCallbackMessage.IsBangDing = true;
		RussCallbackMessage.GetInstance ().CurBangdingChannel = ChannelType.Android_FaceBook;
		FaceBookSdk.LoginOut ();
		FaceBookSdk.Bangding ();
	}

	public void BangdingVK()
	{
		RussCallbackMessage.IsBangDing = true;
		RussCallbackMessage.GetInstance ().CurBangdingChannel = ChannelType.Android_VK;
		VkSdk.LoginOut ();
		VkSdk.Bangding ();
	}

	public void BangdingFenvevia()
	{
		RussCallbackMessage.IsBangDing = true;
		RussCallbackMessage.GetInstance ().CurBangdingChannel = ChannelType.Android_Fenvevia;
		FenveviaSdk.LoginOut ();
		FenveviaSdk.Bangding ();
	}

	public void Close()
	{
		Windows.SetActive (false);
	}
}
