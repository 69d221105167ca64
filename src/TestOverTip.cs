/*
 * End-of-test prompt. SetUrl decides which button appears: a real URL shows the download button,
 * while null or "0" shows the close button, which quits the application. Download opens the URL on
 * iOS and Android and hands it to OpenXLiveController on Windows Phone 8. On other platforms it
 * does nothing.
 */
using System;
using UnityEngine;

public class TestOverTip : MonoBehaviour
{
    private string gameUrl = null;
    public GameObject downLoadObj;
    public GameObject closeObj;

    public void ToDownLoadGame()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer) //iOS
        {
            Application.OpenURL(gameUrl);
        }
        else if (Application.platform == RuntimePlatform.Android)//Android
        {
            Application.OpenURL(gameUrl);
        }
        else if (Application.platform == RuntimePlatform.WP8Player)
        {
            OpenXLiveController.GetInstance().DownloadFullGame(gameUrl);
        }
    }

    public void Close()
    {
        Application.Quit();
    }

    public void SetUrl(string tGameUrl)
    {
        gameUrl = tGameUrl;
        if (gameUrl != null && !gameUrl.Equals("0"))
        {
            NGUITools.SetActive(closeObj,false);
            NGUITools.SetActive(downLoadObj,true);
        }
        else
        {
            NGUITools.SetActive(closeObj, true);
            NGUITools.SetActive(downLoadObj, false);
        }
    }
}
