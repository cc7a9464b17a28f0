namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Country data
    /// </summary>
    public class Country
    {
        /// <summary>
        /// Country code
        /// </summary>         
        public string Code { get; set; }

        /// <summary>
        /// Country description
        /// </summary>        
        public string Description { get; set; }

        /// <summary>
        /// Check whether country has states
        /// </summary>        
        public bool HasStates { get; set; }

        /// <summary>
        /// Required Address lines
        /// </summary>
        public int AddressLines { get; set; }

        /// <summary>
        /// Required Address Validation
        /// </summary>
        public bool AddressValidation { get; set; }

        /// <summary>
        /// Required Address Lines
        /// </summary>        
        public string LinesRequired { get; set; }
    }
}
