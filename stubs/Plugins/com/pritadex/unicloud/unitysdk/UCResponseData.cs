// Stand-in for the UniCloud analytics SDK's response record: the JSON the native side answers with, parsed into its fields.
using System.Collections.Generic;

namespace com.pritadex.unicloud.unitysdk
{
    public class UCResponseData
    {
        public string json;
        public Dictionary<string, object> data;

        public UCResponseData(string responseJSONString)
        {
            json = responseJSONString;
            data = MiniJSON3.Json.Deserialize(responseJSONString) as Dictionary<string, object> ?? new Dictionary<string, object>();
        }
    }
}
