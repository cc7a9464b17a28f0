/*
 * Models a checksum response: a version string plus a catalog list of entries.
 */
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    public class CheckSumHBResponse
    {
        public string Version { get; set; }
        public List<CheckSumHBResponseDetails> CatalogList { get; set; }
    }

    public class CheckSumHBResponseDetails
    {
        public string Filter { get; set; }

        public string CheckSum { get; set; }

        /// <summary>
        /// Each entry keeps its filter, checksum, date and URL as plain strings, so nothing here
        /// parses them.
        /// </summary>
        public string Date { get; set; }

        public string URL { get; set; }
    }
}
