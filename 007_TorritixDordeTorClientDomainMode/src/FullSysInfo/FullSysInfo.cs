/*
 * Models a full system information report for JSON exchange. SysInfoModel wraps one FullSysInfo,
 * which holds lists of devices, operating system software entries, tests and alerts, plus a schema
 * version and a flag for the final element. Devices and software entries carry lists of Property
 * objects, and Property can hold its own Properties, so the tree nests as deep as the data goes.
 * Every class is marked Serializable, and a few properties carry JSON names that differ from the
 * C# names.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel.FullSysInfo
{
    [Serializable]
    public class SysInfoModel
    {
        public FullSysInfo SysInfo { get; set; }
    }

    [Serializable]
    public class FullSysInfo
    {
        public string SchemaVersion { get; set; }
        public List<FullEnumerationData> Devices { get; set; }

        /// <summary>
        /// System.Text.Json reads and writes this list under the key "Operating System", which
        /// contains a space; without the attribute the key would be "OperatingSystem" and such
        /// input would leave the list null.
        /// </summary>
        [JsonPropertyName("Operating System")]
        public List<Software> OperatingSystem { get; set; }
        public List<Tests> Tests { get; set; }
        public List<AlertDetails> AlertDetails { get; set; }

        /// <summary>
        /// The JSON key "Final Element" maps to this flag; a missing key leaves it false.
        /// </summary>
        [JsonPropertyName("Final Element")]
        public bool FinalElement { get; set; }
    }

    [Serializable]
    public class FullEnumerationData
    {
        public string Name { get; set; }
        public string DeviceId { get; set; }
        public string PPID { get; set; }
        public string Description { get; set; }
        public string Model { get; set; }
        public string HWLocation { get; set; }
        public string OSLocation { get; set; }
        public string Manufacturer { get; set; }
        public List<string> Capability { get; set; }
        public List<Property> Properties { get; set; }
        public string Index { get; set; }
        public string ParentIndex { get; set; }
        public string CommodityName { get; set; }
        public List<string> ApplicableTest { get; set; }
    }

    [Serializable]
    public class Property
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Key { get; set; }
        public string DataType { get; set; }
        /// <summary>
        /// Value is a list, so one property can hold several string values.
        /// </summary>
        public List<string> Value { get; set; }
        /// <summary>
        /// A Property's Properties list holds more Property objects, so this list can nest without
        /// limit; a null or empty list ends that branch.
        /// </summary>
        public List<Property> Properties { get; set; }
    }

    [Serializable]
    public class Software
    {
        public string SoftwareIndex { get; set; }
        public string SoftwareName { get; set; }
        public string ParentSoftwareIndex { get; set; }
        public string Description { get; set; }
        public string SoftwareTypeKey { get; set; }
        public string Location { get; set; }

        /// <summary>
        /// The attribute binds this list to the JSON key "Software Attributes", which contains a
        /// space.
        /// </summary>
        [JsonPropertyName("Software Attributes")]
        public List<string> SoftwareAttributes { get; set; }
        public List<string> Capability { get; set; }
        public List<Property> Properties { get; set; }
    }

    [Serializable]
    public class Tests
    {
        public string Index { get; set; }
        public string Name { get; set; }
        public string Provider { get; set; }
        public string Interactive { get; set; }
        public string Description { get; set; }
        public string GUID { get; set; }
        public List<Parameters> Parameters { get; set; }
        public List<string> SupportedCapabilities { get; set; }
    }

    [Serializable]
    public class AlertDetails
    {
        public string AlertType { get; set; }
        public string Time { get; set; }
        /// <summary>
        /// SortedDictionary keeps alert entries ordered by key under the default string comparer,
        /// so they serialize in sorted order and not in insertion order.
        /// </summary>
        public SortedDictionary<string, string> AlertData { get; set; }
    }
}
