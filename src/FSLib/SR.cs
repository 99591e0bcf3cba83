/*
 * Looks up strings in this assembly's embedded FSLib.SR resources through one ResourceManager,
 * created on first use and then reused. Each named property reads its key again through GetString.
 */
using System.Resources;

namespace FSLib
{
    /// <summary>
    /// 类库的字符串表（SR.resx）
    /// </summary>
    internal static class SR
    {
        static ResourceManager _resourceManager;

        static ResourceManager ResourceManager
        {
            get { return _resourceManager ?? (_resourceManager = new ResourceManager("FSLib.SR", typeof(SR).Assembly)); }
        }

        /// <summary>
        /// 取得指定键的字符串
        /// </summary>
        internal static string GetString(string name)
        {
            // Returns null when the key is absent; the lookup uses the current UI culture.
            return ResourceManager.GetString(name);
        }

        internal static string Information { get { return GetString("Information"); } }

        internal static string Error { get { return GetString("Error"); } }

        internal static string Stop { get { return GetString("Stop"); } }

        internal static string OK { get { return GetString("OK"); } }

        internal static string Retry { get { return GetString("Retry"); } }

        internal static string E_BarCode_001 { get { return GetString("E_BarCode_001"); } }
    }
}
