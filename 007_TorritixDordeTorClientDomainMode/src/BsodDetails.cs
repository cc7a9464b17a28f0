using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class has common fields that will be used when we deal with BSOD aspects
    /// </summary>
    public class BsodDetails
    {
        /// <summary>
        /// Gets or sets BSODs
        /// </summary>
        public List<Bsod> BSODs { get; set; }
    }
}
