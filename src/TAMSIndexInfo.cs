namespace Imps.Client.Mobile.CoreInterface
{
    /// <summary>
    /// The counts shown on the dashboard's phone panel.
    /// </summary>
    public struct TAMSIndexInfo
    {
        public int smschatingcount;
        public int unreadsmscount;
        public int missingcallcount;
    }
}
