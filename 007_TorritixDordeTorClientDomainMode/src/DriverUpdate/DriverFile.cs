namespace Torritix.DordeTor.Client.DomainModel.DriverUpdate
{
    /// <summary>
    /// Pairs a record id with a driver id so the update can be skipped.
    /// </summary>
    public class DriverFile
    {
        /// <summary>
        /// This property contains  RecordID for skipping updates.
        /// </summary>
        public int RecordID
        {
            get;
            set;
        }

        /// <summary>
        /// This property contains the DriverId.
        /// </summary>
        public string DriverID
        {
            get;
            set;
        }
    }
}
