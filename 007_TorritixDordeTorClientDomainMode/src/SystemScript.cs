/*
 * Describes a script by its key, name, interactive flag and duration estimate, all as strings.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class SystemScript
    {      
        public string Key { get; set; }       
        public string Name { get; set; } 
        
        public string Interactive { get; set; }       
        public string DurationEstimate { get; set; }
    }       
}
