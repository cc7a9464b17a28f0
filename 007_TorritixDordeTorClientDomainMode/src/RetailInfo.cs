/*
 * Data contract with two boolean flags, both serialized under their property names.
 */
using System.Runtime.Serialization;

namespace Torritix.DordeTor.Client.DomainModel
{
    [DataContract]
    public class RetailInfo
    {
        [DataMember]
        public bool RetailTag { get; set; }

        [DataMember]
        public bool RetailTagRegistration { get; set; }
    }
}
