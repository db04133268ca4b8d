using System;

namespace Imps.Client.Mobile.Utility
{
    public static class SipcCodeDefine
    {
        /// <summary>
        /// A flag as the dashboard reads it: "1" when set, "0" when cleared.
        /// </summary>
        public static String getString(bool flag)
        {
            return flag ? "1" : "0";
        }
    }
}
