/*
 * Holds one spyware entry's group, description, ID and location, all as strings.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Spyware Details
    /// </summary>
    public class SpywareDetails
    {
        public string Group { get; set; }
        public string Desc { get; set; }
        public string Id { get; set;}
        public string Location { get; set; }
    }
}
