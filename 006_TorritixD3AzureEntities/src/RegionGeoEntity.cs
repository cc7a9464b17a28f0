/*
 * Maps a decimal geographic ID to a region, with a blacklist flag.
 */
namespace Torritix.D3.Azure.Entities
{
    public class RegionGeoEntity
    {
        public decimal GeoID { get; set; }
        public int RegionID { get; set; }
        public bool BlackListed { get; set; }
    }
}
