using System;

namespace Imps.Client.Mobile.CoreInterface
{
    /// <summary>
    /// The user's presence as the dashboard shows it: an icon file and a status text.
    /// </summary>
    public struct TAMSPresence
    {
        public String iconFileName;
        public String status;
    }
}
