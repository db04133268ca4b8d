using System;
using System.IO;

namespace Imps.Client.Mobile.Utility
{
    /// <summary>
    /// Application-wide settings and paths that the client sets and the dashboard window reads.
    /// </summary>
    public static class ToolsUtility
    {
        public static AppConfig _AppConfig = new AppConfig();

        /// <summary>
        /// The signed-in user's settings; null until the client sets them.
        /// </summary>
        public static FetionConfigure MyFetionConfigure;

        public const String DefaultBackgroundImageFileName = "default_background.jpg";

        /// <summary>
        /// The folder of the application's assemblies, ending in a separator.
        /// </summary>
        public static String ApplicationPath2
        {
            get { return Path.GetDirectoryName(typeof(ToolsUtility).Assembly.Location) + Path.DirectorySeparatorChar; }
        }
    }
}
