using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Information reported by one custom add-on; ID is the notification it came from.
    /// </summary>
    [Serializable]
    public class AddOnDetails
    {
        public string ID { get; set; }
    }
}
