namespace Torritix.DordeTor.Client.DomainModel.Notification
{
    /// <summary>
    /// "Summary of good" figures shown in a toast.
    /// </summary>
    public class SoGDetails
    {
        public HistorySummary HistorySummary { get; set; }

        public string Message { get; set; }
    }
}
