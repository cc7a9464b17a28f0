/*
 * Groups feature settings by application area, with one string-keyed dictionary per area such as
 * Home or Settings and untyped object values that the reader must cast.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class FeatureMappingInfo
    {
        public Dictionary<string, object> TabSettings { get; set; }
        public Dictionary<string, object> Home { get; set; }
        public Dictionary<string, object> TroubleShooting { get; set; }
        public Dictionary<string, object> History { get; set; }
        public Dictionary<string, object> Settings { get; set; }
        public Dictionary<string, object> GetSupport { get; set; }
        public Dictionary<string, object> About { get; set; }
    }
}
