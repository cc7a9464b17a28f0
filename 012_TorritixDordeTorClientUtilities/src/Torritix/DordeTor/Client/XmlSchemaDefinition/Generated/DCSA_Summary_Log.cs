using System;
using System.Xml.Serialization;

namespace Torritix.DordeTor.Client.XmlSchemaDefinition.Generated
{
    /// <summary>
    /// The summary log the Torritix Data Vault writes (…_DCSA_Summary-Log-….xml), as far as the
    /// agent reads it: the software inventory.
    /// </summary>
    [Serializable]
    [XmlRoot("DCSA_Summary_Log")]
    public class DCSA_Summary_Log
    {
        public DCSA_Summary_LogSoftware_Inventory Software_Inventory { get; set; }
    }

    /// <summary>
    /// The installed applications.
    /// </summary>
    [Serializable]
    public class DCSA_Summary_LogSoftware_Inventory
    {
        [XmlElement("Application")]
        public DCSA_Summary_LogSoftware_InventoryApplication[] Application { get; set; }
    }

    /// <summary>
    /// One installed application.
    /// </summary>
    [Serializable]
    public class DCSA_Summary_LogSoftware_InventoryApplication
    {
        [XmlAttribute]
        public string Name { get; set; }
    }
}
