using System.Collections.Generic;

namespace Ixlarel.Config
{
    /// <summary>
    /// The game's Config under the name some activity items use.
    /// </summary>
    public static class Config
    {
        public static Dictionary<int, string> ConfigString
        {
            get { return global::Config.ConfigString; }
        }
    }
}
