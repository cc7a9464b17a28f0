using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Class contains details about user account details
    /// </summary>
    public class MyAccountDetails
    {
        /// <summary>
        /// Gets or sets refresh token to get new access token
        /// </summary>
        public string RefereshToken { get; set; }

        /// <summary>
        /// Gets or sets access token
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// Gets or sets id token
        /// </summary>
        public string IdToken { get; set; }

        /// <summary>
        /// Gets or sets datetime when access token last modified
        /// </summary>
        public DateTime ModifiedTime { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether gets or sets TD user account details
        /// </summary>
        public bool IsTdAccount { get; set; }

        /// <summary>
        /// Gets or sets datetime when refresh token modified
        /// </summary>
        public DateTime RefreshTokenModifiedTime { get; set; }
        
        /// <summary>
        /// Gets or sets user account email id
        /// </summary>
        public string EmailId { get; set; }

        /// <summary>
        /// Gets or sets user account first name
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets user account last name
        /// </summary>
        public string LastName { get; set; }
    }
}
