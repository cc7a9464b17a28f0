/*
 * Lists devices by diagnostic category: each EnumerationDiagCategory holds its devices, and each
 * device carries its capabilities and a list of Script items.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class EnumerationDevices
    {
        public string DeviceID { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public List<string> Capabilities { get; set; }
        public List<Script> Scripts { get; set; }
        public string Type { get; set; }
        public string Model { get; set; }
        public string PPID { get; set; }
        public string Manufacturer { get; set; }
    }

    public class EnumerationDiagCategory
    {
        public string CategoryID { get; set; }
        public string Category { get; set; }
        public List<EnumerationDevices> Devices { get; set; }
    }
}
