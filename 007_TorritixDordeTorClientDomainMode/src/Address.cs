using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// A customer's postal address.
    /// </summary>
    [Serializable]
    public class Address
    {
        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string AddressLine3 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }
    }
}
