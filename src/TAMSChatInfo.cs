namespace Imps.Client.Mobile.CoreInterface
{
    /// <summary>
    /// The counts shown on the dashboard's chat panel.
    /// </summary>
    public struct TAMSChatInfo
    {
        public int fetiononlinecontactcount;
        public int fetioncontactcount;
        public int fetionchatcount;
        public int unreadfetionmessagecount;
    }
}
