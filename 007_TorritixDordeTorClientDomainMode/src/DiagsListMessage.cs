/*
 * Wraps a job's available scripts and the diagnostic categories that group scripts by device.
 */
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{ 
    public class DiagsListMessage
    {
        public string JobID { get; set; }         
        public int Duration { get; set; }         
        public List<SystemScript> Scripts { get; set; }       
        public List<DiagCategory> DiagCategories { get; set; }
    }
}
