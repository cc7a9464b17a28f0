/*
 * Models system change data: SystemChangeInfo gathers startup program, service, software and
 * hardware changes, and HwChanges holds lists of added and removed hardware, both typed as
 * HardwareAdded. HardwareAdded carries Propertiesx trees and HwDevice children, and each HwDevice
 * holds its own recursive HwDeviceProperties list.
 */
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    public class Propertiesx
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// This nested list lets property trees reach any depth.
        /// </summary>
        public List<Propertiesx> Properties { get; set; }
    }  
    public class HardwareAdded
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public List<string> Capabilities { get; set; }
        public string DeviceID { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public List<Propertiesx> Properties { get; set; }
        public List<HwDevice> Devices { get; set; }
    }
    public class HwDevice
    {
        /// <summary>
        /// The protected setter means code outside this class and its subclasses can read the ID
        /// but not assign it.
        /// </summary>
        public long ID { get; protected set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public List<string> Capabilities { get; set; }
        public string DeviceGUID { get; set; }
        public string HadwareChangeType { get; set; }
        public List<HwDeviceProperties> HwDeviceProperties { get; set; }
    }
    public class HwDeviceProperties
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public List<HwDeviceProperties> DeviceProperties { get; set; }
    }
    public class HwChanges
    { 
        public List<HardwareAdded> HardwareAdded { get; set; }
        /// <summary>
        /// Removed hardware uses the HardwareAdded shape, so both lists share one type.
        /// </summary>
        public List<HardwareAdded> HardwareRemoved { get; set; }
    }

    public class SystemChangeInfo
    {        
        /// <summary>
        /// The date is kept as a string, so no date parsing happens here.
        /// </summary>
        public string Date { get; set; }
        public string Status { get; set; }
        public List<StartupProgramsChange> StartupProgramsChanges { get; set; }
        public List<ServiceChange> ServiceChanges { get; set; }
        public SoftwareChanges SoftwareChanges { get; set; }
        public HwChanges HardwareChanges { get; set; }
    }
}
