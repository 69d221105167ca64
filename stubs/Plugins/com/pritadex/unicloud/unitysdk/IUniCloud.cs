// Stand-in for the UniCloud analytics SDK's platform interface: what the game's UniCloud class calls on the native side.
using System;
using System.Collections.Generic;

namespace com.pritadex.unicloud.unitysdk
{
    public interface IUniCloud
    {
        /// <summary>environment and logLevel are the game's UCUtil.Environment / UCUtil.LogLevel.</summary>
        void launchApp(string unicloudGameID, Enum environment, Enum logLevel, string channel, string customId);
        void onPause(Dictionary<string, string> parameter);
        void onResume();
        bool isEnabled();
        void setEnable(bool enabled);
        void trackEvent(string eventToken, Dictionary<string, string> parameter);
        void trackRevenue(double revenue, string eventToken, Dictionary<string, string> parameter);
        void setResponseDelegateListener(string listenerName);
        void setResponseDelegate(Action<string> responseDelegate);
    }
}
