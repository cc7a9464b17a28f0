/*
 * Wraps a job's device list with its ID, an integer duration and two result-location strings.
 */
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    public class DeviceListMessage
    {       
        public string JobID { get; set; }
       
        public int Duration { get; set; }      
        public string FullResultsLocation { get; set; }     
        public string FilteredResultsLocation { get; set; }       
        public List<Device> Devices { get; set; }
    }
}
