/*
 * Runs an exit-confirmation dialog. Awake fills its three labels from Config strings and records
 * itself for GetInstance, ExitGame shuts down the channel SDK and quits, and Cenal closes the
 * dialog instead.
 */
using UnityEngine;

public class ExitAppliton : MonoBehaviour
{

    private static ExitAppliton instance;

    public UILabel label_word;
    public UILabel Btn_Sure;
    public UILabel Btn_Cancel;

    private void Awake()
    {
        instance = this;
        label_word.text = Config.ConfigString[1592];
        Btn_Sure.text = Config.ConfigString[1246];
        Btn_Cancel.text = Config.ConfigString[1247];
    }

    public static ExitAppliton GetInstance()
    {
        return instance;
    }

    public void ExitGame()
    {
        if (AccountControl.Channel == ChannelType.Android_BD || AccountControl.Channel == ChannelType.Android_BD_GF)
        {
            BDGameSdk.exitSDK();
        }
        else if (AccountControl.Channel == ChannelType.Android_Kugou && GameManager.GetInstance().GetPlayer() != null)
        {
            // This SDK exit needs the player's name and level, so it runs only when a player
            // exists.
            KugouSdk.exitSDK(GameManager.GetInstance().GetPlayer().name, GameManager.GetInstance().GetPlayer().level);
        }

        // On this channel only that SDK's exit runs here; the notification, network close and
        // Application.Quit below apply to every other channel.
        if (AccountControl.Channel == ChannelType.Android_LanGang)
        {
            LanGangSDK.GetInstance().exitSDK();
        }
        else
        {
            if (GameManager.GetInstance().GetPlayer() != null)
            {
                NotificationManager.GetInstance().StartOnceNotification();
            }

            GameClientNet.NetManager.GetInstance().CloseNet();

            Destroy(gameObject);

            Application.Quit();
        }
       
    }

    public void Cenal()
    {
        // Clearing the static reference makes GetInstance return null once the dialog is gone.
        instance = null;
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }
}
