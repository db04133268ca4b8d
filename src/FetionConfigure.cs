using System;

namespace Imps.Client.Mobile.Utility
{
    /// <summary>
    /// The signed-in user's settings.
    /// </summary>
    public class FetionConfigure
    {
        public bool IsAutoLogin;
        public bool OnlinePrompt;
        public bool MsgSound;
        public bool MsgShake;
        /// <summary>
        /// The chosen background picture; null when none is chosen.
        /// </summary>
        public String BackPicPath;
    }
}
