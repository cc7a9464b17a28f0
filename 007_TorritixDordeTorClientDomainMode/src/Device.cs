/*
 * Plain classes for device and diagnostic listings: a Device nests child Devices and key/name
 * Property entries whose values are string lists, while DiagCategory groups Devices entries that
 * pair a device ID with its Script list.
 */
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    public class Property    {       
       public string key{ get; set; }     
        public string name{ get; set; }    
        public List<string> value{ get; set; }
    }

    public class Device
    {   
        public string Name { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public List<string> Capabilities { get; set; }
        public string DeviceID { get; set; }
        public  List<Property> Properties { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string PPID { get; set; }
        /// <summary>
        /// This list refers back to Device, so this type puts no depth limit on a device tree.
        /// </summary>
        public List<Device> Devices { get; set; }
    }
    public class Script
    {       
        public string Key { get; set; }        
        public string Name { get; set; }        
        public string Interactive { get; set; }
    }

    /// <summary>
    /// This is not a list of Device objects; it links one DeviceID to its scripts.
    /// </summary>
    public class Devices
    {        
        public string DeviceID { get; set; }      
        public List<Script> Scripts { get; set; }
    }

    public class DiagCategory
    {        
        public string CategoryID { get; set; }        
        public string Category { get; set; }        
        public List<Devices> Devices { get; set; }
    }
}
