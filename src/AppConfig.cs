namespace Imps.Client.Mobile.Utility
{
    /// <summary>
    /// The application's own settings.
    /// </summary>
    public class AppConfig
    {
        /// <summary>
        /// Whether the dashboard is opened; on unless the client turns it off.
        /// </summary>
        public bool IsShowAms = true;
    }
}
