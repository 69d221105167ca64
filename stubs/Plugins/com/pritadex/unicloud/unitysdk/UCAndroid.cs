// Stand-in for the UniCloud analytics SDK's Android bridge: no native SDK here, so it keeps the session state and writes each tracked event to the log; nothing is sent and no response ever arrives.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace com.pritadex.unicloud.unitysdk
{
    /// <summary>
    /// Events reach the log only after launchApp and while setEnable has not turned it off. onPause
    /// and onResume log events named pause and resume. trackRevenue logs a copy of its parameters
    /// with revenue added, under its token or else under revenue.
    /// </summary>
    public class UCAndroid : IUniCloud
    {
        private bool launched;
        private bool enabled = true;
        private string listenerName = string.Empty;
        private Action<string> responseDelegate;

        public void launchApp(string unicloudGameID, Enum environment, Enum logLevel, string channel, string customId)
        {
            launched = true;
            Debug.Log("UniCloud: launchApp " + unicloudGameID + " " + environment + " " + logLevel + " channel=" + channel + " customId=" + customId);
        }

        public void onPause(Dictionary<string, string> parameter)
        {
            trackEvent("pause", parameter);
        }

        public void onResume()
        {
            trackEvent("resume", null);
        }

        public bool isEnabled()
        {
            return launched && enabled;
        }

        public void setEnable(bool enabled)
        {
            this.enabled = enabled;
        }

        public void trackEvent(string eventToken, Dictionary<string, string> parameter)
        {
            if (!isEnabled()) return;
            StringBuilder sb = new StringBuilder("UniCloud: event " + eventToken);
            if (parameter != null)
            {
                foreach (KeyValuePair<string, string> kv in parameter) sb.Append(' ').Append(kv.Key).Append('=').Append(kv.Value);
            }
            Debug.Log(sb.ToString());
        }

        public void trackRevenue(double revenue, string eventToken, Dictionary<string, string> parameter)
        {
            Dictionary<string, string> p = parameter != null ? new Dictionary<string, string>(parameter) : new Dictionary<string, string>();
            p["revenue"] = revenue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            trackEvent(eventToken ?? "revenue", p);
        }

        public void setResponseDelegateListener(string listenerName)
        {
            this.listenerName = listenerName;
        }

        public void setResponseDelegate(Action<string> responseDelegate)
        {
            this.responseDelegate = responseDelegate;
        }
    }
}
