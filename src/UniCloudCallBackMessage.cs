/*
 * Reads the deviceId from the clientInfo object of a native JSON message and stores it in
 * UniCloud.DeviceId. Any parse or lookup failure is logged as an error and leaves DeviceId
 * unchanged.
 */
using com.pritadex.unicloud.unitysdk;
using LitJson;
using UnityEngine;

public class UniCloudCallBackMessage : MonoBehaviour {
    void start() {
    }

    public void onReceiveNativeMessage(string str) {
        Debug.Log("onReceiveNativeMessage = " + str);

        try {
            JsonData json = JsonMapper.ToObject(str);
            // The clientInfo node is turned back into JSON text and parsed again before deviceId
            // is read.
            string clientInfo = json["clientInfo"].ToJson();
            Debug.Log("Info=" + clientInfo);
            JsonData client = JsonMapper.ToObject(clientInfo);
            Debug.Log("clientInfo=" + client);
            string deviceId = (string)client["deviceId"];
            UniCloud.DeviceId = deviceId;
        }
        catch (System.Exception excep) {
            Debug.LogError(excep);
        }
    }
}
